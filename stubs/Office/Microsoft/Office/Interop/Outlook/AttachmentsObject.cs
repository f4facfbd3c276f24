// Stand-in for the attachments of an Outlook item: adds a file by path, or another mail item as its message text.
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class AttachmentsObject : ComList<Attachment>, Attachments
    {
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            AttachmentObject a;
            if (Source is MailItemObject mail)
                a = new AttachmentObject(this, (mail.Subject ?? "") + ".msg", null, Encoding.UTF8.GetBytes(mail.MessageText()));
            else
            {
                string path = (string)Source;
                a = new AttachmentObject(this, Path.GetFileName(path), path, File.ReadAllBytes(path));
            }
            if (DisplayName is string name) a.DisplayName = name;
            List.Add(a);
            return a;
        }

        public void Remove(int Index) => List.RemoveAt(Index - 1);

        internal int Size
        {
            get
            {
                int size = 0;
                foreach (Attachment a in List) size += a.Size;
                return size;
            }
        }
    }
}
