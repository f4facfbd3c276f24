// Stand-in for the Infragistics.Win interface for a provider of a most-recently-used list.
using System.Collections;

namespace Infragistics.Win
{
    public interface IMRUListProvider
    {
        bool SupportsMRUList { get; }
        ArrayList MRUList { get; }
        int MaxItems { get; }
        void OnSelectionChangeCommitted(ValueListItem item);
    }
}
