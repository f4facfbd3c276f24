/*
 * Wraps several web API clients to read and write contact data: lookup by id or email, company and
 * group membership, picklists and field metadata, and a contact's opportunities, history and
 * notes. Many async methods share one pattern: log begin, call a client, copy the result, log and
 * swallow any exception, then log end. Callers of those methods therefore get null or an empty
 * list instead of an exception. Two methods skip the clients and send raw HTTP GETs. The active
 * user's contact and the email field names are kept in instance fields after their first
 * successful load.
 */
using Act.Outlook.API.Services.Database;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;

namespace Act.Outlook.API.Services.Contacts
{
    public class ContactService : IContactService
    {
        private readonly ICompaniesClient _companiesClient;
        private readonly ILogSupport _logSupport;
        private readonly IApiClient _apiClient;
        private readonly IGroupsClient _groupsClient;
        private readonly IMetadataClient _metadataClient;
        private readonly IContactsClient _contactsClient;
        /// <summary>
        /// Cached names of the contact email fields, filled by EmailFields; a null or empty list
        /// means it will be loaded again on the next call.
        /// </summary>
        private List<string> _fields;
        private readonly bool _loaded;
        /// <summary>
        /// Holds the first non-null result of the "my contact" call for the life of this instance.
        /// </summary>
        private Contact _activeUser;       
        /// <summary>
        /// Class name passed as the first argument of each BeginMethod and EndMethod log call.
        /// </summary>
        private string TypeName => GetType().Name;
        private readonly object locker = new object();
        public ContactService
        (IApiClient apiClient,
            ICompaniesClient companiesClient,
            IGroupsClient groupsClient,
            IMetadataClient metadataClient,
            ILogSupport logSupport,
            IContactsClient contactsClient)
        {
            _apiClient = apiClient;
            _companiesClient = companiesClient;
            _groupsClient = groupsClient;
            _metadataClient = metadataClient;
            _logSupport = logSupport;
            _contactsClient = contactsClient;
        }
        /// <summary>
        /// Returns the cached active-user contact, or fetches it once and caches it.
        /// </summary>
        public async Task<Contact> GetActiveUserContact()
        {
            if (_activeUser != null)
                return _activeUser;

            var response = await _apiClient.MyContactGetAsync();	
            // A null result is not cached, so a later call asks the server again instead of
            // returning a stored null.
            if (response.Result != null)
            {
                _activeUser = response.Result;
            }
            return _activeUser;
        }


        /// <summary>
        /// Returns the company's contacts through the companies client, or null if the call throws.
        /// </summary>
        public async Task<ICollection<Contact>> LoadCompanyContacts(string companyId)
        {
            ICollection<Contact> companyContacts = null;
            _logSupport.BeginMethod(TypeName, $"{nameof(LoadCompanyContacts)}");
            try
            {
                var response = await _companiesClient.ContactsGetAsync(companyId).ConfigureAwait(false);
                companyContacts = response.Result;

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so companyContacts is still null when it
                // is returned.
                _logSupport.LogError(ex, $"{nameof(LoadCompanyContacts)}");
            }
            _logSupport.EndMethod(TypeName, $"{nameof(LoadCompanyContacts)}");
            return companyContacts;
        }
        /// <summary>
        /// Iterator method: nothing below runs, not even the begin log or the HTTP request, until
        /// the caller starts enumerating. A failed status or missing content yields an empty
        /// sequence rather than an error.
        /// </summary>
        public IEnumerable<Contact> LoadSelectedCompanyContacts(string companyId) 
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(LoadSelectedCompanyContacts)}");

            // The request is sent with a fresh HttpClient that carries the bundle's headers, not
            // through the shared API client.
            var client = new HttpClient();
            dynamic authBundle = Crypto.GetAuthBundle();
            AddDefaultHeaders(client, authBundle);
            string apiUrl = "{0}/api/companies/{1}/contacts";
            string uri = string.Format(apiUrl, (object)authBundle.WebAPIUrl, companyId);

