// Stand-in for the e-mail accounts of an Outlook profile (Microsoft.Office.Interop.Outlook.Accounts), 1-based.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Accounts : IEnumerable
    {
        int Count { get; }

        Account this[object Index] { get; }
    }
}
