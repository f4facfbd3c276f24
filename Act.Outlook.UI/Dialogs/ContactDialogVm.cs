namespace Act.Outlook.UI.Dialogs
{
    using System.Text.RegularExpressions;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// The new contact being edited before it is saved; the full name follows first and last name as they are typed.
    /// </summary>
    public class ContactDialogVm
    {
        private static readonly Regex Address = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public ContactDialogVm(Contact contact)
        {
            CurrentContact = contact ?? new Contact();
        }

        public Contact CurrentContact { get; }

        public string FirstName
        {
            get => CurrentContact.FirstName;
            set { CurrentContact.FirstName = value; CurrentContact.FullName = $"{value} {CurrentContact.LastName}".Trim(); }
        }

        public string LastName
        {
            get => CurrentContact.LastName;
            set { CurrentContact.LastName = value; CurrentContact.FullName = $"{CurrentContact.FirstName} {value}".Trim(); }
        }

        public string FullName { get => CurrentContact.FullName; set => CurrentContact.FullName = value; }

        public string EmailAddress { get => CurrentContact.EmailAddress; set => CurrentContact.EmailAddress = value; }

        public string Company { get => CurrentContact.Company; set => CurrentContact.Company = value; }

        public string BusinessPhone { get => CurrentContact.BusinessPhone; set => CurrentContact.BusinessPhone = value; }

        /// <summary>
        /// A contact is saved with a name and, if it has one, a well-formed e-mail address
        /// </summary>
        public bool CanSave => !string.IsNullOrWhiteSpace(FullName) && (string.IsNullOrEmpty(EmailAddress) || Address.IsMatch(EmailAddress));
    }
}
