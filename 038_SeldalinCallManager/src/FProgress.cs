// The progress window of a long run: its title, a bar over the number of items and "n of total <items>".
using System.Drawing;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public class FProgress : Form
    {
        private readonly ProgressBar bar = new ProgressBar { Location = new Point(12, 12), Size = new Size(336, 22) };
        private readonly Label countLabel = new Label { Location = new Point(12, 42), Size = new Size(336, 20) };
        private readonly string items;
        private readonly int total;

        public FProgress(string title, string items, int total)
        {
            this.items = items;
            this.total = total;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 72);
            bar.Maximum = total < 1 ? 1 : total;
            Controls.Add(bar);
            Controls.Add(countLabel);
            Progress(0);
        }

        /// <summary>Shows that this many items are done.</summary>
        public void Progress(int done)
        {
            bar.Value = done < 0 ? 0 : done > bar.Maximum ? bar.Maximum : done;
            countLabel.Text = done + " of " + total + " " + items;
            countLabel.Refresh();
            bar.Refresh();
        }
    }
}
