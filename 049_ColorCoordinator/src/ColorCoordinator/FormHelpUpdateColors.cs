using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorCoordinator
{
	/// <summary>
	/// A help window of the main form: one text and a Close button.
	/// </summary>
	public class FormHelpUpdateColors : Form
	{
		private readonly Label labelHelp = new Label { Location = new Point(35, 25), Size = new Size(555, 234), Text = "Update colours: pick a user or an activity type, pick a colour, click Apply, then Save." };
		private readonly Button buttonClose = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(575, 315), Size = new Size(75, 23), Text = "Close" };

		public FormHelpUpdateColors()
		{
			Bootstrap.Bootstrapper.Initialize();
			buttonClose.Click += (s, e) => DialogResult = DialogResult.Cancel;
			BackColor = Color.White;
			ClientSize = new Size(662, 350);
			Controls.Add(labelHelp);
			Controls.Add(buttonClose);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Help";
			Localization.LocalizationHelper.LocalizeControl(this);
		}
	}
}
