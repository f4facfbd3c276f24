// Stand-in for an Outlook folder: an in-memory folder holding items and subfolders; storing or taking an item raises the Items events.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class FolderObject : Folder
    {
        private readonly ApplicationClass app;
        private readonly ItemsObject items;
        private readonly FoldersObject folders;

        internal FolderObject(ApplicationClass app, object parent, string name, OlItemType defaultItemType)
        {
            this.app = app;
            Parent = parent;
            Name = name;
            DefaultItemType = defaultItemType;
            EntryID = ApplicationClass.NewId();
            items = new ItemsObject(app, this);
            folders = new FoldersObject();
        }

        public string Name { get; set; }

        public string EntryID { get; }

        public string StoreID => app.StoreObject.StoreID;

        public string FolderPath => Parent is FolderObject p ? p.FolderPath + "\\" + Name : "\\\\" + Name;

        public OlItemType DefaultItemType { get; }

        public Items Items => items;

        public Folders Folders => folders;

        public object Parent { get; }

        public Store Store => app.StoreObject;

        internal void Put(OutlookItem item)
        {
            if (item.EntryID.Length == 0) item.EntryID = ApplicationClass.NewId();
            item.Folder = this;
            item.SaveTo = null;
            items.Store(item);
        }

        internal void Take(OutlookItem item)
        {
            item.Folder = null;
            items.Take(item);
        }

        internal void Changed(OutlookItem item) => items.Changed(item);

        internal OutlookItem Find(string entryId)
        {
            foreach (OutlookItem item in items.List)
                if (item.EntryID == entryId) return item;
            foreach (FolderObject sub in folders.List)
            {
                OutlookItem found = sub.Find(entryId);
                if (found != null) return found;
            }
            return null;
        }
    }
}
