// Stand-in for the CRM SDK's attachment: a file kept in the workgroup's attachment folder (or, as a shortcut, where it is).
using System;

namespace Act.Framework.SupplementalFiles
{
    public class Attachment : IDisposable
    {
        internal Attachment(AttachmentMate mate, string fileName, string displayName, bool isShortcut)
        {
            Mate = mate;
            FileName = fileName;
            DisplayName = displayName;
            IsShortcut = isShortcut;
        }

        public AttachmentMate Mate { get; }
        /// <summary>The full path of the attached file.</summary>
        public string FileName { get; }
        public string DisplayName { get; }
        public bool IsShortcut { get; }
        public string FileExtension => System.IO.Path.GetExtension(FileName);
        public string FileType => FileExtension.TrimStart('.').ToUpperInvariant() + " File";
        public long FileSize => System.IO.File.Exists(FileName) ? new System.IO.FileInfo(FileName).Length : 0;
        public string FileSizeDisplay => (FileSize + 1023) / 1024 + " KB";
        public DateTime LastModified => System.IO.File.GetLastWriteTime(FileName);
        /// <summary>Whether only its owner sees the attachment; the stand-in's are shared.</summary>
        public bool Personal => false;

        public void Dispose() { }
    }
}
