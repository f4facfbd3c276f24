// Stand-in for Outlook's open main windows (Microsoft.Office.Interop.Outlook.Explorers), 1-based, with the NewExplorer event.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

    public interface Explorers : IEnumerable
    {
        int Count { get; }

        Explorer this[object Index] { get; }

        event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }
}
