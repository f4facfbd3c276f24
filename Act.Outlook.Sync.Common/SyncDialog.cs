using System.Collections.Generic;
using System.Windows.Forms;

namespace Act.Outlook.Sync.Common
{
    /// <summary>A dialog of named settings, check boxes and text boxes one under the other, with OK and Cancel.</summary>
    public class SyncDialog : Form
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
        private readonly Dictionary<string, Control> fields = new Dictionary<string, Control>();

        public SyncDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(panel);
        }

        public void AddCheck(string name, string label, bool value) =>
            Add(name, new CheckBox { Text = label, Checked = value, AutoSize = true });

        public void AddText(string name, string label, string value, bool password = false)
        {
            panel.Controls.Add(new Label { Text = label, AutoSize = true });
            Add(name, new TextBox { Text = value ?? "", Width = 240, UseSystemPasswordChar = password });
        }

        /// <summary>Each field's value: "True"/"False" for a check box, the text of a text box.</summary>
        public Dictionary<string, string> Values
        {
            get
            {
                var values = new Dictionary<string, string>();
                foreach (KeyValuePair<string, Control> entry in fields)
                    values[entry.Key] = entry.Value is CheckBox check ? check.Checked.ToString() : entry.Value.Text;
                return values;
            }
        }

        public Control Field(string name) => fields[name];

        protected override void OnLoad(System.EventArgs e)
        {
            var ok = new Button { Text = SyncResources.Get("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = SyncResources.Get("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            panel.Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            base.OnLoad(e);
        }

        private void Add(string name, Control control)
        {
            fields[name] = control;
            panel.Controls.Add(control);
        }
    }
}
