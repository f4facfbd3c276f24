// Stand-in for what every Outlook item shares: its folder, EntryID, saving, moving, deleting and opening in an inspector.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    internal abstract class OutlookItem
    {
        internal readonly ApplicationClass App;
        internal readonly OlItemType ItemType;
        internal FolderObject Folder;
        internal FolderObject SaveTo;

        protected OutlookItem(ApplicationClass app, OlItemType itemType)
        {
            App = app;
            ItemType = itemType;
            CreationTime = DateTime.Now;
        }

        public Application Application => App;

        public object Parent => Folder ?? SaveTo;

        // Empty until the item is first stored in a folder, as in Outlook.
        public string EntryID { get; internal set; } = "";

        public DateTime CreationTime { get; }

        public void Save()
        {
            if (Folder != null) Folder.Changed(this);
            else (SaveTo ?? App.DefaultFolderFor(ItemType)).Put(this);
        }

        public object Move(MAPIFolder DestFldr)
        {
            Folder?.Take(this);
            ((FolderObject)DestFldr).Put(this);
            return this;
        }

        public void Delete()
        {
            FolderObject deleted = App.DefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (Folder == deleted) Folder.Take(this);
            else Move(deleted);
        }

        public void Display(object Modal = null) => App.OpenInspector(this);
    }
}
