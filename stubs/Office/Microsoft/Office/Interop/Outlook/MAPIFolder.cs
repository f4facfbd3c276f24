// Stand-in for an Outlook folder (Microsoft.Office.Interop.Outlook.MAPIFolder): its items and subfolders.
namespace Microsoft.Office.Interop.Outlook
{
    public interface MAPIFolder
    {
        string Name { get; set; }

        string EntryID { get; }

        string StoreID { get; }

        string FolderPath { get; }

        OlItemType DefaultItemType { get; }

        Items Items { get; }

        Folders Folders { get; }

        object Parent { get; }
    }
}
