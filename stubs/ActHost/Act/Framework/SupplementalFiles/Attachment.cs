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

        public void Dispose() { }
    }
}
