// Stand-in for the CRM program's info banner: a panel with an info image and a message, shown or collapsed.
using System.Drawing;
using System.Windows.Forms;

namespace Act.Shared.Windows.Forms
{
    public class HidingInfoArea : UserControl
    {
        public enum DisplayStatus
        {
            Shown,
            Collapsed
        }

        private readonly Label message = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox image = new PictureBox { Dock = DockStyle.Left, Width = 32, Image = SystemIcons.Information.ToBitmap(), SizeMode = PictureBoxSizeMode.CenterImage };
        private DisplayStatus status = DisplayStatus.Shown;

        public HidingInfoArea()
        {
            BackColor = SystemColors.Info;
            Controls.Add(message);
            Controls.Add(image);
        }

        public bool ShowInfoImage { get { return image.Visible; } set { image.Visible = value; } }

        /// <summary>Collapsed once the area has been hidden, Shown again when a message is shown.</summary>
        public DisplayStatus CurrentDisplayStatus => status;

        public void ShowInfoArea(string text)
        {
            message.Text = text;
            Show();
        }

        protected override void SetVisibleCore(bool value)
        {
            status = value ? DisplayStatus.Shown : DisplayStatus.Collapsed;
            base.SetVisibleCore(value);
        }
    }
}
