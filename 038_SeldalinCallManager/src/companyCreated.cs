// The note that pops up under the toolbar when Create Company has made (or linked) the contact's company; it closes
// itself after a few seconds or on a click.
using System.Drawing;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public class companyCreated : Form
    {
        private readonly Timer closeTimer = new Timer { Interval = 4000 };

        public companyCreated(Point location, string companyName)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Location = location;
            BackColor = Color.White;
            var label = new Label
            {
                Text = "Company created: " + companyName,
                AutoSize = true,
                Padding = new Padding(10),
                ForeColor = CardPalette.TextColor,
                Font = new Font("Segoe UI", 9f)
            };
            Controls.Add(label);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            label.Click += (s, e) => Close();
            closeTimer.Tick += (s, e) => Close();
            closeTimer.Start();
            FormClosed += (s, e) => closeTimer.Dispose();
        }
    }
}
