using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Web
{
    /// <summary>The web address book, which can also store an entry at its position.</summary>
    public interface IWebOutlookAddressBookService : IOutlookAddressBookService
    {
        void SaveAddressBook(int abPosition, WebDatabaseInfo addressBookEntry);
    }
}
