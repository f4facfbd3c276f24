// Stand-in for an Outlook contact: in-memory fields; FullName falls back to first and last name.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class ContactItemObject : OutlookItem, ContactItem
    {
        private string fullName;

        internal ContactItemObject(ApplicationClass app)
            : base(app, OlItemType.olContactItem)
        {
        }

        public string FullName
        {
            get => fullName ?? ((FirstName ?? "") + " " + (LastName ?? "")).Trim();
            set => fullName = value;
        }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CompanyName { get; set; }

        public string JobTitle { get; set; }

        public string BusinessTelephoneNumber { get; set; }

        public string Email1Address { get; set; }

        public string Email1DisplayName { get; set; }
    }
}
