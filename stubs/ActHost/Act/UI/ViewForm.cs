// Stand-in for a view of the CRM desktop program: a window (shown inside the main window) with its own command bar and a grid of the records it lists.
using System.Windows.Forms;
using Act.UI.Core;

namespace Act.UI
{
    public class ViewForm : Form, IView
    {
        private readonly CommandBar commandBar;
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        /// <param name="name">The view's name, e.g. Act.UI.IContactDetailView; it is also the view's Tag.</param>
        internal ViewForm(string name)
        {
            Name = name;
            Tag = name;
            Text = name;
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            commandBar = new CommandBar(name + " Toolbar");
            Controls.Add(grid);
            Controls.Add(new Label { Text = name, Dock = DockStyle.Top, Height = 24 });
        }

        internal CommandBar CommandBar => commandBar;
        internal DataGridView Grid => grid;

        public object GetCommandBarCollection() => new[] { commandBar };

        public void RefreshView()
        {
            grid.Refresh();
        }
    }
}
