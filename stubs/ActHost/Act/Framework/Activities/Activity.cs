// Stand-in for the CRM SDK's activity record: a scheduled call, meeting or task with the contacts it is for.
using System;
using System.Linq;
using System.Drawing;
using Act.Framework.CalendarDelegates;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.SupplementalFiles;

namespace Act.Framework.Activities
{
    public class Activity : ActivityBase, IActivity
    {
        public string Regarding { get { return GetString("REGARDING"); } set { Set("REGARDING", value); } }
        public string Details { get { return GetString("DETAILS"); } set { Set("DETAILS", value); } }
        public DateTime StartTime { get { return GetDate("STARTTIME"); } set { Set("STARTTIME", value); } }
        public DateTime EndTime { get { return GetDate("ENDTIME"); } set { Set("ENDTIME", value); } }
        public int ActivityTypeId { get { return Convert.ToInt32(Get("ACTIVITYTYPEID") ?? 0); } set { Set("ACTIVITYTYPEID", value); } }
        /// <summary>The id of the activity (the stand-in keeps one instance per activity, so it is the record's id).</summary>
        public Guid ActivityId => ID;
        /// <summary>The id of the activity as its accessors (those it is shared with) know it: the same id here.</summary>
        public Guid AccessorActivityId => ID;
        public DateTime CreateDate => GetDate("CREATEDATE");
        public Attachment Attachment { get { return Get("@ATTACHMENT") as Attachment; } set { Set("@ATTACHMENT", value); } }

        public ActivityType ActivityType => Manager.Framework.Activities.GetActivityType(ActivityTypeId);
        public Color Color { get { return Color.FromArgb(Convert.ToInt32(Get("COLOR") ?? 0)); } set { Set("COLOR", value.ToArgb()); } }
        public bool IsCleared { get { return Convert.ToBoolean(Get("ISCLEARED") ?? false); } set { Set("ISCLEARED", value); } }
        public CalendarDelegateGrantor Grantor { get { return Organizer; } set { Organizer = value; } }

        /// <summary>How the activity repeats; kept with the record's values.</summary>
        public ActivityRecurSpec RecurSpec
        {
            get
            {
                ActivityRecurSpec spec = Get("@RECURSPEC") as ActivityRecurSpec;
                if (spec == null) Set("@RECURSPEC", spec = new ActivityRecurSpec());
                return spec;
            }
        }

        /// <summary>The dates of the repeats that were cleared, whose alarm was cleared, or that were deleted (see ActivityManager.SetActivityExceptions).</summary>
        public DateTime[] ClearedDates => Get("@CLEAREDDATES") as DateTime[] ?? new DateTime[0];
        public DateTime[] AlarmClearedDates => Get("@ALARMCLEAREDDATES") as DateTime[] ?? new DateTime[0];
        public DateTime[] DeletedDates => Get("@DELETEDDATES") as DateTime[] ?? new DateTime[0];
        public ActivityStatusException[] StatusExceptions => Get("@STATUSEXCEPTIONS") as ActivityStatusException[] ?? new ActivityStatusException[0];

        /// <summary>Links the activity to these groups instead of its current ones.</summary>
        public void SetGroups(GroupList groups) => SetLinks(DataStore.Group, groups);

        /// <summary>Schedules the activity with these contacts instead of its current ones.</summary>
        public void SetContacts(ContactList contacts) => SetLinks(DataStore.Contact, contacts);

        public string Location { get { return GetString("LOCATION"); } set { Set("LOCATION", value); } }
        public bool IsTimeless { get { return Convert.ToBoolean(Get("ISTIMELESS") ?? false); } set { Set("ISTIMELESS", value); } }
        public bool IsAlarmed { get { return Convert.ToBoolean(Get("ISALARMED") ?? false); } set { Set("ISALARMED", value); } }
        public int LeadMinutes { get { return Convert.ToInt32(Get("LEADMINUTES") ?? 0); } set { Set("LEADMINUTES", value); } }
        /// <summary>An id the activity has in another system.</summary>
        public string ExternalId { get { return GetString("EXTERNALID"); } set { Set("EXTERNALID", value); } }
        /// <summary>The activity series that scheduled the activity, or Guid.Empty.</summary>
        public Guid ActivitySeriesAppliedId { get { return Get("SERIESID") as Guid? ?? Guid.Empty; } set { Set("SERIESID", value); } }
        public ActivityContactCollection ActivityContacts => new ActivityContactCollection(this);
        public ActivityPriority Priority { get { return Manager.Store.ActivityPriorities.FirstOrDefault(p => p.Id == Convert.ToInt32(Get("PRIORITYID") ?? 0)); } set { Set("PRIORITYID", value?.Id); } }
        public DateTime OccurEndTime => EndTime;
        public string Duration => ActivityDateTimeUtilities.DurationString(EndTime - StartTime, false);
        public string TimeAndDurationString => StartTime.ToShortTimeString() + " " + Duration;
        private Contact FirstContact => GetContacts().Cast<Contact>().FirstOrDefault();
        public string ScheduledWith => string.Join(", ", GetContacts().Cast<Contact>().Select(c => c.FullName));
        public string ScheduledWithCompany => FirstContact?.Company ?? "";
        public string ScheduledWithPhone => FirstContact?.GetString("BUSINESS_PHONE") ?? "";
        public Guid OrganizeUserId => ScheduledFor;
        private string UserName(Guid id) => Manager.Store.Users.FirstOrDefault(u => u.ID == id)?.UserLogOn ?? "";
        public string ScheduledBy => UserName(Get("CREATEUSERID") as Guid? ?? ScheduledFor);
        string IActivity.ScheduledFor => UserName(ScheduledFor);
    }
}
