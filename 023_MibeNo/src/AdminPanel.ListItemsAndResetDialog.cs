/*
 * Pairs display text with a value for list controls and asks a yes/no question in a small dialog.
 * ServerListItem and SessionTimeoutItem return their text from ToString, so a list or combo box
 * shows that text while the selected item still carries its ID or minute count.
 * ConfirmIISResetDlg's two buttons set DialogResult and close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Principal;
using System.DirectoryServices;

using System.DirectoryServices.ActiveDirectory;
using System.Resources;
using Microsoft.Win32;

using Act.UI.Help;
using Act.Shared.Win32;

using System.Security.AccessControl;
using Act.Security.Cryptography;
using Act.Shared;
using Act.Shared.Windows.Forms;

using AdminLogger;

namespace MibeNo
{
	public class ServerListItem
	{
		private string name;
		private string id;

		public ServerListItem(string serverName, string serverId )
		{
			this.name = serverName;
			this.id = serverId;
		}
		
		public string ID
		{
			get
			{
				return id;
			}
		}
		/// <summary>
		/// Returns only the display name, so a ListBox or ComboBox shows the name while callers
		/// read ID from the selected item.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}


	public class SessionTimeoutItem
	{
		public string text;
		public int minutes;

		public SessionTimeoutItem(string name, int time)
		{
			text = name;
			minutes = time;
		}

		public override string ToString()
		{
			return text;
		}
	}


	public class ConfirmIISResetDlg : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		
		public ConfirmIISResetDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
		

	
		#region Windows Form Designer generated code
		

		private System.Windows.Forms.Label lblWarningMessage;
		private System.Windows.Forms.Label lblContinue;

		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;

		private void btnYes_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close makes ShowDialog return Yes here and No below;
			// with ControlBox turned off, these buttons are the form's way to give an answer.
			DialogResult = DialogResult.Yes;
			Close();
		}

		private void btnNo_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.No;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmIISResetDlg));
			this.lblWarningMessage = new System.Windows.Forms.Label();
			this.lblContinue = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// lblWarningMessage
			//
			resources.ApplyResources(this.lblWarningMessage, "lblWarningMessage");
			this.lblWarningMessage.Name = "lblWarningMessage";
			//
			// lblContinue
			//
			resources.ApplyResources(this.lblContinue, "lblContinue");
			this.lblContinue.Name = "lblContinue";
			//
			// btnYes
			//
			resources.ApplyResources(this.btnYes, "btnYes");
			this.btnYes.Name = "btnYes";
			this.btnYes.UseVisualStyleBackColor = true;
			this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
			//
			// btnNo
			//
			resources.ApplyResources(this.btnNo, "btnNo");
			this.btnNo.Name = "btnNo";
			this.btnNo.UseVisualStyleBackColor = true;
			this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
			//
			// ConfirmIISResetDlg
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lblContinue);
			this.Controls.Add(this.lblWarningMessage);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmIISResetDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
