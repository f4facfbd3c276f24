// Stand-in for an Outlook calendar item (Microsoft.Office.Interop.Outlook.AppointmentItem).
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public interface AppointmentItem
    {
        Application Application { get; }

        object Parent { get; }

        string EntryID { get; }

        string GlobalAppointmentID { get; }

        string Subject { get; set; }

        string Body { get; set; }

        string Location { get; set; }

        DateTime Start { get; set; }

        DateTime End { get; set; }

        bool AllDayEvent { get; set; }

        bool IsRecurring { get; }

        bool ResponseRequested { get; set; }

        OlResponseStatus ResponseStatus { get; }

        string Organizer { get; }

        string RequiredAttendees { get; set; }

        Recipients Recipients { get; }

        AddressEntry GetOrganizer();

        void Save();

        void Display(object Modal = null);

        object Move(MAPIFolder DestFldr);

        void Delete();
    }
}
