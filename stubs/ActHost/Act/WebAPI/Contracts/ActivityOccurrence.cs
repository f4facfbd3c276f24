// Stand-in for the CRM web API contract of a scheduled activity: subject, time, place, type, priority, contacts and the id of the calendar item it came from.
using System;
using System.Collections.Generic;

namespace Act.WebAPI.Contracts
{
    public class ActivityOccurrence
    {
        public string Id { get; set; }

        public string Subject { get; set; }

        public string Details { get; set; }

        public string Location { get; set; }

        public DateTimeOffset StartTime { get; set; }

        public DateTimeOffset? EndTime { get; set; }

        public bool IsTimeless { get; set; }

        public int ActivityTypeId { get; set; }

        public string ActivityTypeName { get; set; }

        public string ActivityPriorityName { get; set; }

        public bool IsCleared { get; set; }

        public bool IsAlarmCleared { get; set; }

        public string ExternalId { get; set; }

        public ICollection<EmbeddedActivityContact> Contacts { get; set; } = new List<EmbeddedActivityContact>();
    }
}
