namespace Act.Outlook.UI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Act.Outlook.API;
    using Act.Outlook.API.Services;
    using Act.Outlook.API.Services.Activities;
    using Act.Outlook.API.Services.Database;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// The attach results: the contacts the e-mails will be recorded for, and the addresses without a contact, which the
    /// user turns into new contacts, attaches to another contact, or ignores from now on.
    /// </summary>
    public class AttachResultsDialogViewModel
    {
        private readonly ActDatabase _database;

        public AttachResultsDialogViewModel(ActDatabase database)
        {
            _database = database;
        }

        /// <summary>
        /// Raised when the user is done; the dialog closes with OK
        /// </summary>
        public event EventHandler CloseRequested;

        public ObservableCollection<Contact> ExistingContacts { get; } = new ObservableCollection<Contact>();

        public ObservableCollection<Contact> UnmatchedContacts { get; } = new ObservableCollection<Contact>();

        /// <summary>
        /// One section per e-mail when several are attached at once
        /// </summary>
        public ObservableCollection<AttachResultsEmailSection> EmailSections { get; } = new ObservableCollection<AttachResultsEmailSection>();

        public HistoryEmailRecordingOption HistoryRecordingOption { get; set; }

        public bool IsPrivate { get; set; }

        public string Subject { get; set; }

        public List<CreateAction> Actions { get; set; }

        /// <summary>
        /// Whether an address may be attached to a contact with another address
        /// </summary>
        public bool AllowAttachToDiff { get; set; } = true;

        public bool IsMultiEmail { get; set; }

        public bool ShowAdvancedView { get; set; }

        /// <summary>
        /// Creates a contact for an address without one; it then counts as found, in every e-mail with that address.
        /// </summary>
        /// <returns>False when the database created no contact</returns>
        public async Task<bool> CreateContact(Contact unmatched)
        {
            var id = await _database.Contacts.AddContact(unmatched);
            if (string.IsNullOrEmpty(id))
                return false;

            unmatched.Id = id;
            Resolve(unmatched.EmailAddress, unmatched);
            return true;
        }

        /// <summary>
        /// The contacts of the database with this e-mail address, to attach an address to instead
        /// </summary>
        public async Task<List<Contact>> FindContacts(string emailAddress)
        {
            return await _database.Contacts.GetContactFromEmail(emailAddress, await _database.Contacts.EmailFields()) ?? new List<Contact>();
        }

        /// <summary>
        /// Records the e-mails of an address without a contact for an existing contact instead
        /// </summary>
        public void AttachToExisting(Contact unmatched, Contact existing)
        {
            if (!AllowAttachToDiff)
                throw new InvalidOperationException("Attaching to another contact is not allowed here.");

            Resolve(unmatched.EmailAddress, existing);
        }

        /// <summary>
        /// Leaves an address out from now on: it is added to the ignored e-mails and dropped from the results.
        /// </summary>
        public void Ignore(Contact unmatched)
        {
            ServiceContainer.Current.Get<IIgnoredEmailService>().Ignore(unmatched.EmailAddress);
            Resolve(unmatched.EmailAddress, null);
        }

        public void Done()
        {
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        // The address leaves the unmatched lists; the contact (if any) joins the found lists it is not in yet.
        private void Resolve(string emailAddress, Contact contact)
        {
            Move(UnmatchedContacts, ExistingContacts, emailAddress, contact);
            foreach (var section in EmailSections.Where(s => s.UnmatchedContacts.Any(c => Same(c.EmailAddress, emailAddress))))
                Move(section.UnmatchedContacts, section.ExistingContacts, emailAddress, contact);
        }

        private static void Move(ICollection<Contact> unmatched, ICollection<Contact> existing, string emailAddress, Contact contact)
        {
            foreach (var c in unmatched.Where(c => Same(c.EmailAddress, emailAddress)).ToList())
                unmatched.Remove(c);
            if (contact != null && !existing.Any(c => c.Id == contact.Id))
                existing.Add(contact);
        }

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
