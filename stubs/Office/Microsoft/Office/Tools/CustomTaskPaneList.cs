// Stand-in for VSTO's task-pane collection: an in-memory list of panes, each shown beside the active window.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    internal sealed class CustomTaskPaneList : CustomTaskPaneCollection
    {
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();
        private readonly object application;

        internal CustomTaskPaneList(object application)
        {
            this.application = application;
        }

        public int Count => panes.Count;

        public CustomTaskPane this[int index] => panes[index];

        public CustomTaskPane Add(UserControl control, string title) => Add(control, title, (application as global::Microsoft.Office.Interop.Outlook.Application)?.ActiveExplorer());

        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var pane = new CustomTaskPane(control, title, window);
            panes.Add(pane);
            return pane;
        }

        public bool Remove(CustomTaskPane customTaskPane) => panes.Remove(customTaskPane);

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose() => panes.Clear();

        public IEnumerator<CustomTaskPane> GetEnumerator() => panes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => panes.GetEnumerator();
    }
}
