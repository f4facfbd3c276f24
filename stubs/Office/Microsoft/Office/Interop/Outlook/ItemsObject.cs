// Stand-in for the items of an Outlook folder: an in-memory list that raises ItemAdd, ItemChange and ItemRemove.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class ItemsObject : ComList<object>, Items
    {
        private readonly ApplicationClass app;
        private readonly FolderObject folder;

        internal ItemsObject(ApplicationClass app, FolderObject folder)
        {
            this.app = app;
            this.folder = folder;
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public event ItemsEvents_ItemChangeEventHandler ItemChange;

        public event ItemsEvents_ItemRemoveEventHandler ItemRemove;

        // A new item that is stored in this folder when it is saved.
        public object Add(object Type = null)
        {
            OlItemType type = Type == null ? folder.DefaultItemType : (OlItemType)Convert.ToInt32(Type);
            OutlookItem item = (OutlookItem)app.CreateItem(type);
            item.SaveTo = folder;
            return item;
        }

        internal void Store(OutlookItem item)
        {
            List.Add(item);
            ItemAdd?.Invoke(item);
        }

        internal void Take(OutlookItem item)
        {
            if (List.Remove(item)) ItemRemove?.Invoke();
        }

        internal void Changed(OutlookItem item) => ItemChange?.Invoke(item);
    }
}
