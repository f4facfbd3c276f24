// Stand-in for VSTO's task panes of an add-in (Microsoft.Office.Tools.CustomTaskPaneCollection).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public interface CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
    {
        int Count { get; }

        CustomTaskPane this[int index] { get; }

        CustomTaskPane Add(UserControl control, string title);

        CustomTaskPane Add(UserControl control, string title, object window);

        bool Remove(CustomTaskPane customTaskPane);

        void BeginInit();

        void EndInit();
    }
}
