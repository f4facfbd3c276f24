// Stand-in for an Outlook attachment: the name and bytes of a file (or an attached item's text), kept in memory.
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class AttachmentObject : Attachment
    {
        private readonly AttachmentsObject owner;
        private readonly byte[] data;

        internal AttachmentObject(AttachmentsObject owner, string fileName, string pathName, byte[] data)
        {
            this.owner = owner;
            this.data = data;
            FileName = fileName;
            DisplayName = fileName;
            PathName = pathName;
        }

        public int Index => owner.List.IndexOf(this) + 1;

        public string FileName { get; }

        public string DisplayName { get; set; }

        public string PathName { get; }

        public int Size => data.Length;

        public void SaveAsFile(string Path) => File.WriteAllBytes(Path, data);
    }
}
