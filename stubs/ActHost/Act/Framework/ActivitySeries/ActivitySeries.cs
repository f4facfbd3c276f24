// Stand-in for the CRM SDK's activity series: a named template of activities scheduled relative to an anchor date, as the
// data file declares it (<ActivitySeries name="Follow-up"><Step type="Call" days="2" regarding="Check in"/></ActivitySeries>).
using System;
using System.Collections.Generic;
using Act.Framework.Activities;

namespace Act.Framework.ActivitySeries
{
    public class ActivitySeries
    {
        internal ActivitySeries(string name, List<ActivityTemplate> items, List<int> offsets)
        {
            Name = name;
            ID = DataStore.IdOf("ActivitySeries:" + name);
            Items = items;
            Offsets = offsets;
        }

        public Guid ID { get; }
        public string Name { get; }
        /// <summary>The activities of the series, each to be scheduled its offset in days after the anchor date.</summary>
        public List<ActivityTemplate> Items { get; }
        internal List<int> Offsets { get; }
    }
}
