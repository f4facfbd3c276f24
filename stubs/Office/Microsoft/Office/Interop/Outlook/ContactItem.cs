// Stand-in for an Outlook contact (Microsoft.Office.Interop.Outlook.ContactItem).
namespace Microsoft.Office.Interop.Outlook
{
    public interface ContactItem
    {
        Application Application { get; }

        object Parent { get; }

        string EntryID { get; }

        string FullName { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        string CompanyName { get; set; }

        string JobTitle { get; set; }

        string BusinessTelephoneNumber { get; set; }

        string Email1Address { get; set; }

        string Email1DisplayName { get; set; }

        void Save();

        void Display(object Modal = null);

        object Move(MAPIFolder DestFldr);

        void Delete();
    }
}
