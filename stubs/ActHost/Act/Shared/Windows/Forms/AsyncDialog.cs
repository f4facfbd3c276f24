// Stand-in for the CRM program's wait dialog: a small window with a moving bar, shown while the caller works, until it is closed.
using System.Windows.Forms;

namespace Act.Shared.Windows.Forms
{
    public class AsyncDialog
    {
        private readonly Form form = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, Width = 240, Height = 70, ShowInTaskbar = false, ControlBox = false };

        public AsyncDialog(AsyncDialogType type)
        {
            form.Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee });
        }

        /// <summary>Shows the dialog without waiting (the number the caller gives is not used here).</summary>
        public void ShowFormWait(int wait)
        {
            form.Show();
            form.Refresh();
        }

        public void CloseFormWait()
        {
            form.Close();
        }
    }
}