            // Blocks on the GET with .Result, because an iterator method cannot use await.
            HttpResponseMessage httpResponseMessage = client.GetAsync(uri).Result;
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                JsonSerializerSettings settings = new JsonSerializerSettings();
                if (httpResponseMessage.Content != null)
                {
                    // Response headers are handed to HttpHelpers before the body is deserialized.
                    HttpHelpers.ExtractHeaders(httpResponseMessage);
                    ICollection<Contact> contacts = JsonConvert.DeserializeObject<ICollection<Contact>>(httpResponseMessage.Content.ReadAsStringAsync().Result, settings);
                    var ar = new ApiResponse<ICollection<Contact>>(httpResponseMessage, contacts);
                    foreach (Contact contact in ar.Result)
                    yield return contact;
                }
            }
            // Runs only after the caller has enumerated the whole sequence; if enumeration stops
            // early, no end entry is logged.
            _logSupport.EndMethod(TypeName, $"{nameof(LoadSelectedCompanyContacts)}");
        }
        /// <summary>
        /// Adds bearer auth and database/server headers only when an auth bundle exists; with a
        /// null bundle the request goes out with no extra headers.
        /// </summary>
        private void AddDefaultHeaders(HttpClient client, dynamic authBundle)
        {
            if (authBundle != null)
            {
                // The token comes from the API client's configuration, not from the bundle; the
                // bundle supplies only the database and host values below.
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _apiClient.Configuration.BearerToken);
                client.DefaultRequestHeaders.Add("Act-Database-Name", authBundle.Database);
                client.DefaultRequestHeaders.Add("Act-Server-Name", authBundle.Host);
            }
        }

        /// <summary>
        /// Fetches one page of a group's contacts, passing page, page size and cancellation
        /// straight to the groups client; returns null if the call throws.
        /// </summary>
        public async Task<ICollection<Contact>> LoadGroupContacts(string groupId, int page, int pageSize, CancellationToken cancellationToken)
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(LoadGroupContacts)}");
            ICollection<Contact> groupContacts = null;
            try
            {
                var response = await _groupsClient.ContactsGetAsync(groupId, page, pageSize, cancellationToken).ConfigureAwait(false);
                groupContacts = response.Result;
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, $"{nameof(LoadGroupContacts)}");
            }
            _logSupport.EndMethod(TypeName, $"{nameof(LoadGroupContacts)}");
            return groupContacts;
        }
        /// <summary>
        /// Same lazy, blocking raw-GET flow as LoadSelectedCompanyContacts, but against the groups
        /// contacts route with the group id.
        /// </summary>
        public IEnumerable<Contact> LoadSelectedGroupContacts(string groupId)
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(LoadSelectedGroupContacts)}");

            var client = new HttpClient();
            dynamic authBundle = Crypto.GetAuthBundle();
            AddDefaultHeaders(client, authBundle);
            string apiUrl = "{0}/api/groups/{1}/contacts";
            string uri = string.Format(apiUrl, (object)authBundle.WebAPIUrl, groupId);

            HttpResponseMessage httpResponseMessage = client.GetAsync(uri).Result;
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                JsonSerializerSettings settings = new JsonSerializerSettings();
                if (httpResponseMessage.Content != null)
                {
                    HttpHelpers.ExtractHeaders(httpResponseMessage);
                    ICollection<Contact> contacts = JsonConvert.DeserializeObject<ICollection<Contact>>(httpResponseMessage.Content.ReadAsStringAsync().Result, settings);
                    var ar = new ApiResponse<ICollection<Contact>>(httpResponseMessage, contacts);
                    foreach (Contact contact in ar.Result)
                        yield return contact;
                }
            }
            _logSupport.EndMethod(TypeName, $"{nameof(LoadSelectedGroupContacts)}");
        }

        /// <summary>
        /// Posts a new contact and returns the server-assigned id, or null when the post or reading
        /// its result throws.
        /// </summary>
        public async Task<string> AddContact(Contact contact)
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(AddContact)}");
            string contactId = null;
            try
            {
                _logSupport.LogDebug($"{contact.FullName} {contact.EmailAddress}");
                _logSupport.LogDebug("ContactPostAsync(contact)");
                var contactResponse = await _apiClient.ContactsPostAsync(contact, CancellationToken.None).ConfigureAwait(false);
                // Reading Result.Id here throws if the response has no result; the catch below
                // turns that into a null return.
                _logSupport.LogDebug($"AddContact @ contactResponse.StatusCode {contactResponse.StatusCode} - Id {contactResponse.Result.Id}");
                contactId = contactResponse.Result.Id;
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, $"{nameof(AddContact)}");
            }
            _logSupport.EndMethod(TypeName, $"{nameof(AddContact)}");
            return contactId;
        }
        /// <summary>
        /// Builds an OData-style filter matching the address case-insensitively and returns the
        /// matching contacts, or null when the status is not OK or nothing matched.
        /// </summary>
        public async Task<List<Contact>> GetContactFromEmail(string emailAddress, List<string> addtionalEmailAddresses)
        {
            var queryOptions = new QueryOptions();
            var emailSearches = new List<string>();
            string filterValue = emailAddress.ToLower().Replace("'", "''");

            // Without extra field names only the emailaddress field is searched; with them, only
            // the listed fields are searched and emailaddress is not added.
            if (addtionalEmailAddresses == null || addtionalEmailAddresses.Count == 0)
            {
                queryOptions.Filter = $"tolower(emailaddress) eq '{filterValue}'";
            }
            else
            {
                _logSupport.LogDebug($"Multiple Email fields searched = {string.Join(",", addtionalEmailAddresses)}");
                foreach (string email in addtionalEmailAddresses)
                {
                    emailSearches.Add($"tolower({email}) eq '{filterValue}'");
                }
                queryOptions.Filter = string.Join(" or ", emailSearches);
            }

            var response = await _apiClient.ContactsGetAsync(queryOptions);

            // An OK response with zero matches is still reported as null, the same as a failed
            // call.
            if (response.StatusCode == HttpStatusCode.OK && response.Result.Count > 0)
            {
                return response.Result.ToList();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Runs one email query per address in turn and concatenates the hits in input order; a
        /// contact matched by two addresses appears twice.
        /// </summary>
        public async Task<List<Contact>> GetContactsFromEmail(List<string> contactEmails, List<string> additionalEmailAddresses)
        {
            var contacts = new List<Contact>();

            foreach (string email in contactEmails)
            {
                var loadedContacts = await GetContactFromEmail(email, additionalEmailAddresses);
                if (loadedContacts != null && loadedContacts.Count > 0)
                {
                    contacts.AddRange(loadedContacts);
                }
            }
            return contacts;
        }

        /// <summary>
        /// Returns the email field names, loading them on first use from the primary database
        /// service found in the service container.
        /// </summary>
        public async Task<List<string>> EmailFields()
        {
            // An empty cached list counts as not loaded, so a database with no email fields
            // triggers the refresh and fetch on every call.
            if (_fields == null || _fields.Count == 0)
            {
                var database = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase;

                bool good = await database.RefreshServerCache();
                var dbFields = await GetContactEmailFields(database.CancellationToken);
                // Keeps only each field's name property; the rest of the field metadata is
                // dropped.
                _fields = dbFields.Select(f => f.name).ToList();
            }
            return await Task.FromResult(_fields);

        }
        /// <summary>
        /// Looks up each embedded contact by id, one at a time, and keeps only the ones found, so
        /// the result can be shorter than the input.
        /// </summary>
        public async Task<List<Contact>> ResolveContactsFromEmbedded(List<EmbeddedContact> contacts, CancellationToken token)
        {
            var foundContacts = new List<Contact>();
            foreach (EmbeddedContact ec in contacts)
            {
                var contact = await GetContactFromId(ec.Id);
                if (contact != null)
                {
                    foundContacts.Add(contact);
                }
            }
            return foundContacts;
        }
        /// <summary>
        /// Returns the Contact entity's picklists, or null for any status other than OK.
        /// </summary>
        public async Task<ICollection<PickList>> GetContactPicklists(CancellationToken token)
        {
            var response = await _metadataClient.GetEntityPicklists("Contact", token);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Result;
            }
            return null;
        }
        public async Task<PickList> GetContactPicklist(string id, CancellationToken token)
        {
            var response = await _metadataClient.GetEntityPicklist("Contact", id, token);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Result;
            }
            return null;
        }
        /// <summary>
        /// Copies the email field metadata into a new list, which is empty when the response has no
        /// result.
        /// </summary>
        public async Task<List<Field>> GetContactEmailFields(CancellationToken token)
        {
            var fields = new List<Field>();
            var response = await _metadataClient.GetContactEmailFields(token);
            if (response.Result != null)
            {
                foreach (Field field in response.Result)
                {
                    fields.Add(field);
                }
            }
            return fields;

        }

        public async Task<List<Field>> GetContactFields(CancellationToken token)
        {
            var fields = new List<Field>();
            var response = await _metadataClient.GetContactFields(token);
            if (response.Result != null)
            {
                foreach (Field field in response.Result)
                {
                    fields.Add(field);
                }
            }
            return fields;

        }
        /// <summary>
        /// Asks the metadata client to refresh the server cache; the returned value does not depend
        /// on the response.
        /// </summary>
        public async Task<bool> RefreshServerCache(CancellationToken cancellationToken)
        {
            var response = await _metadataClient.RefreshServerCache(cancellationToken);
            return true;

        }
        /// <summary>
        /// Returns the contact's opportunities as a new list, which is empty when there are none or
        /// when the call throws.
        /// </summary>
        public async Task<List<Opportunity>> GetOpportunitiesAsync(string contactId, CancellationToken cancellationToken)
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(GetOpportunitiesAsync)}");
            var opportunities = new List<Opportunity>();
            try
            {
                var response = await _contactsClient.OpportunitiesAsync(contactId, cancellationToken).ConfigureAwait(false);
                if (response.Result != null)
                {
                    foreach (var opp in response.Result)
                    {
                        opportunities.Add(opp);
                    }
                }
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, $"{nameof(GetOpportunitiesAsync)}");
            }
            _logSupport.EndMethod(TypeName, $"{nameof(GetOpportunitiesAsync)}");
            return opportunities;
        }
        public async Task<List<History>> GetHistoryAsync(string contactId, CancellationToken cancellationToken)
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(GetHistoryAsync)}");
            var histories = new List<History>();
            try
            {
                var response = await _contactsClient.HistoryAsync(contactId, cancellationToken).ConfigureAwait(false);
                if (response.Result != null)
                {
                    foreach (var opp in response.Result)
                    {
                        histories.Add(opp);
                    }
                }
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, $"{nameof(GetHistoryAsync)}");
            }
            _logSupport.EndMethod(TypeName, $"{nameof(GetHistoryAsync)}");
            return histories;
        }
        /// <summary>
        /// Overload that limits and orders the history; like the other overload it returns an empty
        /// list on error.
        /// </summary>
        public async Task<List<History>> GetHistoryAsync(string contactId, int maxResults, CancellationToken cancellationToken)
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(GetHistoryAsync)}");
            var histories = new List<History>();

            // Asks the server for at most maxResults entries, newest start time first, e.g.
            // maxResults 5 requests the five most recent history items.
            var options = new QueryOptions
            {
                Top = maxResults,
                OrderBy = "startTime desc"
            };

            try
            {
                var response = await _contactsClient.HistoryAsync(contactId, options, cancellationToken).ConfigureAwait(false);
                if (response.Result != null)
                {
                    foreach (var opp in response.Result)
                    {
                        histories.Add(opp);
                    }
                }
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, $"{nameof(GetHistoryAsync)}");
            }
            _logSupport.EndMethod(TypeName, $"{nameof(GetHistoryAsync)}");
            return histories;
        }
        /// <summary>
        /// Returns the contact's notes filtered by the caller's query options, or an empty list if
        /// none are returned or the call throws.
        /// </summary>
        public async Task<List<Note>> GetNoteAsync(string contactId, QueryOptions options, CancellationToken cancellationToken)
        {
            _logSupport.BeginMethod(TypeName, $"{nameof(GetNoteAsync)}");
            var notes = new List<Note>();
            try
            {
                var response = await _contactsClient.NotesGetAsync(contactId, options, cancellationToken).ConfigureAwait(false);
                if (response.Result != null)
                {
                    foreach (var note in response.Result)
                    {
                        notes.Add(note);
                    }
                }
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, $"{nameof(GetNoteAsync)}");
            }
            _logSupport.EndMethod(TypeName, $"{nameof(GetNoteAsync)}");
            return notes;
        }

        /// <summary>
        /// Fetches a single contact by id and returns null for any status other than OK; callers
        /// such as ResolveContactsFromEmbedded use that null to skip the id.
        /// </summary>
        public async Task<Contact> GetContactFromId(string id)
        {
            var response = await _apiClient.ContactsGetAsync(id).ConfigureAwait(false);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Result;
            }
            return null;
        }
    }
}
