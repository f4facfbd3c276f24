// Stand-in for an Outlook main window: shows one folder, keeps a selection, raises FolderSwitch, SelectionChange and Close.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class ExplorerObject : Explorer
    {
        private readonly ApplicationClass app;
        private MAPIFolder currentFolder;
        private SelectionObject selection = new SelectionObject(new object[0]);

        internal ExplorerObject(ApplicationClass app, MAPIFolder folder)
        {
            this.app = app;
            currentFolder = folder;
        }

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;

        public event ExplorerEvents_10_CloseEventHandler Close;

        public Application Application => app;

        public string Caption => currentFolder.Name + " - Outlook";

        public MAPIFolder CurrentFolder
        {
            get => currentFolder;
            set
            {
                if (value == currentFolder) return;
                currentFolder = value;
                selection = new SelectionObject(new object[0]);
                FolderSwitch?.Invoke();
            }
        }

        public Selection Selection => selection;

        public object ActiveInlineResponse => null;

        internal void Select(IEnumerable<object> items)
        {
            selection = new SelectionObject(items);
            SelectionChange?.Invoke();
        }

        internal void Closed() => Close?.Invoke();
    }
}
