// Stand-in for the recipients of an Outlook item (Microsoft.Office.Interop.Outlook.Recipients), 1-based.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipients : IEnumerable
    {
        int Count { get; }

        Recipient this[object Index] { get; }

        Recipient Add(string Name);

        void Remove(int Index);

        bool ResolveAll();
    }
}
