// Stand-in for a VSTO task pane (Microsoft.Office.Tools.CustomTaskPane): a user control with a title, kept in memory beside the window.
using System;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public sealed class CustomTaskPane
    {
        private bool visible;

        internal CustomTaskPane(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            Window = window;
        }

        public UserControl Control { get; }

        public string Title { get; }

        public object Window { get; }

        public int Width { get; set; } = 300;

        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler VisibleChanged;
    }
}
