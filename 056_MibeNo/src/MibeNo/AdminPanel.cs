/*
 * Runs a Windows Forms control panel that gates web-site setup into three steps: checking that the
 * local IIS site answers a validation web service, storing the Windows account the site
 * impersonates, and attaching databases read from PAD files to virtual directories listed in an
 * Admin.xml file. A fourth tab edits the ASP.NET session timeout in the site's web.config. Step
 * results live in validPages, one flag per step. ShowBannerMessage and HideBannerMessage set these
 * flags and lock or unlock later tabs, and the flags are saved to user preferences on closing and
 * read back on load. The database tab fills in asynchronously: WebSiteFinder is handed LoadServers
 * and LoadDirectories, and LoadDirectories loads Admin.xml into the DataSet bound to the database
 * list. A static Logger created in the constructor is shared with the dialogs this panel opens and
 * is closed when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Text;
using System.Xml;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Permissions;
using System.Reflection;
using System.Resources;
using System.Configuration;
using Act.Data;
using Act.Framework;
using Act.Shared;
using Act.Shared.Win32;
using Act.Security.Cryptography;
using Act.Shared.Win32.Registry;
using Act.UI;
using Act.UI.Logon;
using Act.UI.Help;
using Act.Shared.Windows.Forms;
using System.Web.Configuration;

using MibeNo.localhost;
using AdminLogger;

namespace MibeNo
{
	/// <summary>
	/// The Brametor administrator's control panel.  This form allows the administrator
	/// to setup the necessary permissions for the ASP.NET account and to configure the databases
	/// that are accessible by the web site.
	/// </summary>
	public class AdminPanel : System.Windows.Forms.Form
	{
		/// <param name="validator"></param>
		public delegate void CloseWaitDialog(UserValidator validator);

		/// <summary>
		/// Host application; its framework supplies the user preferences read in AdminPanel_Load
		/// and written in AdminPanel_Closing, and the logon session used for database work.
		/// </summary>
		private Act.UI.ActApplication actApp;
		/// <summary>
		/// Installation folder, passed to the logger, to WebSiteFinder, to the user-account dialog
		/// and to the database verification, and used by GetVirtualDirName to find
		/// PadFiles\Admin.xml.
		/// </summary>
		private string installPath;
		/// <summary>
		/// Stays true until lbDatabases_DrawItem has auto-selected the first invalid database it
		/// draws; it is never set back, so that happens at most once per panel.
		/// </summary>
		private bool initialLoad = true;
		/// <summary>
		/// Set once the server search has started, so later visits to the database tab do not start
		/// another search.
		/// </summary>
		private bool databasePageSetup;
		/// <summary>
		/// Folder of the chosen virtual directory, set by LoadDirectories; ReadAdminXml,
		/// AddInitialDatabase and WriteXML find Admin.xml in the PadFiles folder beside it.
		/// </summary>
		private string virtualDirectoryPath;
		/// <summary>
		/// Admin.xml as relational data: Tables[0] holds virtual directories by name and Tables[1],
		/// when present, holds their databases with dbName, dbHost and valid. Null until
		/// ReadAdminXml runs, and null again while a server change reloads; WriteXML skips saving
		/// while it is null.
		/// </summary>
		private DataSet dataset;
		/// <summary>
		/// Root folder of the web site; SetupPrintFolder does nothing while it is empty.
		/// </summary>
		public static string WebSitePath = "";
		private ResourceManager resMan;
		private ACTHelpProvider actHelpProvider;
		/// <summary>
		/// Makes LoadDirectories set up the Print\Temp folder only the first time directories
		/// arrive.
		/// </summary>
		private bool printDirSetup;
        /// <summary>
        /// Account the site runs under, as reported by the validation service or the ASPNET
        /// fallback; it is saved on closing and handed to EditUserAccount.
        /// </summary>
        private string aspnetAccountName;
        /// <summary>
        /// Banner text currently shown, with empty meaning no banner; it is saved on closing, so an
        /// unresolved banner reappears the next time the panel opens.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// Step flags indexed like the first three tabs: 0 web server test, 1 user account, 2
        /// databases. The options tab has no flag.
        /// </summary>
        private bool[] validPages;
        /// <summary>
        /// Set by any key press in the tab control, not only Shift, and cleared on key release;
        /// while it is set, locked tabs can be opened.
        /// </summary>
        private bool shiftKeyIsDown;
        /// <summary>
        /// Shared log; methods nest entries by pairing StartEntry with EndEntry.
        /// </summary>
        public static Logger log;


		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TabPage userAccountPage;
		private System.Windows.Forms.TabPage databasePage;
		private System.Windows.Forms.Label userAccountInstructions;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.ComboBox cbDomain;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.ComboBox cbVirtualServers;
		private System.Windows.Forms.Label lblVirtualServer;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblVirtWait;
		private System.Windows.Forms.ListBox lbVirtDir;
		private System.Windows.Forms.Label lblVirtualDirectories;
		private System.Windows.Forms.Label lblDatabases;
		private System.Windows.Forms.Label noDatabaseMessage;
		private System.Windows.Forms.ListBox lbDatabases;
		private System.Windows.Forms.Label lblHostHeader;
		private System.Windows.Forms.Label lblDatabaseHeader;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnTest;
		private System.Windows.Forms.TabPage webServerPage;
		private System.Windows.Forms.Label lblMainMessage;
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.Button btnTestWebServer;
		private Act.Shared.Windows.Forms.HidingInfoArea errorInfoArea;
		private System.Windows.Forms.Button btnTestUser;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label lblSecondaryMessage;
		private System.Windows.Forms.Button btnTestDB;
		private ToolTip databaseErrorToolTip;
		private TabPage optionsPage;
		private Label label1;
		private Label label2;
		private ComboBox cbSessionTimeout;
		private Button btnApply;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Takes the host application and the installation folder; all preference keys read here or
		/// in AdminPanel_Load are written back in AdminPanel_Closing.
		/// </summary>
		public AdminPanel(Act.UI.ActApplication app, string path)
		{
			InitializeComponent();
			actApp = app;
			installPath = path;
			databasePageSetup = false;
			// An empty default means no banner; AdminPanel_Load uses this to decide whether the
			// info area is shown or the form is shrunk.
			this.errorMessage = actApp.ActFramework.Preferences.UserPreferences.GetStringValue(AdminPlugin.Pref_ErrorMessage, "");
            this.resMan = new ResourceManager("MibeNo.Strings", typeof(AdminPanel).Module.Assembly);
            // Attached after InitializeComponent, so the tab selections made in AdminPanel_Load
            // already run through the gating handler.
            tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.actHelpProvider = UIHelpManager.GetHelpProvider(this, "50");
            // The static log is shared with the dialogs opened from this panel and is closed in
            // AdminPanel_Closing.
            AdminPanel.log = new Logger(installPath);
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminPanel));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.webServerPage = new System.Windows.Forms.TabPage();
            this.lblSecondaryMessage = new System.Windows.Forms.Label();
            this.btnTestWebServer = new System.Windows.Forms.Button();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.lblMainMessage = new System.Windows.Forms.Label();
            this.userAccountPage = new System.Windows.Forms.TabPage();
            this.btnTestUser = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.cbDomain = new System.Windows.Forms.ComboBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.userAccountInstructions = new System.Windows.Forms.Label();
            this.databasePage = new System.Windows.Forms.TabPage();
            this.btnTestDB = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.noDatabaseMessage = new System.Windows.Forms.Label();
            this.lbDatabases = new System.Windows.Forms.ListBox();
            this.lblHostHeader = new System.Windows.Forms.Label();
            this.lblDatabaseHeader = new System.Windows.Forms.Label();
            this.lblVirtWait = new System.Windows.Forms.Label();
            this.lbVirtDir = new System.Windows.Forms.ListBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblVirtualDirectories = new System.Windows.Forms.Label();
            this.cbVirtualServers = new System.Windows.Forms.ComboBox();
            this.lblVirtualServer = new System.Windows.Forms.Label();
            this.lblDatabases = new System.Windows.Forms.Label();
            this.optionsPage = new System.Windows.Forms.TabPage();
            this.btnApply = new System.Windows.Forms.Button();
            this.cbSessionTimeout = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.errorInfoArea = new Act.Shared.Windows.Forms.HidingInfoArea();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.databaseErrorToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.webServerPage.SuspendLayout();
            this.userAccountPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.databasePage.SuspendLayout();
            this.optionsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.webServerPage);
            this.tabControl1.Controls.Add(this.userAccountPage);
            this.tabControl1.Controls.Add(this.databasePage);
            this.tabControl1.Controls.Add(this.optionsPage);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // webServerPage
            // 
            this.webServerPage.Controls.Add(this.lblSecondaryMessage);
            this.webServerPage.Controls.Add(this.btnTestWebServer);
            this.webServerPage.Controls.Add(this.lblInstructions);
            this.webServerPage.Controls.Add(this.lblMainMessage);
            resources.ApplyResources(this.webServerPage, "webServerPage");
            this.webServerPage.Name = "webServerPage";
            // 
            // lblSecondaryMessage
            // 
            resources.ApplyResources(this.lblSecondaryMessage, "lblSecondaryMessage");
            this.lblSecondaryMessage.Name = "lblSecondaryMessage";
            // 
            // btnTestWebServer
            // 
            resources.ApplyResources(this.btnTestWebServer, "btnTestWebServer");
            this.btnTestWebServer.Name = "btnTestWebServer";
            this.btnTestWebServer.Click += new System.EventHandler(this.btnTestWebServer_Click);
            // 
            // lblInstructions
            // 
            resources.ApplyResources(this.lblInstructions, "lblInstructions");
            this.lblInstructions.Name = "lblInstructions";
            // 
            // lblMainMessage
            // 
            resources.ApplyResources(this.lblMainMessage, "lblMainMessage");
            this.lblMainMessage.Name = "lblMainMessage";
            // 
            // userAccountPage
            // 
            this.userAccountPage.Controls.Add(this.btnTestUser);
            this.userAccountPage.Controls.Add(this.btnEdit);
            this.userAccountPage.Controls.Add(this.groupBox1);
            this.userAccountPage.Controls.Add(this.userAccountInstructions);
            resources.ApplyResources(this.userAccountPage, "userAccountPage");
            this.userAccountPage.Name = "userAccountPage";
            // 
            // btnTestUser
            // 
            resources.ApplyResources(this.btnTestUser, "btnTestUser");
            this.btnTestUser.Name = "btnTestUser";
            this.btnTestUser.Click += new System.EventHandler(this.btnTestUser_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.lblPassword);
            this.groupBox1.Controls.Add(this.txtUserName);
            this.groupBox1.Controls.Add(this.lblUserName);
            this.groupBox1.Controls.Add(this.cbDomain);
            this.groupBox1.Controls.Add(this.lblDomain);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.TabStop = false;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.TabStop = false;
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // cbDomain
            // 
            resources.ApplyResources(this.cbDomain, "cbDomain");
            this.cbDomain.Name = "cbDomain";
            this.cbDomain.TabStop = false;
            // 
            // lblDomain
            // 
            resources.ApplyResources(this.lblDomain, "lblDomain");
            this.lblDomain.Name = "lblDomain";
            // 
            // userAccountInstructions
            // 
            resources.ApplyResources(this.userAccountInstructions, "userAccountInstructions");
            this.userAccountInstructions.Name = "userAccountInstructions";
            // 
            // databasePage
            // 
            this.databasePage.Controls.Add(this.btnTestDB);
            this.databasePage.Controls.Add(this.btnTest);
            this.databasePage.Controls.Add(this.btnRemove);
            this.databasePage.Controls.Add(this.btnAdd);
            this.databasePage.Controls.Add(this.noDatabaseMessage);
            this.databasePage.Controls.Add(this.lbDatabases);
            this.databasePage.Controls.Add(this.lblHostHeader);
            this.databasePage.Controls.Add(this.lblDatabaseHeader);
            this.databasePage.Controls.Add(this.lblVirtWait);
            this.databasePage.Controls.Add(this.lbVirtDir);
            this.databasePage.Controls.Add(this.progressBar1);
            this.databasePage.Controls.Add(this.lblVirtualDirectories);
            this.databasePage.Controls.Add(this.cbVirtualServers);
            this.databasePage.Controls.Add(this.lblVirtualServer);
            this.databasePage.Controls.Add(this.lblDatabases);
            resources.ApplyResources(this.databasePage, "databasePage");
            this.databasePage.Name = "databasePage";
            // 
            // btnTestDB
            // 
            resources.ApplyResources(this.btnTestDB, "btnTestDB");
            this.btnTestDB.Name = "btnTestDB";
            this.btnTestDB.Click += new System.EventHandler(this.btnTestDB_Click);
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // noDatabaseMessage
            // 
            this.noDatabaseMessage.BackColor = System.Drawing.SystemColors.Window;
            this.noDatabaseMessage.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.noDatabaseMessage, "noDatabaseMessage");
            this.noDatabaseMessage.Name = "noDatabaseMessage";
            // 
            // lbDatabases
            // 
            this.lbDatabases.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            resources.ApplyResources(this.lbDatabases, "lbDatabases");
            this.lbDatabases.Name = "lbDatabases";
            this.lbDatabases.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbDatabases_DrawItem);
            this.lbDatabases.SelectedIndexChanged += new System.EventHandler(this.lbDatabases_SelectedIndexChanged);
            this.lbDatabases.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbDatabases_MouseMove);
            // 
            // lblHostHeader
            // 
            this.lblHostHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblHostHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblHostHeader, "lblHostHeader");
            this.lblHostHeader.Name = "lblHostHeader";
            // 
            // lblDatabaseHeader
            // 
            this.lblDatabaseHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDatabaseHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblDatabaseHeader, "lblDatabaseHeader");
            this.lblDatabaseHeader.Name = "lblDatabaseHeader";
            // 
            // lblVirtWait
            // 
            resources.ApplyResources(this.lblVirtWait, "lblVirtWait");
            this.lblVirtWait.BackColor = System.Drawing.SystemColors.Info;
            this.lblVirtWait.Name = "lblVirtWait";
            // 
            // lbVirtDir
            // 
            resources.ApplyResources(this.lbVirtDir, "lbVirtDir");
            this.lbVirtDir.Name = "lbVirtDir";
            this.lbVirtDir.Sorted = true;
            this.lbVirtDir.SelectedIndexChanged += new System.EventHandler(this.lbVirtDir_SelectedIndexChanged);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // lblVirtualDirectories
            // 
            resources.ApplyResources(this.lblVirtualDirectories, "lblVirtualDirectories");
            this.lblVirtualDirectories.Name = "lblVirtualDirectories";
            // 
            // cbVirtualServers
            // 
            resources.ApplyResources(this.cbVirtualServers, "cbVirtualServers");
            this.cbVirtualServers.Name = "cbVirtualServers";
            this.cbVirtualServers.SelectedIndexChanged += new System.EventHandler(this.cbVirtualServers_SelectedIndexChanged);
            // 
            // lblVirtualServer
            // 
            resources.ApplyResources(this.lblVirtualServer, "lblVirtualServer");
            this.lblVirtualServer.Name = "lblVirtualServer";
            // 
            // lblDatabases
            // 
            resources.ApplyResources(this.lblDatabases, "lblDatabases");
            this.lblDatabases.Name = "lblDatabases";
            // 
            // optionsPage
            // 
            this.optionsPage.Controls.Add(this.btnApply);
            this.optionsPage.Controls.Add(this.cbSessionTimeout);
            this.optionsPage.Controls.Add(this.label2);
            this.optionsPage.Controls.Add(this.label1);
            resources.ApplyResources(this.optionsPage, "optionsPage");
            this.optionsPage.Name = "optionsPage";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // cbSessionTimeout
            // 
            this.cbSessionTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbSessionTimeout, "cbSessionTimeout");
            this.cbSessionTimeout.Name = "cbSessionTimeout";
            this.cbSessionTimeout.SelectedIndexChanged += new System.EventHandler(this.cbSessionTimeout_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // errorInfoArea
            // 
            resources.ApplyResources(this.errorInfoArea, "errorInfoArea");
            this.errorInfoArea.Name = "errorInfoArea";
            this.errorInfoArea.ShowInfoImage = true;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // AdminPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.errorInfoArea);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdminPanel";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AdminPanel_Closing);
            this.Load += new System.EventHandler(this.AdminPanel_Load);
            this.tabControl1.ResumeLayout(false);
            this.webServerPage.ResumeLayout(false);
            this.userAccountPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.databasePage.ResumeLayout(false);
            this.databasePage.PerformLayout();
            this.optionsPage.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void AdminPanel_Load(object sender, System.EventArgs e)
		{
			// The form's designed height includes the info area, so hiding it shrinks the form by
			// its height; ShowBannerMessage and HideBannerMessage add or subtract the same amount,
			// keeping height and visibility in step.
			if(errorMessage.Equals(""))
			{
				this.Height -= errorInfoArea.Height;

				//hide the info area
				this.errorInfoArea.Hide();
			} 
			else
			{
				this.errorInfoArea.ShowInfoArea(errorMessage);
			}

			//read the valid indicators
			validPages = new bool[3];
            // AdminPanel_Closing writes the flags as "True\t" per step, for example
            // "True\tFalse\tFalse\t"; splitting leaves a fourth empty entry, and only the first
            // three are parsed.
            string validPagesString = actApp.ActFramework.Preferences.UserPreferences.GetStringValue(AdminPlugin.Pref_ValidPages, "");
            if (validPagesString != null && validPagesString.Length > 0)
            {
                string[] validPageList = validPagesString.Split('\t');
                for (int i = 0; i < 3; i++)
                {
                    // Boolean.Parse accepts the "True" and "False" text that bool.ToString
                    // produced on save.
                    validPages[i] = Boolean.Parse(validPageList[i]);
                }
            }
            else 
            {
                // No saved flags, as on a first run: every step counts as not done, so only the
                // web server tab is usable.
                for (int i = 0; i < 3; i++)
                {
                    validPages[i] = false;
                }
            }
           
			// The saved account from the last successful web server test; it is passed to the
			// user-account dialogs.
			aspnetAccountName = actApp.ActFramework.Preferences.UserPreferences.GetStringValue(AdminPlugin.Pref_ASPNET_User,"");
			
			string domain;
			string username;
			string password;
			// When impersonation credentials are already stored, the fields show them; without any
			// there is nothing to test, so the Test button stays disabled until the edit dialog
			// stores some.
			if(RegistryEncryption.GetImpersonatingUserAndPassword(out domain, out username, out password))
			{
				this.cbDomain.Text = domain;
				this.txtUserName.Text = username;
				this.txtPassword.Text = password;
			}
			else
			{
				this.btnTestUser.Enabled = false;
			}

            //check the last open tab preference
            int lastPage = actApp.ActFramework.Preferences.UserPreferences.GetIntValue(AdminPlugin.Pref_Last_Tab, (int)0);
	
			// Gating is checked in step order. With flags False,True,True the first step still
			// wins: both later tabs are locked and tab 0 is forced, whatever the saved tab was.
			if (!validPages[0])
			{
				databasePage.Enabled = false;
				userAccountPage.Enabled = false;
				this.tabControl1.SelectedIndex = 0;
			}
			else if (!validPages[1])
			{
				// Step 1 is not done, so only the first two tabs may be restored; a saved tab of 2
				// or 3 falls back to tab 1.
				databasePage.Enabled = false;
                if (lastPage < 2)
                {
                    this.tabControl1.SelectedIndex = lastPage;
                }
                else
                {
				    this.tabControl1.SelectedIndex = 1;
                }
			}
			else if (!validPages[2])
			{
				// Steps 0 and 1 are done, so any saved tab is restored. Restoring tab 2 raises
				// SelectedIndexChanged, which starts the server search at once. When all three
				// flags are true, the designer default tab 0 stays selected.
				this.tabControl1.SelectedIndex = lastPage;
			}

			// These handlers feed shiftKeyIsDown, which tabControl1_SelectedIndexChanged checks
			// when a locked tab is chosen.
			this.tabControl1.KeyDown += new KeyEventHandler(tabControl1_KeyDown);
			this.tabControl1.KeyUp += new KeyEventHandler(tabControl1_KeyUp);

			// Also decides whether the options tab is enabled, depending on whether Admin.xml
			// names a virtual directory.
			LoadSessionTimeoutOptions();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog receives the current field values and the ASP.NET account name, and
				// shares the panel's log.
				EditUserAccount editUserAccount = new EditUserAccount(actApp.ActFramework,
					installPath,
					cbDomain.Text,
					txtUserName.Text,
					txtPassword.Text,
					aspnetAccountName,
					AdminPanel.log);
				// The dialog stores credentials itself; its result only tells the panel how to
				// update the step state.
				DialogResult result = editUserAccount.ShowDialog(this);

				string domain;
				string username;
				string password;
				// Re-read whatever the dialog stored, whatever the result was, so the read-only
				// fields match the stored credentials.
				if(RegistryEncryption.GetImpersonatingUserAndPassword(out domain, out username, out password))
				{
					this.cbDomain.Text = domain;
					this.txtUserName.Text = username;
					this.txtPassword.Text = password;
				}

				// A result of No marks the user-account step as failed through the banner, which
				// also locks the database tab. The Test button is still enabled so the stored
				// account can be retried.
				if(result == DialogResult.No)
				{
					ShowBannerMessage(resMan.GetString("Banner_Page1"));
					this.btnTestUser.Enabled = true;
				}
				else if (result == DialogResult.OK)
				{
					// OK counts only if credentials can now be read back: the banner is hidden,
					// the step is marked done and the database tab unlocks. Any other result, such
					// as Cancel, changes nothing beyond the refreshed fields.
					if(RegistryEncryption.GetImpersonatingUserAndPassword(out domain, out username, out password))
					{
						HideBannerMessage();
						this.databasePage.Enabled = true;
						this.btnTestUser.Enabled = true;

						//See if the Print\Temp folder exists, if not, create it.
						SetupPrintFolder();
					}
				}

			}
			catch(Exception err)
			{
				// Failures are only logged; the step state stays as it was.
				AdminPanel.log.StartEntry("EditUserException");
				AdminPanel.log.AddLog(err.Message);
				AdminPanel.log.AddLog(err.StackTrace);
				AdminPanel.log.EndEntry();
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing the locked user-account tab: a held key unlocks it. Otherwise a warning
			// appears and the selection jumps back to tab 0, which raises this handler again but
			// matches no branch.
			if (this.tabControl1.SelectedTab == this.userAccountPage && !this.userAccountPage.Enabled)
            {
                if(shiftKeyIsDown)
                {
                    userAccountPage.Enabled = true;
                }
                else
                {
                    MessageBox.Show(this, resMan.GetString("MustRunTest"), resMan.GetString("AppName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabControl1.SelectedIndex = 0;
                }
			}
			else if(this.tabControl1.SelectedTab == databasePage)
            {
                //if we haven't found the web databases yet, then do that
                if(shiftKeyIsDown || databasePage.Enabled)
                {
                    // The first visit starts the asynchronous server search; WebSiteFinder gets
                    // this form and LoadServers as its callback.
                    if (!databasePageSetup)
                    {
                        databasePage.Enabled = true;

                        WebSiteFinder dirFinder = new WebSiteFinder(installPath, this);

                        dirFinder.FindServers(new LoadVirtualServers(LoadServers)); 

                        // Set right after starting, so switching away and back while the search is
                        // still running does not start a second search.
                        databasePageSetup = true;

                    }
                    else
                    {
                        databasePage.Enabled = true;
                    }
                }
                else
                {
                    // Locked with no key held: send the user to the earliest unfinished step, tab
                    // 1 when the web server test passed and tab 0 when it did not.
                    if(validPages[0])
                    {
                        MessageBox.Show(this, this.resMan.GetString("WindowUserNotSet"), resMan.GetString("AppName"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.tabControl1.SelectedIndex = 1;
                    }
                    else
                    {
                        MessageBox.Show(this, this.resMan.GetString("MustRunTest"), resMan.GetString("AppName"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.tabControl1.SelectedIndex = 0;
                    }
                }
			}
			else if(tabControl1.SelectedTab == optionsPage && !optionsPage.Enabled)
			{
                // A disabled options tab gets one reload attempt, since Admin.xml may have been
                // created since the panel loaded; it stays disabled and shows an error if
                // Admin.xml still names no directory.
                LoadSessionTimeoutOptions();
                
                if (!optionsPage.Enabled)
                {                        
                    MessageBox.Show(this, resMan.GetString("SessionTimeout.CantLoad"), resMan.GetString("AppName"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
			}
		}

		private void cbVirtualServers_SelectedIndexChanged(object sender, System.EventArgs e)
		{		
            // Saves the current server's data while virtualDirectoryPath still points at its
            // folder, before the dataset is discarded below.
            WriteXML();                       

			// Clearing the bound data and showing the wait label first keeps stale rows from
			// showing during the search; the visible wait label also stops AdminPanel_Closing from
			// saving.
			lbVirtDir.Items.Clear();
			lbDatabases.DataSource = null;
			dataset = null;
			progressBar1.Visible = true;
			lblVirtWait.Visible = true;

			// Each combo entry is a ServerListItem, whose ID selects the IIS server to search.
			ServerListItem item = (ServerListItem)cbVirtualServers.Items[cbVirtualServers.SelectedIndex];
			if(item != null)
			{
				WebSiteFinder finder = new WebSiteFinder(installPath, this);
				// Progress reports go to UpdateProgressBar and results to LoadDirectories, which
				// rebinds the lists.
				finder.FindDirectories(item.ID, new ProgressBarCallBack(UpdateProgressBar), new LoadVirtualDirectories(LoadDirectories)); 
			}
		}

		/// <summary>
		/// Closes the panel. AdminPanel_Closing remembers the open tab, saves Admin.xml unless a
		/// directory search is still running, and closes the shared log.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}


		private void lbVirtDir_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Adding needs a target directory, so Add follows whether a directory is selected.
			btnAdd.Enabled = lbVirtDir.SelectedItems.Count != 0;

			if(btnAdd.Enabled)
			{
				try
				{
					string virtualDir = lbVirtDir.Text;

					// With a single table, Admin.xml had no database elements yet, so there is
					// nothing to bind; the first database added goes through AddInitialDatabase.
					if(dataset.Tables.Count > 1)
					{
						DataView view = new DataView(dataset.Tables[1]);
						// Filters database rows through the relation to their parent directory
						// row. Quotes are doubled for filter syntax: a directory named O'Hara
						// gives parent.name='O''Hara'.
						view.RowFilter = "parent.name='" + virtualDir.Replace("'", "''") + "'";
						view.Sort = "dbName";
						// An empty directory disables the list and its headers and shows the "no
						// databases" overlay; Remove is disabled because nothing can be selected.
						if(view.Count > 0)
						{
							lbDatabases.Enabled = true;
							lblDatabaseHeader.Enabled = true;
							lblHostHeader.Enabled = true;
							noDatabaseMessage.Visible = false;
						}
						else
						{
							btnRemove.Enabled = false;
							noDatabaseMessage.Visible = true;
							lbDatabases.Enabled = false;
							lblDatabaseHeader.Enabled = false;
							lblHostHeader.Enabled = false;
						}
						// Binding the view makes each list item a DataRowView, which the drawing,
						// remove and test code cast to.
						lbDatabases.DataSource = view;
					}
				}
				catch(Exception){}
			}

			// The browser test needs at least one database attached to the directory.
			if(lbDatabases.Items.Count > 0)
				btnTest.Enabled = true;
			else
				btnTest.Enabled = false;
		}


		/// <summary>
		/// Draws a database entry in two columns.  Databases whose "valid" bit is false
		/// get a red "X" icon in front of the first column.  While the list is first loaded,
		/// the first invalid database is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbDatabases_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			try
			{
                // Reads the row's first two columns by position, as the left and right column
                // text; their order comes from the schema inferred from Admin.xml.
                DataRowView row = (DataRowView)lbDatabases.Items[e.Index];
                string host = row[0].ToString();
                string dbName = row[1].ToString();

				Graphics g = e.Graphics;		
				// Two equal columns: a 300-pixel-wide item gives two 150-pixel columns.
				int columnWidth = e.Bounds.Width / 2;
				int height = e.Bounds.Height;

				//load the image from our resource assembly
                Stream imgStream = typeof(AdminPanel).Module.Assembly.GetManifestResourceStream("MibeNo.decline.ico");
				Icon img = null;
                if (imgStream != null)
                {
                    img = new Icon(imgStream);
                }
								
				Rectangle r1 = new Rectangle(e.Bounds.X, e.Bounds.Y, columnWidth, height);
				// The right column starts at columnWidth and is one pixel narrower, so its border
				// stays inside the item.
				Rectangle r2 = new Rectangle(columnWidth, e.Bounds.Y, columnWidth-1, height);

				//selected item
				if(e.Index == lbDatabases.SelectedIndices[0])
				{
					// Selected row: highlight background, borders around both columns, and
					// highlight-coloured text below.
					g.FillRectangle(SystemBrushes.Highlight, e.Bounds);
					g.DrawRectangle(SystemPens.WindowText, r1);
					g.DrawRectangle(SystemPens.WindowText, r2);

					if(img != null)
                    {
                        //if marked as invalid, then draw the image and resize the rectangle to write the text after it.
                        if(row["valid"].ToString() == false.ToString())
                        {
                            // The icon fills a square as tall as the row at the left, and the host
                            // text is pushed right by that much: with a height of 16 and a column
                            // width of 150, the icon covers x 0–16 and the text gets x 16 with
                            // width 134.
                            Rectangle r3 = new Rectangle(e.Bounds.X, e.Bounds.Y, height, height);
                            g.DrawIcon(img, r3);
                            r1 = new Rectangle(e.Bounds.X + height, e.Bounds.Y, columnWidth - (height), height);
                        }
					}

					g.DrawString(host, Font, SystemBrushes.HighlightText, r1);
					g.DrawString(dbName, Font, SystemBrushes.HighlightText, r2);
				}
				else
				{
					// Unselected row: the same layout with window colours.
					g.FillRectangle(SystemBrushes.Window, e.Bounds);
					g.DrawRectangle(SystemPens.WindowText, r1);
					g.DrawRectangle(SystemPens.WindowText, r2);
					
					if(img != null)
                    {
                        //if marked as invalid, then draw the image and resize the rectangle to write the text after it.
                        if(row["valid"].ToString() == false.ToString())
                        {
                            Rectangle r3 = new Rectangle(e.Bounds.X, e.Bounds.Y, height, height);
                            g.DrawIcon(img, r3);
                            r1 = new Rectangle(e.Bounds.X + height, e.Bounds.Y, columnWidth - (height), height);
                        }
					}
					
					g.DrawString(host, Font, SystemBrushes.WindowText, r1);
					g.DrawString(dbName, Font, SystemBrushes.WindowText, r2);	
				}

                // While initialLoad is true, the first row drawn with valid = False is selected.
                // This raises lbDatabases_SelectedIndexChanged, which invalidates the list so it
                // redraws with the selection, and the flag is cleared so this happens only once.
                if (initialLoad && row["valid"] != null)
                {
                    string validText = row["valid"].ToString();
                    if (validText != null && validText != "" && !bool.Parse(validText))
                    {
                        this.lbDatabases.SelectedIndex = e.Index;
                        initialLoad = false;
                    }
                }
			}
			catch(Exception){}
		}

		private void lbDatabases_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is owner-drawn and highlights by selection, so it must repaint whenever the
			// selection changes.
			lbDatabases.Invalidate();
			// Remove, single test and browser test all act on the selected database. AddDb calls
			// this handler directly to refresh the buttons after adding.
			this.btnRemove.Enabled = lbDatabases.SelectedItems.Count > 0;
			this.btnTestDB.Enabled = lbDatabases.SelectedItems.Count > 0;
			this.btnTest.Enabled = lbDatabases.SelectedItems.Count > 0;
		}

		/// <summary>
		/// The Add button was pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(DialogResult.OK == openFileDialog1.ShowDialog())
			{
				//check to see if this padfile already contains a virtual directory
				string filename = openFileDialog1.FileName;
                // The PAD file supplies the host and database name used for the duplicate check,
                // the logon and the new entry.
                Act.Framework.PADFile padFile = new PADFile();
                padFile.OpenPAD(filename);

				string message;
				
				// Duplicates are matched case-insensitively on name and host; the error names the
				// database, host and target directory, and nothing is added.
				if(DoesDBAlreadyExist(filename))
				{
					message = string.Format(resMan.GetString("DuplicateDatabaseAddAttempted"), padFile.DatabaseName, padFile.Host, this.lbVirtDir.Text);
					MessageBox.Show(this, message, resMan.GetString("AppName"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);

					return;
				}

				//validate
				string username;
				string password;
				// Prompts for a database logon; on Valid it returns the username and password used
				// below.
				UserValidator validator = new UserValidator(actApp.ActFramework, this);
				LogonResult result = validator.Validate(true, padFile.Host, padFile.DatabaseName, out username, out password);

				//if valid, then add entry
                if(result == LogonResult.Valid)
				{
					// Folder rights are granted before the test, because the verification that
					// follows is passed the impersonation account and has to reach those folders.
					SetFolderPermissions(padFile, username, password);
					bool valid = TestDatabase(padFile.Host, padFile.DatabaseName, username, password);
					// The entry is added whether or not the test passed; a failed test stores
					// valid = False, so the row shows the red icon.
					AddDb(padFile.Host, padFile.DatabaseName, valid);
				}
			}

		}

		/// <summary>
		/// The remove button was pressed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			bool showWarningMessage = true;
			// The confirmation dialog can be turned off through a preference; it is shown by
			// default.
			if(actApp != null)
			{
				showWarningMessage = actApp.ActFramework.Preferences.UserPreferences.GetBoolValue(
					AdminPlugin.Pref_Show_Remove_Dlg, (bool)true);
			}

			// Remove is only enabled while a database is selected, so SelectedItem is a bound row
			// here.
			DataRowView row = (DataRowView)lbDatabases.SelectedItem;
			string dbName = row["dbName"].ToString();
			string dbHost = row["dbHost"].ToString();		

			UserValidator validator = new UserValidator(actApp.ActFramework, this);
			string username;
			string password;
			// Removal needs a logon to that database; any result other than InvalidLogon lets it
			// go ahead.
			LogonResult result = validator.Validate(false, dbHost, dbName, out username, out password);
			if(result != LogonResult.InvalidLogon)
			{
				//confirmation is optional
				if(showWarningMessage)
				{
					// Delete only marks the row; the filtered view drops it at once, and
					// WriteXML's AcceptChanges removes it for good when the file is saved.
					RemoveDB remove = new RemoveDB(actApp);			
					if(DialogResult.OK == remove.ShowDialog())
					{
						//remove item from collection
						row.Delete();
					}
				}
				else
				{
					//remove item from collection
					row.Delete();
				}

				// An emptied list leaves nothing for the browser test.
				if(lbDatabases.Items.Count == 0)
				{
					this.btnTest.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Tests the web server
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnTest_Click(object sender, System.EventArgs e)
		{
			// A browser test needs a selected virtual directory, whose name goes into the URL.
			if(lbVirtDir.Text != null && lbVirtDir.Text != "")
			{
                //get the port of the first web server on IIS.
                string port = "";

                // Walks the IIS sites through ADSI; the first IIsWebServer entry with
                // ServerBindings sets the port, and the loop stops.
                DirectoryEntry entry = new DirectoryEntry("IIS://localhost/W3SVC");
                
                foreach (DirectoryEntry iisEntry in entry.Children)
                {   
                    if (iisEntry.SchemaClassName.ToLower().Equals("iiswebserver"))
                    {
                        PropertyValueCollection webServerPropertyCollection = iisEntry.Properties["ServerBindings"];
                        if (webServerPropertyCollection != null && webServerPropertyCollection.Value != null)
                        {
                            port = GetPort(webServerPropertyCollection.Value);
                            port = (port == @"80")? "/": ":" + port + "/";
                            break;
                        }
                    }
                }
                
                string url = "http://localhost" + port + lbVirtDir.Text + "/default.aspx";
				try
				{
                    // Saves Admin.xml first, so the site reads the current database list;
                    // Process.Start opens the URL in the default browser, and failures are
                    // ignored.
                    WriteXML();
                    System.Diagnostics.Process.Start(url);
				}
				catch {}
			}
		}

		private void btnTestWebServer_Click(object sender, System.EventArgs e)
		{
			// Stays false unless the service returns an account name and the registry check below
			// does not object; it decides at the end whether the user-account tab unlocks.
			bool testSuccessful = false;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// Opens the outer log entry; the finally block closes it, and the entries opened
				// inside close themselves.
				AdminPanel.log.StartEntry("TestWebServer");
				AdminPanel.log.AddLog("Creating validation service...");
				// On OS major version 6 or later, a failed IIS lookup in GetService raises
				// PlatformNotSupportedException, which the outer catch shows to the user.
				ValidateAFWServer validateService = GetService();
				try
				{
					AdminPanel.log.AddLog("Call ValidateUser()");
					// The service running inside the site returns the account the site runs under.
					aspnetAccountName = validateService.ValidateUser();
					AdminPanel.log.AddLog("Call successfull.  ASP.NET account name: " + aspnetAccountName);
				}
				catch(System.Net.WebException webEx)
				{
					this.Cursor = Cursors.Default;
					//non SOAP error.
					AdminPanel.log.StartEntry("WebException");
					// The site could not be reached: the error names the cause, adds a
					// start-the-site hint on OS major version 6, and the page-0 banner marks the
					// step failed and locks both later tabs before returning.
					if(webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
					{
						AdminPanel.log.AddLog("WebExceptionStatus.ConnectFailure");
						AdminPanel.log.AddLog(webEx.Message, "Message");
						if(webEx.Response != null)
						{
							AdminPanel.log.AddLog(webEx.Response.ToString(), "Response");
						}
						AdminPanel.log.AddLog(webEx.StackTrace, "StackTrace");
						string message = resMan.GetString("WebSiteNotRunning");
						if(Environment.OSVersion.Version.Major == 6)
						{ 
							message += "\n\n" + resMan.GetString("StartWebsite"); 
						}
						MessageBox.Show(this, message, resMan.GetString("AppName"),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.ShowBannerMessage(resMan.GetString("Banner_Page0"));
						AdminPanel.log.EndEntry();
						AdminPanel.log.EndEntry();
						return;
					}
					else if(webEx.Status == System.Net.WebExceptionStatus.ProtocolError)
					{
						AdminPanel.log.AddLog("WebExceptionStatus.ProtocolError");
						AdminPanel.log.AddLog(webEx.Message, "Message");
						if(webEx.Response != null)
						{
							AdminPanel.log.AddLog(webEx.Response.ToString(), "Response");
						}
						AdminPanel.log.AddLog(webEx.StackTrace, "StackTrace");
						// A 401 response gets a warning instead of failing the step:
						// HideBannerMessage runs, which marks the current tab's step done, and the
						// method returns before the final unlock or lock.
						if(((System.Net.HttpWebResponse)webEx.Response).StatusCode == System.Net.HttpStatusCode.Unauthorized)
						{
							AdminPanel.log.AddLog("************** Status code is \"Unauthorized\" treating as Sharepoint installed error. *******************");
							MessageBox.Show(this, resMan.GetString("SharepointInstalled"), resMan.GetString("AppName"),
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
							testSuccessful = false;
							this.HideBannerMessage();
							AdminPanel.log.EndEntry();
							AdminPanel.log.EndEntry();
							return;
						}
						else
						{
							// Other HTTP errors blank the account name, so the check below reports
							// a missing ASP.NET account.
							aspnetAccountName = "";
						}
					}
					else
					{
						// Any other web failure is logged and thrown again, reaching the outer
						// catch-all, which shows the failure message.
						AdminPanel.log.AddLog("Unexpected error");
						AdminPanel.log.AddLog(webEx.Message, "Message");
						if(webEx.Response != null)
						{
							AdminPanel.log.AddLog(webEx.Response.ToString(), "Response");
						}
						AdminPanel.log.AddLog(webEx.StackTrace, "StackTrace");
						AdminPanel.log.EndEntry();
						throw webEx;
					}
				}
				catch(System.InvalidOperationException invalidOpEx)
				{
					// The exception message holds an HTML page; the text between "<title>" (7
					// characters) and "</title>" is compared with the ConfigurationError resource.
					// A message without a title tag makes IndexOf or Substring throw, and the
					// outer catch reports it.
					int tStart = invalidOpEx.Message.IndexOf("<title>");
					int tEnd = invalidOpEx.Message.IndexOf("</title>", tStart);
					if(invalidOpEx.Message.Substring(tStart + 7, tEnd - tStart - 7) == resMan.GetString("ConfigurationError"))
					{
						// The configuration-error page still proves the site answered, so the
						// machine's local ASPNET account is assumed and the test goes on as a
						// success.
						aspnetAccountName = Environment.MachineName + @"\ASPNET";
						AdminPanel.log.AddLog("Call failed with ConfigurationError.  Brametor must be set as default path.  Treating as success.  ASP.NET account name: " + aspnetAccountName);

						AdminPanel.log.StartEntry("InvalidOperationException");
						AdminPanel.log.AddLog(invalidOpEx.Message);
						AdminPanel.log.AddLog(invalidOpEx.StackTrace);
						AdminPanel.log.EndEntry();
					}
					else
					{
						AdminPanel.log.StartEntry("InvalidOperationException");
						AdminPanel.log.AddLog(invalidOpEx.Message, "Message");
						AdminPanel.log.AddLog(invalidOpEx.StackTrace, "StackTrace");
						AdminPanel.log.EndEntry();
						throw invalidOpEx;
					}
				}


				// An empty name is handled like a failed test: error message, then the page-0
				// banner locks the later tabs.
				if(aspnetAccountName == null || aspnetAccountName == "")
				{
					this.Cursor = Cursors.Default;
					MessageBox.Show(this, resMan.GetString("MissingASPNETAccount"), 
						resMan.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					ShowBannerMessage(resMan.GetString("Banner_Page0"));
				}
				else
				{
					testSuccessful = true;
					//check for sharepoint		
					Microsoft.Win32.RegistryKey regKey;
					// Looks for the Web Server Extensions 6.0 key. A SharePoint value of
					// "Installed" warns, clears the success flag, hides the banner and returns
					// before the unlock at the end.
					regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Shared Tools\Web Server Extensions\6.0");
					if(regKey != null)
					{
						object keyValue = regKey.GetValue("SharePoint", null);
						if(keyValue != null)
						{
							if(keyValue.ToString() == "Installed")
							{
								this.Cursor = Cursors.Default;
								MessageBox.Show(this, resMan.GetString("SharepointInstalled"),
									resMan.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								testSuccessful = false;

								AdminPanel.log.StartEntry("SharepointFound");
								AdminPanel.log.AddLog(@"Key: SOFTWARE\Microsoft\Shared Tools\Web Server Extensions\6.0\SharePoint is Equal to Installed.");
								AdminPanel.log.EndEntry();
								this.HideBannerMessage();
								AdminPanel.log.EndEntry();
								return;
							}
						}
					}
				}

			}
            catch (PlatformNotSupportedException pnEx)
            {
				// From GetService on newer systems; its message comes from resources and is shown
				// as is.
				AdminPanel.log.StartEntry("Exception");
				AdminPanel.log.AddLog(pnEx.Message, "Message");
				AdminPanel.log.AddLog(pnEx.StackTrace, "StackTrace");
				AdminPanel.log.EndEntry();
				this.Cursor = Cursors.Default;
				MessageBox.Show(this, pnEx.Message, resMan.GetString("AppName"),
				    MessageBoxButtons.OK, MessageBoxIcon.Error);
				ShowBannerMessage(resMan.GetString("Banner_Page0"));
			}
			catch(Exception generalEx)
			{
				// Catch-all for rethrown and unexpected errors; the failure text is inserted into
				// the FailedToTestWebServer format.
				AdminPanel.log.StartEntry("Exception");
				AdminPanel.log.AddLog(generalEx.Message, "Message");
				AdminPanel.log.AddLog(generalEx.StackTrace, "StackTrace");
				AdminPanel.log.EndEntry();
				this.Cursor = Cursors.Default;
				MessageBox.Show(this, string.Format(resMan.GetString("FailedToTestWebServer"), generalEx.Message), resMan.GetString("AppName"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ShowBannerMessage(resMan.GetString("Banner_Page0"));
			}
			finally
			{
				// Closes the outer TestWebServer entry on every path, including the early returns.
				AdminPanel.log.EndEntry();
			}
			
			//if the success message was posted, reset the default cursor.
			this.Cursor = Cursors.Default;

			// Success adds a workstation note when OSHelper reports one; if that check fails it is
			// only logged. HideBannerMessage then marks step 0 done before the user-account tab
			// unlocks.
			if(testSuccessful)
			{
				string successMessage = resMan.GetString("Success");
				try
				{
					if(OSHelper.IsOSWorkstation())
					{
						successMessage += "\n" + resMan.GetString("NonServerOSMsg");
					}
				}
				catch(Exception exe)
				{
					AdminPanel.log.StartEntry("Exception");
					AdminPanel.log.AddLog(exe.Message, "Message");
					AdminPanel.log.AddLog(exe.StackTrace, "StackTrace");
					AdminPanel.log.EndEntry();
				}
				MessageBox.Show(this, successMessage, resMan.GetString("AppName"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.HideBannerMessage();
				this.userAccountPage.Enabled = true;
			}
			else
			{
				// Every failure that does not return early ends here and locks both later tabs.
				this.userAccountPage.Enabled = false;
				this.databasePage.Enabled = false;
			}
		}

		/// <summary>
		/// Saves the account name, banner text and step flags that AdminPanel_Load reads back.
		/// Also remembers the open tab, saves Admin.xml unless a directory search is still
		/// running, and closes the shared log.
		/// </summary>
		private void AdminPanel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Every value saved here is read back in the constructor or in AdminPanel_Load the
			// next time the panel opens.
			actApp.ActFramework.Preferences.UserPreferences.SetStringValue(AdminPlugin.Pref_ASPNET_User,aspnetAccountName);
			actApp.ActFramework.Preferences.UserPreferences.SetStringValue(AdminPlugin.Pref_ErrorMessage,errorMessage);

			//Save valid bits
			StringBuilder sb = new StringBuilder();
			// Writes each flag followed by a tab, in the format AdminPanel_Load splits apart.
			foreach(bool b in validPages)
			{
				sb.Append(b.ToString());
				sb.Append("\t");
			}
            actApp.ActFramework.Preferences.UserPreferences.SetStringValue(AdminPlugin.Pref_ValidPages, sb.ToString());

            //save the last open tab
            actApp.ActFramework.Preferences.UserPreferences.SetIntValue(AdminPlugin.Pref_Last_Tab, tabControl1.SelectedIndex);

			//save the changes
            if (!lblVirtWait.Visible)
            {
                WriteXML();
            }

            AdminPanel.log.CloseLogger();
		}


		private void btnTestUser_Click(object sender, System.EventArgs e)
		{
			// The finally block closes this entry, including after an exception has been logged in
			// its own nested entry.
			AdminPanel.log.StartEntry("TestUser");
			try
			{
				// The dialog is not shown; it is built only to reuse its TestUser check on the
				// current field values.
				EditUserAccount user = new EditUserAccount(actApp.ActFramework,
					installPath,
					cbDomain.Text,
					txtUserName.Text,
					txtPassword.Text,
					aspnetAccountName,
					AdminPanel.log);

				// The button sits on tab 1, so the banner calls act on step 1: failing locks the
				// database tab and passing unlocks it.
				if(!user.TestUser(this))
				{
					ShowBannerMessage(resMan.GetString("Banner_Page1"));
					
				}
				else
				{
					HideBannerMessage();
				}
			}
			catch(Exception err)
			{
				AdminPanel.log.StartEntry("Exception");
				AdminPanel.log.AddLog(err.Message, "Message");
				AdminPanel.log.AddLog(err.StackTrace, "StackTrace");
				AdminPanel.log.EndEntry();
			}
			finally
			{
				AdminPanel.log.EndEntry();
			}
		}


		private void tabControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Any key counts, so holding any key while clicking a tab opens locked tabs.
			this.shiftKeyIsDown = true;
		}

		private void tabControl1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.shiftKeyIsDown = false;
		}		

		#region DELEGATE CALLBACKS

		/// <summary>
		/// The ...CallBack delegates are used only to re-invoke a method on the UI thread;
		/// LoadVirtualServers and LoadVirtualDirectories are the types handed to WebSiteFinder.
		/// </summary>
		public delegate void LoadServersCallBack(ServerListItem[] servers);
		public delegate void ProgressBarCallBack(int step);
		public delegate void LoadDirectoriesCallBack(string path, string[] directories);
		public delegate void LoadVirtualServers(ServerListItem[] servers);
		public delegate void LoadVirtualDirectories(string path, string[] directories);

		/// <summary>
		/// Loads the IIS servers into the drop down combo box.
		/// </summary>
		/// <param name="servers"></param>
		private void LoadServers(ServerListItem[] servers)
		{
			// The finder may call back from another thread; Invoke runs this method again on the
			// UI thread, where the else branch fills the combo.
			if (cbVirtualServers.InvokeRequired)
			{
				LoadServersCallBack d = new LoadServersCallBack(LoadServers);
				this.Invoke(d, new object [] { servers });
			}
			else
			{	
				cbVirtualServers.Items.Clear();
				foreach(ServerListItem item in servers)
				{
					cbVirtualServers.Items.Add(item);
				}
				// Selecting the first server raises cbVirtualServers_SelectedIndexChanged, which
				// starts the directory search for it.
				cbVirtualServers.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// A step of 0 resets the bar; any other value advances it, so a step of 10 moves it from
		/// 30 to 40, and Increment stops at Maximum.
		/// </summary>
		private void UpdateProgressBar(int step)
		{
			if(step == 0)
				progressBar1.Value = 0;
			else
				progressBar1.Increment(step);
		}


		private void LoadDirectories(string path, string[] directories)
		{
			// Marshals to the UI thread the same way as LoadServers.
			if (lbVirtDir.InvokeRequired)
			{
				LoadDirectoriesCallBack d = new LoadDirectoriesCallBack(LoadDirectories);
				this.Invoke(d, new object [] { path, directories });
			}
			else
			{	
				// Hiding the wait label also lets AdminPanel_Closing save again.
				lblVirtWait.Visible = false;
				progressBar1.Visible = false;
				foreach(string e in directories)
				{
					lbVirtDir.Items.Add(e);
				}

				// The path is stored before ReadAdminXml, which locates Admin.xml from it; the
				// dataset must be loaded before the first directory is selected, because that
				// selection binds the database list.
				if(lbVirtDir.Items.Count > 0)
				{
					virtualDirectoryPath = path;
					ReadAdminXml();				
					lbVirtDir.SelectedIndex = 0;

					if(printDirSetup == false)
					{
						// Needs the account fields, which are filled by this point; printDirSetup
						// keeps later server switches from repeating it.
						SetupPrintFolder();
						printDirSetup = true;
					}					
				}
				else
				{
					// No directories on this server means there is nowhere to add a database.
					btnAdd.Enabled = false;				
				}
			}
		}


		#endregion


		#region Helper Methods

		/// <summary>
		/// reads the admin.xml file that is created during the staging process.
		/// </summary>
		private void ReadAdminXml()
		{			
			DirectoryInfo parent = new DirectoryInfo(virtualDirectoryPath);
			// Admin.xml sits in PadFiles next to the virtual directory's folder: for C:\Sites\Web
			// it is C:\Sites\PadFiles\Admin.xml.
			string filename = parent.Parent.FullName + "\\PadFiles\\Admin.xml";
			
			XmlDataDocument data = null;
			if(File.Exists(filename))
			{
				bool save = false;
				XmlDocument doc = new XmlDocument();
				doc.Load(filename);
				// Every database element under any virtual directory.
				XmlNodeList nodeList = doc.SelectNodes("VirtualDirectoryStore/virtualDirectory/database");

				//make sure that all the database nodes contain the "valid" bit
				if(nodeList != null)
				{
					foreach(XmlNode node in nodeList)
					{
						// A database without a valid attribute gets "True" and the file is saved
						// again, so every row carries the column the drawing, tooltip and test
						// code read.
						if(node.Attributes["valid"] == null)
						{
							XmlAttribute att = doc.CreateAttribute("valid");
							att.Value = true.ToString();
							node.Attributes.Append(att);
							save = true;
						}
					}
				}

				if(save)
				{
					doc.Save(filename);
				}

				DataSet newDataSet = new DataSet("Admin");
				// The schema is inferred from the file itself: virtual directories become the
				// parent table and their database elements a related child table, which exists
				// only if the file has any.
				newDataSet.InferXmlSchema(filename, null);
				// Loading through XmlDataDocument fills newDataSet from the same XML.
				data = new XmlDataDocument(newDataSet);
				data.Load(filename);
			}

			//Admin.xml file doesn't exist.  Create it on the fly.
			if(data == null)
			{
				// A missing file is built from the embedded template plus one virtualDirectory
				// element per listed directory, saved, and then read by calling this method again;
				// the second call finds the file and fills the dataset.
				string filePath = "MibeNo.Admin.xml";
				
                Stream stream = typeof(AdminPanel).Module.Assembly.GetManifestResourceStream(filePath);

				XmlDocument doc = new XmlDocument();
				doc.Load(stream);
				foreach(Object o in lbVirtDir.Items)
				{
					XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "virtualDirectory", "");
					XmlAttribute att = doc.CreateAttribute("name");
					att.Value = (string)o;
					newNode.Attributes.Append(att);
					doc.DocumentElement.AppendChild(newNode);
				}
				doc.Save(filename);

				ReadAdminXml();
				return;
			}
			else
			{
				// Replaces the panel's dataset; controls bound to the old one get the new data
				// only when lbVirtDir_SelectedIndexChanged binds it again.
				dataset = data.DataSet;
			}
		}

		/// <summary>
		/// Checks to see if the pad file passed in has already been added.
		/// </summary>
		/// <param name="padFilename"></param>
		/// <returns></returns>
		private bool DoesDBAlreadyExist(string padFilename)
		{
			bool valid = false;
            PADFile padFile = new PADFile();
            padFile.OpenPAD(padFilename);
			// Lower-cased on both sides, so "Sales" on "SERVER1" matches "sales" on "server1".
			string dbName = padFile.DatabaseName.ToLower();
			string dbHost = padFile.Host.ToLower();

			foreach(DataRowView row in lbDatabases.Items)
			{
				// Compares the row's first two columns, by position, with the database name and
				// host from the PAD file.
				string checkName = row[0].ToString().ToLower();
				string checkHost = row[1].ToString().ToLower();

				if(checkName == dbName && checkHost == dbHost)
				{
					valid = true;
					break;
				}
			}
			
			return valid;
		}

		private void AddDb(string dbHost, string dbName, bool valid)
		{
			noDatabaseMessage.Visible = false;
			string key = lbVirtDir.Text;

			// Finds the directory row, doubling quotes for filter syntax, and creates it when
			// Admin.xml has no entry for the directory yet.
			DataRow[] foundRows = dataset.Tables[0].Select("name='" + key.Replace("'", "''") + "'");
			DataRow newParentRow = null;
			if (foundRows.Length == 0)
			{
				newParentRow = dataset.Tables[0].NewRow();
				newParentRow["name"] = key;
				newParentRow.EndEdit();
				dataset.Tables[0].Rows.Add(newParentRow);
			}
			else
			{
				newParentRow = foundRows[0];
			}
			
			
			// With a child table, the new row is linked to its directory and saved on the next
			// WriteXML. Without one, the database goes straight into the XML file so the schema
			// can be inferred again, and the IIS restart prompt is shown.
			if(dataset.Tables.Count > 1)
			{
				DataRow newChildRow = dataset.Tables[1].NewRow();
				newChildRow["dbName"] = dbName;
				newChildRow["dbHost"] = dbHost;
				newChildRow["valid"] = valid.ToString();
				newChildRow.EndEdit();				
				newChildRow.SetParentRow(newParentRow);
				dataset.Tables[1].Rows.Add(newChildRow);
			}
			else
			{
				AddInitialDatabase(dbName, dbHost, valid);
				ModifyAPFWOutlookSrvcWebConfig();
			}

			// Called with no event arguments only to refresh the Remove and Test buttons for the
			// current selection.
			lbDatabases_SelectedIndexChanged(this, null);
		}

		private void AddInitialDatabase(string dbName, string dbHost, bool valid)
		{
			DirectoryInfo parent = new DirectoryInfo(virtualDirectoryPath);
			string filename = parent.Parent.FullName + "\\PadFiles\\Admin.xml";

			//create nodes and insert them
			XmlDocument doc = new XmlDocument();
			// Edits the file on disk rather than the dataset, because the inferred schema has no
			// table for databases yet.
			doc.Load(filename);
			
			XmlNodeList nodeList = doc.DocumentElement.SelectNodes("virtualDirectory");

			XmlNode vdNode = null;
			foreach(XmlNode node in nodeList)
			{
				// Directory names are compared case-insensitively. If none matches, nothing is
				// added and the list is not refreshed.
				if(node.Attributes.GetNamedItem("name").Value.ToLower() == lbVirtDir.Text.ToLower())
				{
					vdNode = node;
					break;
				}
			}

			if(vdNode != null)
			{
				XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "database", "");
				XmlAttribute att = doc.CreateAttribute("dbName");
				att.Value = dbName;
				newNode.Attributes.Append(att);

				att = doc.CreateAttribute("dbHost");
				att.Value = dbHost;
				newNode.Attributes.Append(att);

				att = doc.CreateAttribute("valid");
				att.Value = valid.ToString();
				newNode.Attributes.Append(att);

				vdNode.AppendChild(newNode);
				doc.Save(filename);
				// Reloading infers the schema again, now with the database table, and the call
				// below binds the list to it.
				ReadAdminXml();

				lbVirtDir_SelectedIndexChanged(null, null);
			}
		}

		/// <summary>
		/// Write the contents of the dataset to file so that it maintains state
		/// </summary>
		private void WriteXML()
		{
            if (dataset != null)
            {
                // AcceptChanges first, so rows marked by Delete are dropped and the whole dataset
                // is written over Admin.xml.
                dataset.AcceptChanges();
                DirectoryInfo parent = new DirectoryInfo(virtualDirectoryPath);

                string filename = parent.Parent.FullName + "\\PadFiles\\Admin.xml";

                dataset.WriteXml(filename);                
            }
		}

		private void SetFolderPermissions(PADFile padFile, string username, string password)
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			ActFramework practicalApp = null;
			// With no username from the logon, the panel's own session is used; otherwise a
			// separate session logs on to the chosen database, and a failed logon leaves
			// practicalApp null so no rights are granted.
			if(username == null)
			{
				practicalApp = actApp.ActFramework;
			}
			else
			{
				try
				{
					practicalApp = new ActFramework();
					practicalApp.LogOn(username, password, padFile.Host, padFile.DatabaseName);
					if(!practicalApp.IsLoggedOn)
					{
						practicalApp = null;
					}
				}
				catch(Exception){}
			}

			if(practicalApp != null)
			{
				try
				{
					AFWADMINAIDLib.AdminHelperClass helper = new AFWADMINAIDLib.AdminHelperClass();
					string user = this.cbDomain.Text + "\\" + this.txtUserName.Text;

					// Requires major ≥ 5 and minor ≥ 2: version 5.2 and 6.2 pass, while 6.0 and
					// 6.1 do not. The Inetsrv grant is read-only and keeps inherited rules.
					if(Environment.OSVersion.Version.Major >=5 && Environment.OSVersion.Version.Minor >= 2)
					{
						//Permission on the inetsrv folder to read code access security policy file
						AddPermission(Environment.SystemDirectory + @"\Inetsrv", user, true);
					}

					// Read and write on the workgroup folder, then on each supplemental-file type
					// folder below.
					AddPermission(practicalApp.SupplementalFileManager.Workgroup.Path, user);

					//dlls
					string path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Object, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					//spellcheck
					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Spelling, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					//sounds
					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Sound, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Tip, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Word, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					//styles
					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Style, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.GridStyle, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					//backup
					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Backup, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.CheckImage, true);
					SetFolderAndSubFolderPermissions(path, user, helper);

					path = practicalApp.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Image, true);
					SetFolderAndSubFolderPermissions(path, user, helper); 

					//preferences
					path = System.IO.Path.GetDirectoryName(practicalApp.Preferences.PreferenceStorageProvider.GetPreferenceFilePath());
					SetFolderAndSubFolderPermissions(path, user, helper);

					// Only the separate session opened above is logged off; the panel's own
					// session stays. An exception from any grant skips the remaining folders and
					// the log-off.
					if(practicalApp != actApp.ActFramework)
					{
						practicalApp.LogOff();
					}
				}
				catch(Exception){}
			}

			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

        private void SetFolderAndSubFolderPermissions(string path,
            string user, AFWADMINAIDLib.AdminHelperClass helper)
        {
            // AddPermission's inheritance flags already carry the rules to subfolders and files.
            AddPermission(path, user);
		}

		private void SetupPrintFolder()
		{
			//Create new Print\Temp folder and set ACL
			if(AdminPanel.WebSitePath.Length > 0)
			{
				string user = this.cbDomain.Text + "\\" + this.txtUserName.Text;


				// Creates WebSitePath\Print\Temp when missing, then grants the impersonation
				// account read and write on it.
				string path = Path.Combine(AdminPanel.WebSitePath, @"Print\Temp");
				if(Directory.Exists(path) == false)
				{
					Directory.CreateDirectory(path);
				}

				AFWADMINAIDLib.AdminHelperClass helper = new AFWADMINAIDLib.AdminHelperClass();
				AddPermission(path, user);
			}
		}

		#endregion

		private void ShowBannerMessage(string message)
		{
            // Stored so AdminPanel_Closing saves it and HideBannerMessage can tell which step's
            // banner is showing.
            this.errorMessage = message;
			// The form grows only when the area was hidden, matching the shrink in AdminPanel_Load
			// and HideBannerMessage.
			if(this.errorInfoArea.CurrentDisplayStatus == Act.Shared.Windows.Forms.HidingInfoArea.DisplayStatus.Hidden)
			{	
				this.errorInfoArea.ShowInfoArea(message);
				this.Height += errorInfoArea.Height;
			}
			else
			{
				this.errorInfoArea.ShowInfoArea(message);
			}

			// Marks the current tab's step as failed. Failing at tab 0 locks tabs 1 and 2, and
			// failing at tab 1 locks tab 2.
			this.validPages[this.tabControl1.SelectedIndex] = false;

			if(tabControl1.SelectedIndex == 0)
			{
				userAccountPage.Enabled = false;
				databasePage.Enabled = false;
			}
			else if(tabControl1.SelectedIndex == 1)
			{
				databasePage.Enabled = false;
			}
		}

		private void HideBannerMessage()
		{
			// The banner is hidden only if it holds this tab's own text; on tab 1 only the
			// Banner_Page1 string is cleared, so a banner left by another step stays.
			if(errorMessage == resMan.GetString("Banner_Page" + this.tabControl1.SelectedIndex))
			{
				this.errorMessage = "";
				this.Height -= errorInfoArea.Height;
				this.errorInfoArea.Hide();
			}

			// Marks the current tab's step done and unlocks the next tab in any case, even when
			// the banner stayed.
			this.validPages[this.tabControl1.SelectedIndex] = true;

			switch(this.tabControl1.SelectedIndex)
			{
				case 0:
					userAccountPage.Enabled = true;
					break;
				case 1:
					databasePage.Enabled = true;
					break;

			}
		}

		private void LoadSessionTimeoutOptions()
		{
			// Fifteen choices in fixed order: 20, 30 and 45 minutes at indices 0–2, then 1 to 12
			// hours at indices 3–14.
			cbSessionTimeout.Items.Clear();
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.20Minutes"), (int)20));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.30Minutes"), (int)30));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.45Minutes"), (int)45));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.1Hour"),	(int)(1 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.2Hours"),	(int)(2 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.3Hours"),	(int)(3 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.4Hours"),	(int)(4 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.5Hours"),	(int)(5 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.6Hours"),	(int)(6 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.7Hours"),	(int)(7 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.8Hours"),	(int)(8 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.9Hours"),	(int)(9 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.10Hours"),	(int)(10 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.11Hours"),	(int)(11 * 60)));
			cbSessionTimeout.Items.Add(new SessionTimeoutItem(resMan.GetString("SessionTimeout.12Hours"),	(int)(12 * 60)));
			cbSessionTimeout.SelectedIndex = 0;

			// Empty when Admin.xml names no virtual directory; the tab is then disabled.
			string path = this.GetVirtualDirName();
			if(path != string.Empty)
			{
				optionsPage.Enabled = true;
				// Opens the web.config for a virtual path such as "/Web".
				System.Configuration.Configuration configurationFile = WebConfigurationManager.OpenWebConfiguration(path);
				if(configurationFile != null)
				{
					ConfigurationSectionGroup group = configurationFile.SectionGroups["system.web"];
					if(group != null)
					{
						ConfigurationSection section = group.Sections["sessionState"];
						if(section != null)
						{
							PropertyInformation pi = section.ElementInformation.Properties["timeout"];
							if(pi != null)
							{
								if(pi.Value is TimeSpan)
								{
									TimeSpan time = (TimeSpan)pi.Value;
									int timeInMins = (int)time.TotalMinutes;
									switch(timeInMins)
									{
										case 20:
											cbSessionTimeout.SelectedIndex = 0;
											break;
										case 30:
											cbSessionTimeout.SelectedIndex = 1;
											break;
										case 45:
											cbSessionTimeout.SelectedIndex = 2;
											break;
										default:
											time = (TimeSpan)pi.Value;
											int minutes = (int)time.TotalMinutes;
											// Hours map to index hours + 2: 120 minutes gives 2 +
											// 2 = 4, the 2-hour entry. Values not on the list
											// round down: 90 minutes picks 1 hour, and 25 picks 45
											// minutes.
											cbSessionTimeout.SelectedIndex = (minutes / 60) + 2;
											break;
									}
								}
							}
						}
					}
				}
			}
			else
			{
				optionsPage.Enabled = false;
			}

			// Setting SelectedIndex above raised cbSessionTimeout_SelectedIndexChanged, which
			// enabled Apply; it is disabled again so that only a choice by the user enables it.
			this.btnApply.Enabled = false;

		}


		/// <summary>
		/// Gets the virtual directory name.  This does not change so much as long as the app is installed with the installer.
		/// However, the user could take advantage of the template facility and create his own virtual directory so this 
		/// will allow that to work.
		/// </summary>
		/// <returns></returns>
		private string GetVirtualDirName()
		{
			string name = string.Empty;

            // Read from the installation's own PadFiles folder, not the one beside the virtual
            // directory that ReadAdminXml uses.
            string filename = System.IO.Path.Combine(installPath, "PadFiles\\Admin.xml");

			if(File.Exists(filename))
			{
				try
				{	
					XmlDocument doc = new XmlDocument();
					doc.Load(filename);
					XmlNodeList nodeList = doc.SelectNodes("VirtualDirectoryStore/virtualDirectory");
					if(nodeList != null && nodeList.Count > 0)
					{
						// The first virtualDirectory's name becomes the virtual path: "Web" gives
						// "/Web". Any read or parse error leaves the result empty.
						XmlNode node = nodeList[0].Attributes.GetNamedItem("name");
                        if (node != null)
                        {
                            name = @"/" + node.Value;
                        }
					}
				}
				catch(Exception){}
			}
			
			return name;
		}

		#region Public Helper functions

		internal void ShowInvalidVerionMessage(string text)
		{
			// Uses a local resource manager for the caption.
			ResourceManager resMan = new ResourceManager("MibeNo.Strings", typeof(AdminPanel).Module.Assembly);
			MessageBox.Show(this, text, resMan.GetString("AppName"),
				MessageBoxButtons.OK, MessageBoxIcon.Warning);	
		}

		internal void CloseWaitDlg(UserValidator validator)
		{
			// Matches the CloseWaitDialog delegate declared at the top of the class and forwards
			// to the validator.
			validator.CloseWaitDialog();
		}
		internal static ValidateAFWServer GetService()
		{
			try
			{				
				// Checks that IIS is reachable through ADSI. The loop stops at the first site with
				// normal or secure bindings, and the port read here is not kept.
				DirectoryEntry entry = new DirectoryEntry("IIS://localhost/W3SVC");
				
				foreach (DirectoryEntry iisEntry in entry.Children)
				{
					if (iisEntry.SchemaClassName.ToLower().Equals("iiswebserver"))
					{
						PropertyValueCollection webServerPropertyCollection = iisEntry.Properties["ServerBindings"];
                        if (webServerPropertyCollection != null && webServerPropertyCollection.Value != null)
                        {
                            GetPort(webServerPropertyCollection.Value);
                            break;
                        }
						
						//check the secure bindings as well
						webServerPropertyCollection = iisEntry.Properties["SecureBindings"];
						if (webServerPropertyCollection != null && webServerPropertyCollection.Value != null)
						{
							GetPort(webServerPropertyCollection.Value);
							break;
						}

						//the web server has no bindings at all
						throw new System.InvalidOperationException();	 
					}
				}
			}
			catch(Exception)
			{
                //if the OS is 6.0 or higher and has an error, then let the user know about the problem.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    // On OS major version 6 or later, any failure in the lookup, including a site
                    // with no bindings, becomes this exception with a resource message; on older
                    // systems failures are ignored and the proxy is still created.
                    throw new PlatformNotSupportedException(
                        new ResourceManager("MibeNo.Strings", typeof(AdminPanel).Module.Assembly).GetString("NeedIISCompatibilityMode"));
                }
			}
			return new ValidateAFWServer();
		}

		private static string GetPort(object value)
		{
			// Bindings look like "IP:port:host". The first and last characters are cut off:
			// ":8080:" gives "8080". A null value or one of two characters or fewer falls back to
			// "80".
			string result = @"80";
			if(value == null)				
				return result;
			
			if(value is string)
			{
				if(((string)value).Length > 2)
				{
					result = (string)value;
					result = result.Substring(1, result.Length-2);
					return result;
				}
			}

			// Multi-valued bindings arrive as an array, and only the first entry is used.
			if(value is object[] && ((object[])value).Length > 0)
			{
				if(((object[])value)[0] != null && ((object[])value)[0].ToString().Length > 2)
				{
					result = ((object[])value)[0].ToString();
					result = result.Substring(1, result.Length-2);
					return result;
				}
			}

			return result;
		}
		
		private void ModifyAPFWOutlookSrvcWebConfig()
		{		
			ConfirmIISResetDlg restartDlg = new ConfirmIISResetDlg();		
			// Runs iisreset hidden only after the user answers Yes, and waits for it; exit code 0
			// is logged as success, and anything else is logged with its code.
			if(restartDlg.ShowDialog(this) == DialogResult.Yes)
			{
			    AdminPanel.log.StartEntry("ResetingIIS");
				//if its Yes, then we stop and start the service
				try
				{
					this.Cursor = Cursors.WaitCursor;
					System.Diagnostics.Process process = new System.Diagnostics.Process();
					process.StartInfo.FileName = "iisreset";
					process.StartInfo.UseShellExecute = true;
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

					process.Start();
					process.WaitForExit();

					if(process.ExitCode == 0)
					{
						AdminPanel.log.AddLog("IIS Reset successful.");
					}
					else
					{
						AdminPanel.log.StartEntry("IISResetError");
						AdminPanel.log.AddLog(process.ExitCode.ToString(), "ErrorCode");
						AdminPanel.log.EndEntry();
					}
				}
				catch(Exception resetExc)
				{
                    AdminPanel.log.StartEntry("IISResetError");
                    AdminPanel.log.AddLog(resetExc.Message, "Message");
                    AdminPanel.log.AddLog(resetExc.StackTrace, "StackTrace");
                    AdminPanel.log.EndEntry();
				}

				finally
				{
                    AdminPanel.log.EndEntry();
					this.Cursor = Cursors.Default;
				}				
			}
		}		
		
		private void btnTestDB_Click(object sender, EventArgs e)
		{
			// Shares TestSelectedDatabase with no extra steps.
			this.TestSelectedDatabase();
		}


		private void TestSelectedDatabase()
		{
            //test database
            DataRowView row = ((DataRowView)lbDatabases.SelectedItem);
            string dbName = row["dbName"].ToString();
            string dbHost = row["dbHost"].ToString();

            UserValidator validator = new UserValidator(this.actApp.ActFramework, this);

            string username;
            string password;
            // Prompts for a logon; any result other than Valid leaves the row unchanged.
            LogonResult result = validator.Validate(true, dbHost, dbName, out username, out password);

            if (result == LogonResult.Valid)
            {
                bool valid = TestDatabase(dbHost, dbName, username, password);
                //update selected listbox item
                row["valid"] = valid.ToString();
                this.lbDatabases.Invalidate();
            }
        }

		private bool TestDatabase(string host, string dbName, string username, string password)
		{
			this.Cursor = Cursors.WaitCursor;
			// Runs the verification as the impersonation account from the user tab, with the
			// database logon passed along.
			bool verifiedDB = RunCommandShellAs.RunDBVerification(this.installPath,
				this.cbDomain.Text,
				this.txtUserName.Text,
				this.txtPassword.Text,
				host,
				dbName,
				username,
				password,
				AdminPanel.log);
			this.Cursor = Cursors.Default;

			if(!verifiedDB)
			{					
				MessageBox.Show(this, resMan.GetString("CantAccessDatabaseFolders"),
					resMan.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Marks the current tab's step failed, normally the database tab where this runs.
				ShowBannerMessage(resMan.GetString("Banner_Page2"));
				return verifiedDB;
			}
			MessageBox.Show(this, resMan.GetString("Success"),
				resMan.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Information);

			//Test to see if there are invalid databases and select the first one
			foreach(DataRowView row in lbDatabases.Items)
			{
				// After a pass, the next invalid database is selected and the banner stays. With
				// rows A (the one tested) and B both False, B is selected; only when none is left
				// does the banner go.
				string valid = row["valid"].ToString();
				if(valid == false.ToString())
				{
					//might be the one we just tested
					if(row["dbName"].ToString() == dbName && row["dbHost"].ToString() == host)
					{
						continue;  //it may be saved to disk, but not updated in memory
					}
					else
					{
						lbDatabases.SelectedItem = row;
						return verifiedDB;
					}
				}
			}

			HideBannerMessage(); //if we make it this far, there are no more errors
			
			return verifiedDB;
		}

		private void lbDatabases_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Row under the pointer, from a fixed item height: with ItemHeight 16, Y = 40
				// gives row 2; a row past the end gives -1.
				int index =  e.Y/lbDatabases.ItemHeight;
				ListBox.ObjectCollection itemList = lbDatabases.Items;
				if(index >= itemList.Count)
				{
					index = -1;
				}

				// The tooltip appears only over the icon area, the first ItemHeight pixels from
				// the left, of an invalid row.
				if(index >= 0 && e.X <= this.lbDatabases.ItemHeight &&
					((DataRowView)lbDatabases.Items[index])["valid"].ToString() == false.ToString()
					)
				{
					// Set only when empty, so moving the mouse over the icon does not keep
					// resetting the tooltip.
					if(this.databaseErrorToolTip.GetToolTip(lbDatabases).Length == 0)
					{
						this.databaseErrorToolTip.SetToolTip(lbDatabases, resMan.GetString("ToolTipError"));
					}
				}
				else
				{
					this.databaseErrorToolTip.SetToolTip(lbDatabases, null);
				}
			}
			catch(Exception)
			{
				this.databaseErrorToolTip.SetToolTip(lbDatabases, null);
			}
		}

		private void cbSessionTimeout_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any change of choice, by the user or by code, enables Apply.
			this.btnApply.Enabled = true;
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			bool bSaved = false;
			try
			{
				string path = this.GetVirtualDirName();
				if(path != string.Empty)
				{
					System.Configuration.Configuration configurationFile = WebConfigurationManager.OpenWebConfiguration(path);					
					if(configurationFile != null)
					{
						ConfigurationSectionGroup group = configurationFile.SectionGroups["system.web"];
						if(group != null)
						{
							ConfigurationSection section = group.Sections["sessionState"];
							if(section != null)
							{
								PropertyInformation pi = section.ElementInformation.Properties["timeout"];
								if(pi != null)
								{
									if(pi.Value is TimeSpan)
									{
										// The chosen minutes become a TimeSpan: the 2-hour entry
										// gives 120 minutes, or 2:00:00, which is stored as the
										// sessionState timeout.
										TimeSpan value = new TimeSpan(0,((SessionTimeoutItem)cbSessionTimeout.SelectedItem).minutes,0);
										pi.Value = value;

										configurationFile.Save(); 
										bSaved = true;
									}
								}						
							}
						}
					}
				}
				else
				{
					// Admin.xml no longer names a directory, so the tab is disabled and the error
					// below is shown.
					optionsPage.Enabled = false;
				}
			}
			catch(Exception){}
			
			// Any missing section, non-TimeSpan value or exception leaves bSaved false and shows
			// the save error.
			if(bSaved == false)
			{
				MessageBox.Show(this, resMan.GetString("SessionTimeout.CantSave"), resMan.GetString("AppName"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			this.btnApply.Enabled = false;
		}

		/// <summary>
		/// Grants user Read and Write on path, inherited by subfolders and files; with readOnly,
		/// Read alone, and the folder keeps its inheritance. Throws if the
		/// folder does not exist or its ACL cannot be read or written.
		/// </summary>
		private static void AddPermission(string path, string user, bool readOnly = false)
		{
			DirectoryInfo dInfo = new DirectoryInfo(path);
			// Reads the whole security descriptor, so the changes below are merged into the
			// existing ACL.
			DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.All);

			// Stops inheriting from the parent but keeps the inherited rules as explicit copies,
			// so existing access is not lost.
			if (!readOnly) dSecurity.SetAccessRuleProtection(true, true);

			//append rights to existing
			dSecurity.AddAccessRule(
				new FileSystemAccessRule(user,
				FileSystemRights.Read,
				InheritanceFlags.ContainerInherit |InheritanceFlags.ObjectInherit,
				PropagationFlags.None, AccessControlType.Allow));

			// Write is added only in full mode, with the same inheritance as Read.
			if (!readOnly) dSecurity.AddAccessRule(
				new FileSystemAccessRule(user,
				FileSystemRights.Write,
				InheritanceFlags.ContainerInherit|InheritanceFlags.ObjectInherit,
				PropagationFlags.None, AccessControlType.Allow));
			
			// Writes the merged ACL back, which needs the right to change permissions on the
			// folder.
			dInfo.SetAccessControl(dSecurity);
		}
		#endregion
	}
}
