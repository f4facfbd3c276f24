namespace Act.Outlook.UI.ViewModels
{
    using System.Collections.ObjectModel;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// One e-mail's part of the attach results: its contacts found and its addresses without a contact
    /// </summary>
    public class AttachResultsEmailSection
    {
        public string Id { get; set; }

        public string Subject { get; set; }

        public CreateActionList Actions { get; set; }

        public ObservableCollection<Contact> ExistingContacts { get; } = new ObservableCollection<Contact>();

        public ObservableCollection<Contact> UnmatchedContacts { get; } = new ObservableCollection<Contact>();
    }
}
