using System.Collections.Generic;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Shared
{
    /// <summary>A drop-down of the databases set up for Outlook; SelectedItem is the one picked.</summary>
    public class SelectActDatabaseControl : UserControl
    {
        private readonly ComboBox databases = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };

        public SelectActDatabaseControl()
        {
            Height = databases.Height;
            Controls.Add(databases);
        }

        public IDatabaseInfo SelectedItem
        {
            get { return databases.SelectedItem as IDatabaseInfo; }
            set
            {
                int index = value == null ? -1 : databases.Items.IndexOf(value);
                if (index < 0 && value != null) index = databases.Items.Add(value);
                databases.SelectedIndex = index;
            }
        }

        /// <summary>Lists the databases and selects the default one (else the first).</summary>
        public void SetDatabases(IEnumerable<IDatabaseInfo> list)
        {
            databases.Items.Clear();
            foreach (IDatabaseInfo database in list)
            {
                int index = databases.Items.Add(database);
                if (database.DefaultDatabase || databases.SelectedIndex < 0) databases.SelectedIndex = index;
            }
        }
    }
}
