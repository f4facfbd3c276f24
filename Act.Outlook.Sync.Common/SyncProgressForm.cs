using System.Windows.Forms;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The small window shown while a synchronization runs: a moving bar.</summary>
    public class SyncProgressForm : Form
    {
        public SyncProgressForm()
        {
            Text = SyncResources.Get("Synchronizing");
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(260, 30);
            Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee });
        }
    }
}
