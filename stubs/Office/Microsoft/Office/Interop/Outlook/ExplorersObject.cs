// Stand-in for Outlook's open main windows: an in-memory list that raises NewExplorer.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class ExplorersObject : ComList<Explorer>, Explorers
    {
        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

        internal void Add(Explorer explorer, bool raise)
        {
            List.Add(explorer);
            if (raise) NewExplorer?.Invoke(explorer);
        }
    }
}
