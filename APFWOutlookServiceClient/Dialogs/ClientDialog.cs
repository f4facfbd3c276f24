using System;
using System.Drawing;
using System.Windows.Forms;

namespace APFWOutlookServiceClient.Dialogs
{
    /// <summary>
    /// The client's dialog layout: labelled rows, a status line for the service's errors, and OK and Cancel. OK closes
    /// the dialog only when Accept does its work.
    /// </summary>
    public class ClientDialog : Form
    {
        private readonly TableLayoutPanel rows = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
        protected readonly Label Status = new Label { AutoSize = true, ForeColor = Color.DarkRed };
        protected readonly Button OkButton = new Button { Text = "OK" };
        protected readonly Button CancelDialogButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        protected ClientDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320));
            Controls.Add(rows);
            AcceptButton = OkButton;
            CancelButton = CancelDialogButton;
            OkButton.Click += (sender, e) =>
            {
                Status.Text = string.Empty;
                try
                {
                    if (!Accept())
                    {
                        return;
                    }
                }
                catch (Exception exception)
                {
                    Status.Text = exception.Message;
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            };
        }

        /// <summary>Adds a row: a label (none when null) and its control.</summary>
        protected T Row<T>(string label, T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            if (label == null)
            {
                rows.Controls.Add(control);
                rows.SetColumnSpan(control, 2);
            }
            else
            {
                rows.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
                rows.Controls.Add(control);
            }
            return control;
        }

        /// <summary>Ends the rows with the status line and the buttons.</summary>
        protected void EndRows()
        {
            Row(null, Status);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(CancelDialogButton);
            buttons.Controls.Add(OkButton);
            Row(null, buttons);
        }

        /// <summary>Does the dialog's work when OK is pressed; false (or an exception, shown in the status line) keeps it open.</summary>
        protected virtual bool Accept() => true;
    }
}
