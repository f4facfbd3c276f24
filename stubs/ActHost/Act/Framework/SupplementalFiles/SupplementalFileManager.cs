// Stand-in for the CRM SDK's supplemental file manager: the workgroup folder and the attachments kept in it.
using System;
using System.IO;

namespace Act.Framework.SupplementalFiles
{
    public class SupplementalFileManager
    {
        private readonly ActFramework framework;

        internal SupplementalFileManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public Workgroup Workgroup => new Workgroup(framework.Store.WorkgroupFolder);

        /// <summary>Whether the database allows e-mail kept as attachments (its preference, true unless the data file says false).</summary>
        public bool AllowEmailAttachments => Allowed("AllowEmailAttachments");
        /// <summary>Whether e-mail may be attached to users' own records too.</summary>
        public bool AllowUserEmailAttachments => Allowed("AllowUserEmailAttachments");
        public bool AllowFileAttachments => Allowed("AllowFileAttachments");

        private bool Allowed(string preference)
        {
            bool allowed;
            return !bool.TryParse(framework.Store.GetPreference(null, preference), out allowed) || allowed;
        }

        /// <summary>Copies the file into the workgroup's attachment folder (a shortcut leaves it where it is).</summary>
        public Attachment CreateAttachment(AttachmentMate mate, string fileName, string displayName, bool isShortcut)
        {
            string path = fileName;
            if (!isShortcut)
            {
                path = Path.Combine(Workgroup.GetTypePath(SupplementalType.Attachment, true), Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(fileName));
                File.Copy(fileName, path);
            }
            return new Attachment(mate, path, displayName, isShortcut);
        }

        public Attachment CreateFileAttachment(AttachmentMate mate, string fileName, string displayName, bool isShortcut) => CreateAttachment(mate, fileName, displayName, isShortcut);

        /// <summary>An attachment that points at the file where it is (no copy is made).</summary>
        public Attachment CreateShortcutAttachment(AttachmentMate mate, string fileName, string displayName, bool option) => CreateAttachment(mate, fileName, displayName, true);

        /// <summary>Deletes the attachment's copy in the workgroup folder; a shortcut's file is left alone.</summary>
        public void DeleteAttachment(Attachment attachment, object record)
        {
            if (attachment != null && !attachment.IsShortcut && File.Exists(attachment.FileName))
                File.Delete(attachment.FileName);
        }
    }
}
