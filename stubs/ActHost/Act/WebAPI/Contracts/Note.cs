// Stand-in for the CRM web API contract of a note: its id, text and date.
using System;

namespace Act.WebAPI.Contracts
{
    public class Note
    {
        public string Id { get; set; }

        public string NoteText { get; set; }

        public DateTimeOffset ManageDate { get; set; }
    }
}
