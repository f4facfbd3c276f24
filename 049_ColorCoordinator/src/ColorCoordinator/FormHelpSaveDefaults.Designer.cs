using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ColorCoordinator
{
	public class FormHelpSaveDefaults : Form
	{
		private IContainer components;

		private Label labelHelp;

		private Button buttonClose;

		public FormHelpSaveDefaults()
		{
			Bootstrap.Bootstrapper.Initialize();
			this.InitializeComponent();
			Localization.LocalizationHelper.LocalizeControl(this);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormHelpSaveDefaults));
			this.labelHelp = new Label();
			this.buttonClose = new Button();
			this.SuspendLayout();
			this.labelHelp.AutoSize = true;
			this.labelHelp.Font = new Font((string)LookupString(1346), 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.labelHelp.Location = new Point(35, 25);
			this.labelHelp.Name = (string)LookupString(1364);
			this.labelHelp.Size = new Size(555, 234);
			this.labelHelp.TabIndex = 3;
			this.labelHelp.Text = resources.GetString((string)LookupString(1380));
			this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonClose.Location = new Point(575, 315);
			this.buttonClose.Name = (string)LookupString(1406);
			this.buttonClose.Size = new Size(75, 23);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = (string)LookupString(1432);
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new Size(662, 350);
			this.Controls.Add(this.labelHelp);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = (Icon)resources.GetObject((string)LookupString(1446));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = (string)LookupString(1470);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = (string)LookupString(1514);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal static object LookupString(int id)
		{
			return ResourceProvider.StringTable.XTaM86g4HX(id);
		}
	}
}
