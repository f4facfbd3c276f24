// Stand-in for the attachments of an Outlook item (Microsoft.Office.Interop.Outlook.Attachments), 1-based.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachments : IEnumerable
    {
        int Count { get; }

        Attachment this[object Index] { get; }

        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);

        void Remove(int Index);
    }
}
