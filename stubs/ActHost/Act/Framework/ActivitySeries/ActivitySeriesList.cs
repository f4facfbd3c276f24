// Stand-in for the CRM SDK's list of activity series.
using System.Collections.Generic;

namespace Act.Framework.ActivitySeries
{
    public class ActivitySeriesList : List<ActivitySeries>
    {
        internal ActivitySeriesList(IEnumerable<ActivitySeries> items) : base(items) { }
    }
}
