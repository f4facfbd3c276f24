using System.Linq;
using System.Windows.Forms;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The sync history window: the session's synchronizations, newest first.</summary>
    public class SyncHistoryForm : Form
    {
        public SyncHistoryForm(ISyncHistorySession session)
        {
            Text = SyncResources.Get("SyncHistory");
            StartPosition = FormStartPosition.CenterScreen;
            var list = new ListBox { Dock = DockStyle.Fill, Name = "entries" };
            list.Items.AddRange(session.Entries.Reverse().Cast<object>().ToArray());
            Controls.Add(list);
        }
    }
}
