// Stand-in for Outlook's MAPI session (Microsoft.Office.Interop.Outlook.NameSpace): the store's folders, items by EntryID, the current user.
namespace Microsoft.Office.Interop.Outlook
{
    public interface NameSpace
    {
        Application Application { get; }

        string Type { get; }

        Recipient CurrentUser { get; }

        Folders Folders { get; }

        Accounts Accounts { get; }

        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);

        object GetItemFromID(string EntryIDItem, object EntryIDStore = null);

        Recipient CreateRecipient(string RecipientName);
    }
}
