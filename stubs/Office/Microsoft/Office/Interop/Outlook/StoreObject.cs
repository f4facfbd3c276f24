// Stand-in for an Outlook message store: one in-memory store whose root holds the default folders.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class StoreObject : Store
    {
        private readonly Dictionary<OlDefaultFolders, FolderObject> defaults = new Dictionary<OlDefaultFolders, FolderObject>();

        internal StoreObject(ApplicationClass app, string displayName)
        {
            StoreID = ApplicationClass.NewId();
            DisplayName = displayName;
            Root = new FolderObject(app, this, displayName, OlItemType.olMailItem);
            Add(app, OlDefaultFolders.olFolderInbox, "Inbox", OlItemType.olMailItem);
            Add(app, OlDefaultFolders.olFolderOutbox, "Outbox", OlItemType.olMailItem);
            Add(app, OlDefaultFolders.olFolderSentMail, "Sent Items", OlItemType.olMailItem);
            Add(app, OlDefaultFolders.olFolderDrafts, "Drafts", OlItemType.olMailItem);
            Add(app, OlDefaultFolders.olFolderDeletedItems, "Deleted Items", OlItemType.olMailItem);
            Add(app, OlDefaultFolders.olFolderCalendar, "Calendar", OlItemType.olAppointmentItem);
            Add(app, OlDefaultFolders.olFolderContacts, "Contacts", OlItemType.olContactItem);
        }

        internal FolderObject Root { get; }

        public string StoreID { get; }

        public string DisplayName { get; }

        public MAPIFolder GetRootFolder() => Root;

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => Folder(FolderType);

        internal FolderObject Folder(OlDefaultFolders folderType) => defaults[folderType];

        private void Add(ApplicationClass app, OlDefaultFolders kind, string name, OlItemType type)
        {
            defaults[kind] = ((FoldersObject)Root.Folders).Add(new FolderObject(app, Root, name, type));
        }
    }
}
