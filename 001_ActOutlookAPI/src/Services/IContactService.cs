namespace Act.Outlook.API.Services
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Act.WebAPI;
    using Act.WebAPI.Contracts;
    using Act.WebAPI.Repository;

    /// <summary>
    /// Contact lookup service
    /// </summary>
    public interface IContactService
    {
        /// <summary>
        /// Get all contact from company
        /// </summary>
        /// <param name="companyId">companyId</param>
        /// <returns>Contact collection</returns>
        Task<ICollection<Contact>> LoadCompanyContacts(string companyId);

        /// <summary>
        /// Gets the contacts from group or list
        /// </summary>
        /// <param name="companyId">cpompany id</param>
        /// <returns>collection of <see cref="Contact"/></returns>
        IEnumerable<Contact> LoadSelectedCompanyContacts(string companyId);

        /// <summary>
        /// Load contacts for a group or list
        /// </summary>
        /// <param name="groupId">Group ID</param>
        /// <param name="page">Pagination page number</param>
        /// <param name="pageSize">Pagination page size</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Contact collection or null</returns>
        Task<ICollection<Contact>> LoadGroupContacts(string groupId, int page, int pageSize, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the contacts from a group or list
        /// </summary>
        /// <param name="groupId">group id</param>
        /// <returns>collection of <see cref="Contact"/></returns>
        IEnumerable<Contact> LoadSelectedGroupContacts(string groupId);

        /// <summary>
        /// Add a new contact
        /// </summary>
        /// <param name="contact">Contact to add</param>
        /// <returns>Contact added</returns>
        Task<string> AddContact(Contact contact);

        /// <summary>
        /// Returns a matching contact or nothing or database failure
        /// </summary>
        /// <param name="emailAddress">email address to lookup</param>
        /// <param name="additionalSearchFields">Additional Per database search fields</param>
        /// <returns>a <c>Contact</c> entity or <c>null</c>, if one or more contacts match the email address provided</returns>
        Task<List<Contact>> GetContactFromEmail(string emailAddress, List<string> additionalSearchFields = null);

        /// <summary>
        /// Returns a list of contacts that match any of the provided emails
        /// </summary>
        /// <param name="contactEmails">List of contact email key values</param>
        /// <param name="additionalSearchFields">Additional Per database search fields</param>
        /// <returns>A list of contacts that match the criteria</returns>
        Task<List<Contact>> GetContactsFromEmail(List<string> contactEmails, List<string> additionalSearchFields);

        /// <summary>
        /// Returns a collection of fields that match the email criteria
        /// </summary>
        /// <returns>Collection of field names</returns>
        Task<List<string>> EmailFields();

        /// <summary>
        /// Gets the contact for the current user
        /// </summary>
        /// <returns>Contact record or null</returns>
        Task<Contact> GetActiveUserContact();

        /// <summary>
        /// Gets the email address fields on the contact
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>List of fields or null</returns>
        Task<List<Field>> GetContactEmailFields(CancellationToken token);

        /// <summary>
        /// Get contact by Id
        /// </summary>
        /// <param name="cancellationToken">Task Cancellation Token</param>
        /// <returns>Contact Fields</returns>
        Task<List<Field>> GetContactFields(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the server cache
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>True if refreshed</returns>
        Task<bool> RefreshServerCache(CancellationToken cancellationToken);

        /// <summary>
        /// Retrieves contacts opportunities for the specified contact id
        /// </summary>
        /// <param name="contactId">Contact id</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>Task</returns>
        Task<List<Opportunity>> GetOpportunitiesAsync(string contactId, CancellationToken token);

        /// <summary>
        /// Gets the last thirty history records from the contact id specified
        /// </summary>
        /// <param name="contactId">Contact ID</param>
        /// <param name="none">Cancellation token</param>
        /// <returns><see cref="Task{List{History}}"/></returns>
        Task<List<History>> GetHistoryAsync(string contactId, CancellationToken none);

        /// <summary>
        /// Gets the last history records with a max count from the contact id specified
        /// </summary>
        /// <param name="contactId">Contact ID</param>
        /// <param name="maxResults">max number of results to retreive</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>List of History</returns>
        Task<List<History>> GetHistoryAsync(string contactId, int maxResults, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the notes for the contact id specified
        /// </summary>
        /// <param name="contactId">Contact ID</param>
        /// <param name="options">Query options</param>
        /// <param name="none">Cancellation token</param>
        /// <returns><see cref="Task{List{Notes}}"/></returns>
        Task<List<Note>> GetNoteAsync(string contactId, QueryOptions options, CancellationToken none);

        /// <summary>
        /// Gets a contact by id
        /// </summary>
        /// <param name="id">contact id</param>
        /// <returns>contact</returns>
        Task<Contact> GetContactFromId(string id);

        /// <summary>
        /// Finds contacts for the provided embedded contacts
        /// </summary>
        /// <param name="contacts">List of embedded contacts</param>
        /// <param name="token">cancellation token</param>
        /// <returns>List of contacts or empty list</returns>
        Task<List<Contact>> ResolveContactsFromEmbedded(List<EmbeddedContact> contacts, CancellationToken token);

        /// <summary>
        /// Gets all contact pick lists
        /// </summary>
        /// <param name="token">cancellation token</param>
        /// <returns>collection of PickList</returns>
        Task<ICollection<PickList>> GetContactPicklists(CancellationToken token);

        /// <summary>
        /// Gets a specific contact pick list
        /// </summary>
        /// <param name="id">Pick list id</param>
        /// <param name="token">cancellation token</param>
        /// <returns>PickList</returns>
        Task<PickList> GetContactPicklist(string id, CancellationToken token);
    }
}
