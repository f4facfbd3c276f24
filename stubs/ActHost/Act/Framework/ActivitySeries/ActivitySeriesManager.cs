// Stand-in for the CRM SDK's activity series manager: the series templates of the database, and scheduling one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Activities;

namespace Act.Framework.ActivitySeries
{
    public class ActivitySeriesManager
    {
        private readonly ActFramework framework;

        internal ActivitySeriesManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>Fresh templates of the series the data file declares (a scheduled template is not changed).</summary>
        public ActivitySeriesList GetActivitySeriesTemplates() => new ActivitySeriesList(framework.Store.ActivitySeries.Select(Template));

        public bool ActivitySeriesNameExists(string name) => framework.Store.ActivitySeries.Any(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));

        private ActivitySeries Template(XElement e)
        {
            var items = new List<ActivityTemplate>();
            var offsets = new List<int>();
            foreach (XElement step in e.Elements("Step"))
            {
                ActivityTemplate a = framework.Activities.CreateActivity(framework.Activities.GetActivityType((string)step.Attribute("type")), DateTime.MinValue, DateTime.MinValue, Guid.Empty);
                a.Regarding = (string)step.Attribute("regarding") ?? "";
                items.Add(a);
                offsets.Add((int?)step.Attribute("days") ?? 0);
            }
            return new ActivitySeries((string)e.Attribute("name"), items, offsets);
        }

        /// <summary>Saves each activity of the series, its offset in days after the anchor date, marked with the series id.</summary>
        public void ScheduleActivitySeries(ActivitySeries series, DateTime anchorDate)
        {
            for (int i = 0; i < series.Items.Count; i++)
            {
                ActivityTemplate a = series.Items[i];
                a.StartTime = a.EndTime = anchorDate.AddDays(series.Offsets[i]);
                a.ActivitySeriesAppliedId = series.ID;
                a.Update();
            }
        }
    }
}
