namespace Act.Outlook.UI.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Act.Outlook.API;
    using Act.Outlook.API.Services;
    using Act.WebAPI.Contracts;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The address book: contacts of the active database found by e-mail address, the ones picked, and (for a mail
    /// being written) adding a contact to its To, CC or BCC.
    /// </summary>
    public class AddressbookVm
    {
        private readonly MailItem _mailItem;

        /// <summary>
        /// A picker over the contacts an e-mail's addresses matched, all picked at first
        /// </summary>
        public AddressbookVm(ContactMatchLists matches)
        {
            IsContactPicker = true;
            foreach (var contact in matches.Matched)
            {
                Contacts.Add(contact);
                Selected.Add(contact);
            }
        }

        /// <summary>
        /// The address book for a mail being written (or none)
        /// </summary>
        public AddressbookVm(MailItem mailItem)
        {
            _mailItem = mailItem;
        }

        public bool IsContactPicker { get; set; }

        public bool IsSearchView { get; set; }

        public bool RequireCancelButton { get; set; } = true;

        /// <summary>
        /// Whether the To, CC and BCC buttons are shown
        /// </summary>
        public bool ShowSelectors { get; private set; } = true;

        public ObservableCollection<Contact> Contacts { get; } = new ObservableCollection<Contact>();

        public List<Contact> Selected { get; } = new List<Contact>();

        public void HideSelectors()
        {
            ShowSelectors = false;
        }

        /// <summary>
        /// Adds the active database's contacts with this address (in any of their e-mail fields) to the list
        /// </summary>
        /// <returns>The number of contacts added</returns>
        public async Task<int> Search(string emailAddress)
        {
            var database = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            var found = await database.Contacts.GetContactFromEmail(emailAddress, await database.Contacts.EmailFields()) ?? new List<Contact>();
            var added = found.Where(f => Contacts.All(c => c.Id != f.Id)).ToList();
            added.ForEach(Contacts.Add);
            return added.Count;
        }

        public void Toggle(Contact contact)
        {
            if (!Selected.Remove(contact))
                Selected.Add(contact);
        }

        /// <summary>
        /// Adds the picked contacts' addresses to the mail as recipients of this type (olTo, olCC or olBCC)
        /// </summary>
        public void AddRecipients(OlMailRecipientType type)
        {
            if (_mailItem == null || !ShowSelectors)
                return;

            foreach (var contact in Selected.Where(c => !string.IsNullOrEmpty(c.EmailAddress)))
                _mailItem.Recipients.Add(contact.EmailAddress).Type = (int)type;
        }
    }
}
