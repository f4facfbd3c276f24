// Stand-in for Outlook's MAPI session: one store, one account, the current user; finds items by EntryID.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class NameSpaceObject : NameSpace
    {
        private readonly ApplicationClass app;
        private readonly StoreObject store;
        private readonly FoldersObject folders;

        internal NameSpaceObject(ApplicationClass app, StoreObject store, string userAddress)
        {
            this.app = app;
            this.store = store;
            folders = new FoldersObject();
            folders.Add(store.Root);
            CurrentUser = new RecipientObject(userAddress, 0);
            Accounts = new AccountsObject(new AccountObject(userAddress, store));
        }

        public Application Application => app;

        public string Type => "MAPI";

        public Recipient CurrentUser { get; }

        public Folders Folders => folders;

        public Accounts Accounts { get; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => store.Folder(FolderType);

        // Throws as Outlook does when no stored item has the id.
        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            return store.Root.Find(EntryIDItem) ?? throw new COMException("The operation failed. An object could not be found.");
        }

        public Recipient CreateRecipient(string RecipientName) => new RecipientObject(RecipientName, (int)OlMailRecipientType.olTo);
    }
}
