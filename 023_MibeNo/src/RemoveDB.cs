using System;
using System.Drawing;
using System.Windows.Forms;

namespace MibeNo
{
	/// <summary>
	/// Asks before a database is taken off the web site's list. Ticking the box turns the question
	/// off (setting ShowRemoveDlg) once the user answers OK.
	/// </summary>
	public class RemoveDB : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.CheckBox chkDontShow;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public RemoveDB(Act.Framework.ActFramework framework)
		{
			InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (chkDontShow.Checked)
				MibeNo.Properties.Settings.Default.ShowRemoveDlg = false;
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.chkDontShow = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Size = new System.Drawing.Size(310, 40);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Text = "The database will no longer be available on the web site. Its data and files are not deleted.";
			this.chkDontShow.Location = new System.Drawing.Point(12, 58);
			this.chkDontShow.Size = new System.Drawing.Size(310, 20);
			this.chkDontShow.Name = "chkDontShow";
			this.chkDontShow.Text = "&Do not show this message again";
			this.btnOK.Location = new System.Drawing.Point(166, 88);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new System.Drawing.Point(247, 88);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(334, 123);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblMessage, this.chkDontShow, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RemoveDB";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Remove Database";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
