namespace Act.Outlook.API.Services.Activities
{
    /// <summary>
    /// Pattern type for email origination
    /// </summary>
    public enum EmailOrigination : int
    {
        /// <summary>
        /// Sent by ACT user
        /// </summary>
        Sent,

        /// <summary>
        /// Received by ACT user
        /// </summary>
        Recieved,

        /// <summary>
        /// Sent by ACT user (the name the ribbon uses)
        /// </summary>
        Send = Sent,

        /// <summary>
        /// Received by ACT user (the names the ribbon and the automatic history use)
        /// </summary>
        Receive = Recieved,
        Received = Recieved,
    }

    /// <summary>
    /// Options to determine what contact is linked to history
    /// </summary>
    public enum HistoryContactsOption : int
    {
        /// <summary>
        /// Invalid
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// From
        /// </summary>
        From,

        /// <summary>
        /// To
        /// </summary>
        To,

        /// <summary>
        /// From CC
        /// </summary>
        CarbonCopy,

        /// <summary>
        /// All
        /// </summary>
        All,

        /// <summary>
        /// Every address of the mail, for matching contacts (the name Attach to Contacts uses)
        /// </summary>
        MatchingContacts = All,
    }

    /// <summary>
    /// History recording options for email
    /// </summary>
    public enum HistoryEmailRecordingOption : int
    {
        /// <summary>
        /// Invalid
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Subject, Date and Time
        /// </summary>
        DateTimeSubject,

        /// <summary>
        /// Subject, Date and Time and Message
        /// </summary>
        DateTimeSubjectMessage,

        /// <summary>
        /// Include email as attachment
        /// </summary>
        EmailAsAttachment,
    }

    /// <summary>
    /// Indicates the state of appointment edit/create
    /// </summary>
    public enum AppointmentEditCreateOption : int
    {
        /// <summary>
        /// None;  don't do anything
        /// </summary>
        None,

        /// <summary>
        /// Auto; create meeting/appointment without showing user input dialog
        /// </summary>
        AutoCreate,

        /// <summary>
        /// Edit and Create; Show user input dialog for editing and saving
        /// </summary>
        EditAndCreate,

        /// <summary>
        /// Edit and Create (the name the appointment handler uses)
        /// </summary>
        Edit = EditAndCreate,
    }
}
