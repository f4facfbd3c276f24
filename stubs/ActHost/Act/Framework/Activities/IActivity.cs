// Stand-in for the CRM SDK's view of an activity (one occurrence of it) as lists and calendars show it.
using System;

namespace Act.Framework.Activities
{
    public interface IActivity
    {
        Guid ActivityId { get; }
        string Regarding { get; set; }
        string Details { get; set; }
        string Location { get; set; }
        ActivityType Type { get; }
        ActivityPriority Priority { get; }
        DateTime OccurTime { get; }
        DateTime OccurEndTime { get; }
        string Duration { get; }
        string TimeAndDurationString { get; }
        string ScheduledWith { get; }
        string ScheduledWithPhone { get; }
        string ScheduledWithCompany { get; }
        string ScheduledBy { get; }
        string ScheduledFor { get; }
        Guid OrganizeUserId { get; }
        ActivityContactCollection ActivityContacts { get; }
    }
}
