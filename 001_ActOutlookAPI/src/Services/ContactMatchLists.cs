using Act.WebAPI.Contracts;

using DalviDor;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// Splits recipients into database contacts found by email address and recipients with no
    /// match. When createMissing is set, missing contacts are created and end up in Matched
    /// instead.
    /// </summary>
    public class ContactMatchLists
    {
        #region Private member variables

        private readonly RecipientInfoList _recipients;
        private readonly bool _createMissing;

        #endregion

        #region Public properties

        /// <summary>
        /// Matched contacts
        /// </summary>
        public List<Contact> Matched { get; }

        /// <summary>
        /// Unmatched contacts
        /// </summary>
        public List<Contact> UnMatched { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ContactMatchLists()
        {
            // Both lists are created here and never replaced, so callers may keep references to
            // them.
            this.Matched = new List<Contact>();
            this.UnMatched = new List<Contact>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="recipients"></param>
        /// <param name="createMissing"></param>
        public ContactMatchLists(RecipientInfoList recipients, bool createMissing) : this()
        {
            this._recipients = recipients;
            this._createMissing = createMissing;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Do the database search now that this class has been initialized
        /// </summary>
        /// <returns></returns>
        public async Task DoSearch()
        {
            var fields = await ServiceContainer.Current.Get<IActDatabaseService>()
                .ActiveDatabase.Contacts.EmailFields();

            // Recipients are searched one at a time, each awaited, so Matched follows recipient
            // order. Requires the two-argument constructor, because the parameterless one leaves
            // the recipient list unset.
            foreach (var mailContact in _recipients)
            {
                await SearchForMatches(mailContact, fields, _createMissing);
            }
        }

        /// <summary>
        /// Search for matches based on the email fields passed in
        /// </summary>
        /// <param name="mailContact"></param>
        /// <param name="fields"></param>
        /// <param name="createMissing"></param>
        /// <returns></returns>
        public async Task SearchForMatches(RecipientInfo mailContact,
            List<string> fields, bool createMissing = false)
        {
            var logger = ServiceContainer.Logger;
            var database = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            var contactService = database.Contacts;

            logger.LogDebug("QuickAttachToContacts_Click * Search for Existing Contacts");

            // Get the list of contacts available based on email address
            var contacts = await contactService.GetContactFromEmail(mailContact.EmailAddress, fields);

            // no matches - create a new contact!
            if (contacts == null || contacts.Count == 0)
            {
                // The new contact carries only the recipient's address and display name. Its Id is
                // set only if it is created in the database.
                var unmatchedContact = new Contact { EmailAddress = mailContact.EmailAddress, FullName = mailContact.DisplayName };
                // if create missing is true create the contact in the database
                // and add it to the matched contact list for sync.
                if (createMissing)
                {
                    // Replacing the empty result lets the created contact fall through to the
                    // Matched block below rather than UnMatched.
                    contacts = new List<Contact>();

                    // add the contact to the database and set the Id.
                    unmatchedContact.Id = contactService.AddContact(unmatchedContact).Result;
                    contacts.Add(unmatchedContact);
                }
                else
                {
                    // add the new contact that wasn't matched.
                    UnMatched.Add(unmatchedContact);
                }
            }

            // add the contacts found to the matched contact list to add the history attachments too
            // note:  one email may have multiple matches to a database contact based on the different email
            // fields (email, email2, email3) for example
            if (contacts != null && contacts.Count > 0)
            {
                // One recipient can add several contacts, so Matched may hold more entries than
                // there were recipients. The same contact reached through two recipients is added
                // twice.
                Matched.AddRange(contacts);
            }
        }

        /// <summary>
        /// Boolean if any matches
        /// </summary>
        public bool HasMatches => this.Matched != null && this.Matched.Count > 0;

        /// <summary>
        /// Boolean if any unmatches
        /// </summary>
        public bool HasUnmatched => this.UnMatched != null && this.UnMatched.Count > 0;

        #endregion
    }
}
