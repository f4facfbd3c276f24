// Stand-in for the CRM SDK's recurrence of an activity: when the repeats end and on which day they fall.
using System;

namespace Act.Framework.Activities
{
    public class ActivityRecurSpec
    {
        public bool IsEndless { get; set; }
        public DateTime EndDate { get; set; }
        public ActivityRecurDayType DayType { get; set; }
        public ActivityRecurDay Day { get; set; }
    }
}
