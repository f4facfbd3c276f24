// Stand-in for an Outlook calendar item: in-memory fields, attendees as recipients, the organizer as an address entry.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class AppointmentItemObject : OutlookItem, AppointmentItem
    {
        private readonly RecipientsObject recipients = new RecipientsObject();
        private readonly RecipientObject organizer;

        internal AppointmentItemObject(ApplicationClass app, string organizer)
            : base(app, OlItemType.olAppointmentItem)
        {
            this.organizer = new RecipientObject(organizer, 0);
            GlobalAppointmentID = ApplicationClass.NewId();
            DateTime now = DateTime.Now;
            Start = now.Date.AddHours(now.Hour + 1);
            End = Start.AddMinutes(30);
        }

        public string GlobalAppointmentID { get; }

        public string Subject { get; set; } = "";

        public string Body { get; set; } = "";

        public string Location { get; set; } = "";

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool AllDayEvent { get; set; }

        public bool IsRecurring => false;

        public bool ResponseRequested { get; set; } = true;

        public OlResponseStatus ResponseStatus { get; internal set; } = OlResponseStatus.olResponseNone;

        public string Organizer => organizer.Name;

        public string RequiredAttendees { get => recipients.Get(1); set => recipients.Set(1, value); }

        public Recipients Recipients => recipients;

        public AddressEntry GetOrganizer() => organizer.AddressEntry;
    }
}
