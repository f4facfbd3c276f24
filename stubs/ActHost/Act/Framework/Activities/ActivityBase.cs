// Stand-in for the CRM SDK's base of scheduled records: the user it is scheduled for (its organizer's calendar) and its banner colour.
using System;
using System.Drawing;
using Act.Framework.CalendarDelegates;
using Act.Framework.MutableEntities;

namespace Act.Framework.Activities
{
    public abstract class ActivityBase : MutableEntity
    {
        /// <summary>The id of the user the activity is scheduled for (kept where CreateActivity puts it).</summary>
        public Guid ScheduledFor { get { Guid id; return Guid.TryParse(GetString("ORGANIZEUSERID"), out id) ? id : Guid.Empty; } set { Set("ORGANIZEUSERID", value.ToString()); } }
        /// <summary>The grantor whose calendar the activity is on (null when it is scheduled for nobody); setting it schedules the activity for that user.</summary>
        public CalendarDelegateGrantor Organizer { get { return ScheduledFor == Guid.Empty ? null : new CalendarDelegateGrantor(ScheduledFor); } set { ScheduledFor = value?.UserID ?? Guid.Empty; } }
        public Color BannerColor { get { return Color.FromArgb(Convert.ToInt32(Get("BANNERCOLOR") ?? 0)); } set { Set("BANNERCOLOR", value.ToArgb()); } }
        /// <summary>The activity's type (by its ACTIVITYTYPEID).</summary>
        public ActivityType Type
        {
            get { return Manager.Framework.Activities.GetActivityType(Convert.ToInt32(Get("ACTIVITYTYPEID") ?? 0)); }
            set { Set("ACTIVITYTYPEID", value?.ActivityTypeId ?? 0); }
        }
        /// <summary>When the activity occurs: its start time.</summary>
        public DateTime OccurTime => GetDate("STARTTIME");
    }
}
