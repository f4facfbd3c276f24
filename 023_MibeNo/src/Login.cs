using System;
using System.Drawing;
using System.Windows.Forms;

namespace MibeNo
{
	/// <summary>
	/// Asks for the user name and password of a database. The caller reads them after OK.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public Login(string dbName)
		{
			InitializeComponent();
			this.lblDatabase.Text = "Database: " + dbName;
		}

		public string UserName
		{
			get { return txtUserName.Text; }
		}

		public string Password
		{
			get { return txtPassword.Text; }
		}

		private void InitializeComponent()
		{
			this.lblDatabase = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblDatabase.Location = new System.Drawing.Point(12, 12);
			this.lblDatabase.Size = new System.Drawing.Size(290, 20);
			this.lblDatabase.Name = "lblDatabase";
			this.lblUserName.Location = new System.Drawing.Point(12, 42);
			this.lblUserName.Size = new System.Drawing.Size(90, 20);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Text = "&User name:";
			this.txtUserName.Location = new System.Drawing.Point(108, 40);
			this.txtUserName.Size = new System.Drawing.Size(194, 20);
			this.txtUserName.Name = "txtUserName";
			this.lblPassword.Location = new System.Drawing.Point(12, 72);
			this.lblPassword.Size = new System.Drawing.Size(90, 20);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Text = "&Password:";
			this.txtPassword.Location = new System.Drawing.Point(108, 70);
			this.txtPassword.Size = new System.Drawing.Size(194, 20);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.btnOK.Location = new System.Drawing.Point(146, 106);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnCancel.Location = new System.Drawing.Point(227, 106);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(314, 141);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblDatabase, this.lblUserName, this.txtUserName, this.lblPassword, this.txtPassword, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Login";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Log On";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
