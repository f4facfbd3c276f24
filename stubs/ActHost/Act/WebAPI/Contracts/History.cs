// Stand-in for the CRM web API contract of a history: what was done, when, of which type, for which contacts.
using System;
using System.Collections.Generic;

namespace Act.WebAPI.Contracts
{
    public class History
    {
        public string Id { get; set; }

        public string Regarding { get; set; }

        public string Details { get; set; }

        public DateTimeOffset StartTime { get; set; }

        public DateTimeOffset EndTime { get; set; }

        public int? HistoryTypeID { get; set; }

        public bool IsPrivate { get; set; }

        public ICollection<EmbeddedContact> Contacts { get; set; } = new List<EmbeddedContact>();
    }
}
