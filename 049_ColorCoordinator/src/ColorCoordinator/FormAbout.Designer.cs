using System.Drawing;
using System.Windows.Forms;

namespace ColorCoordinator
{
	partial class FormAbout
	{
		private PictureBox logoBox;
		private Label productLabel;
		private Button okButton;

		private void InitializeComponent()
		{
			this.logoBox = new PictureBox();
			this.productLabel = new Label();
			this.okButton = new Button();
			this.SuspendLayout();
			this.logoBox.Image = Properties.Resources.kgilogo;
			this.logoBox.Location = new Point(12, 12);
			this.logoBox.Name = "logoBox";
			this.logoBox.Size = new Size(64, 64);
			this.productLabel.AutoSize = true;
			this.productLabel.Location = new Point(90, 30);
			this.productLabel.Name = "productLabel";
			this.productLabel.Text = ProductInfo.StringResolver.ResolveText();
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(217, 90);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "OK";
			this.AcceptButton = this.okButton;
			this.ClientSize = new Size(304, 125);
			this.Controls.Add(this.logoBox);
			this.Controls.Add(this.productLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
