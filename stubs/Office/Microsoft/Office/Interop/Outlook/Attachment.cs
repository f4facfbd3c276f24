// Stand-in for an Outlook attachment (Microsoft.Office.Interop.Outlook.Attachment): a file's name and bytes, kept in memory.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachment
    {
        int Index { get; }

        string FileName { get; }

        string DisplayName { get; set; }

        string PathName { get; }

        int Size { get; }

        void SaveAsFile(string Path);
    }
}
