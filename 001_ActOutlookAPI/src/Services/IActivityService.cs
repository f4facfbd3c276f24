namespace Act.Outlook.API.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Act.WebAPI.Contracts;
    using Act.Outlook.API.Services.Activities;
    using Act.Outlook.API.Services.Database;
    using Act.Outlook.API.Services.Integration;
    using Act.Outlook.API.Services.Preferences;
    using Act.WebAPI;

    /// <summary>
    /// Activity service interface
    /// </summary>
    public interface IActivityService
    {
        /// <summary>
        /// Gets the cache of HistoryType2 objects from the last call to <c>BuildHistoryTypeCache()</c>.
        /// </summary>
        Dictionary<string, HistoryType2> HistoryTypeCache { get; }

        /// <summary>
        /// Gets the cache of <c>ActivityType</c> constants from the DA.
        /// </summary>
        List<ActivityType> ActivityTypeCache { get; }

        /// <summary>
        /// Gets the <c>PriorityType</c> constants from the DA
        /// </summary>
        List<PriorityType> PriorityTypeCache { get; }

        /// <summary>
        /// Refreshes the HistoryType cache in this ActivityService instance.
        /// </summary>
        /// <returns>True if the cache refreshed</returns>
        Task<bool> BuildHistoryTypeCache();

        /// <summary>
        /// Refresh the activity type cache
        /// </summary>
        /// <returns>True if refreshed</returns>
        Task<bool> BuildActivityTypeCache();

        /// <summary>
        /// Invokes a request to the DA to retrieve the priority type details and caches them
        /// </summary>
        /// <returns>True if cached</returns>
        Task<bool> BuildPriorityTypeCache();

        /// <summary>
        /// Adds a new contact history record to the active database using the <c>EmbeddedContact</c> information and recording options.
        /// Will not lookup contact in the contact cache.
        /// </summary>
        /// <param name="origination">Sent or Received</param>
        /// <param name="contacts">Embedded history contact</param>
        /// <param name="mailItemData">Relevant outlook mail information</param>
        /// <param name="historyEmailRecordingOption">Option for email message recording</param>
        /// <param name="allowEmailAttachments">If attachments are allowed</param>
        /// <param name="isPrivate">If the history is private</param>
        /// <param name="isAutoAttach">If from auto attach</param>
        /// <returns>History Id added or string empty</returns>
        Task<string> AddContactHistory(EmailOrigination origination, IEnumerable<EmbeddedContact> contacts, MailItemData mailItemData, HistoryEmailRecordingOption historyEmailRecordingOption, bool allowEmailAttachments, bool isPrivate, bool isAutoAttach = false);

        /// <summary>
        /// Adds history to the ACT database from a <see cref="MailItemData"/> object and <see cref="HistoryEmailRecordingOption"/> instruction
        /// </summary>
        /// <param name="emailOriginator">Indicates if the email was sent or received by the user</param>
        /// <param name="contacts">The list of contacts to create or link the new history to</param>
        /// <param name="mailItemData">The email information</param>
        /// <param name="historyEmailRecordingOption">Email history recording preferences</param>
        /// <param name="allowEmailAttachments">True when the option for attachments is enabled</param>
        /// <param name="isPrivate">True when the email history should create private history</param>
        /// <param name="isAutoAttach">True when history auto attach is in effect</param>
        /// <returns>The ID of the new history record</returns>
        Task<string> AddHistory(EmailOrigination emailOriginator, IEnumerable<Contact> contacts, MailItemData mailItemData, HistoryEmailRecordingOption historyEmailRecordingOption, bool allowEmailAttachments, bool isPrivate, bool isAutoAttach = false);

        /// <summary>
        /// Adds a history record and optionally links it to the a contact record
        /// </summary>
        /// <param name="history">History entity contract model</param>
        /// <param name="contact">Contact entity contract model</param>
        /// <returns>The ID of the new history record</returns>
        Task<string> AddHistory(History history, Contact contact);

        /// <summary>
        /// Adds a calendar Appointment, Task or Event
        /// </summary>
        /// <param name="activityOccurrence"><see cref="ActivityOccurrence"/> to add</param>
        /// <returns>ID of the added activity or string empty</returns>
        Task<string> AddActivityOccurrence(ActivityOccurrence activityOccurrence);

        /// <summary>
        /// Updates an Appointment
        /// </summary>
        /// <param name="activityOccurrence">appointment</param>
        /// <returns>Id of updated appointment</returns>
        Task<string> UpdateActivityOccurrence(ActivityOccurrence activityOccurrence);

        /// <summary>
        /// Get an Appointment from a GlobalRecurId
        /// </summary>
        /// <param name="globalId">GlobalRecurId</param>
        /// <returns>Appointment</returns>
        ActivityOccurrence GetActivityByExternalId(string globalId);

        /// <summary>
        /// Creates a new activity from the outlook item
        /// </summary>
        /// <param name="outlookItem">Posible contact item</param>
        /// <param name="contacts">Contacts to be added</param>
        /// <param name="wrapper">Wrapper with handling flags</param>
        /// <returns>True if one or more added</returns>
        bool CreateActivity(object outlookItem, ContactMatchLists contacts, OptionsWrapper wrapper);

        /// <summary>
        /// Remove an appointment from the database
        /// </summary>
        /// <param name="id">appointment id</param>
        /// <returns>true when removed</returns>
        Task<bool> DeleteActivtyFromActCalendar(string id);
    }
}
