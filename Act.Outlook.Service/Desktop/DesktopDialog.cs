using System;
using System.Drawing;
using System.Windows.Forms;

namespace Act.Outlook.Service.Desktop
{
    /// <summary>The desktop dialogs' layout: labelled rows, a status line, OK and Cancel; OK closes when Accept does its work.</summary>
    public class DesktopDialog : Form
    {
        private readonly TableLayoutPanel rows = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
        private readonly Label status = new Label { AutoSize = true, ForeColor = Color.DarkRed };

        protected DesktopDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(rows);
            var ok = new Button { Text = "OK" };
            AcceptButton = ok;
            CancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) =>
            {
                status.Text = string.Empty;
                try
                {
                    if (!Accept()) return;
                }
                catch (Exception exception)
                {
                    status.Text = exception.Message;
                    return;
                }
                DialogResult = DialogResult.OK;
            };
        }

        /// <summary>Adds a row: a label (none when null) and its control.</summary>
        protected T Row<T>(string label, T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            if (label != null) rows.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            rows.Controls.Add(control);
            if (label == null) rows.SetColumnSpan(control, 2);
            return control;
        }

        /// <summary>Ends the rows with the status line and the buttons.</summary>
        protected void EndRows()
        {
            Row(null, status);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add((Button)CancelButton);
            buttons.Controls.Add((Button)AcceptButton);
            Row(null, buttons);
        }

        protected string Status
        {
            set { status.Text = value; }
        }

        /// <summary>Does the dialog's work when OK is pressed; false (or an exception, shown in the status line) keeps it open.</summary>
        protected virtual bool Accept() => true;
    }
}
