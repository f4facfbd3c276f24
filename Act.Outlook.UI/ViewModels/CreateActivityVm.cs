namespace Act.Outlook.UI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Act.Outlook.API.Services;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// The activity being scheduled: what, when, where, its type and priority, and the contacts it is for.
    /// </summary>
    public class CreateActivityVm
    {
        public CreateActivityVm(IActivityService activities)
        {
            ActivityTypes = activities?.ActivityTypeCache ?? new List<ActivityType>();
            if (activities != null && activities.BuildPriorityTypeCache().Result)
                Priorities = activities.PriorityTypeCache;
            ActivityType = ActivityTypes.FirstOrDefault();
            Priority = Priorities.FirstOrDefault(p => p.Name == "Medium") ?? Priorities.FirstOrDefault();
            SetTimeRange(DateTime.Now, DateTime.Now.AddHours(1));
        }

        public string Regarding { get; set; }

        public string Details { get; set; }

        public string Location { get; set; }

        public bool AllDay { get; set; }

        public DateTime? StartDateTime { get; private set; }

        public DateTime? EndDateTime { get; private set; }

        public List<ActivityType> ActivityTypes { get; }

        public ActivityType ActivityType { get; set; }

        public List<PriorityType> Priorities { get; } = new List<PriorityType>();

        public PriorityType Priority { get; set; }

        /// <summary>
        /// The contacts invited
        /// </summary>
        public ObservableCollection<Contact> Invitees { get; } = new ObservableCollection<Contact>();

        /// <summary>
        /// The records the activity is for: its invited contacts
        /// </summary>
        public ICollection<Contact> ActivityFamily => Invitees;

        /// <summary>
        /// Sets start and end; an end before the start is moved to the start
        /// </summary>
        public void SetTimeRange(DateTime start, DateTime end)
        {
            StartDateTime = start;
            EndDateTime = end < start ? start : end;
        }
    }
}
