/*
 * Runs a single-instance Windows Forms setup tool that prepares the local IIS web site, its
 * impersonated Windows account, its databases and its session timeout. Main checks the instance
 * lock, the install location and the culture, then opens the dialog. The dialog works through four
 * tabs in order: test the web server, set and test the user account, attach databases to a virtual
 * directory, and set options. Each tab unlocks the next. Progress is kept in validPages, the
 * banner text and the last tab, which are saved to user settings on close and read back on load.
 * The database list lives in a DataSet loaded from and written back to an Admin.xml file.
 */
using System;
using System.Windows.Forms;
using Act.Shared.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using System.Globalization;
using AdminLogger;
using Microsoft.Win32;
using AFWADMINAIDLib;
using System.Threading;
using System.Net;
using System.Xml;
using System.IO;
using System.Data;
using System.Drawing;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.DirectoryServices;
namespace MibeNo
{
	/// <summary>
	/// Opening dialog for the setup utility.
	/// </summary>
	public class AdminPanel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Tab order is fixed by InitializeComponent: 0 web server, 1 user account, 2 databases, 3
		/// options. The index checks in Load, ShowBannerMessage and HideBannerMessage depend on
		/// this order.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TabPage userAccountPage;
		private System.Windows.Forms.TabPage databasePage;
		#region internal data members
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
		private Act.Shared.Windows.Forms.ACTHelpProvider actHelpProvider;
		private System.Windows.Forms.TabPage webServerPage;
		private System.Windows.Forms.Label lblMainMessage;
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.Button btnTestWebServer;
		/// <summary>
		/// Collapsible banner at the foot of the form. The form height grows and shrinks by its
		/// height whenever it is shown or hidden.
		/// </summary>
		private Act.Shared.Windows.Forms.HidingInfoArea errorInfoArea;
        private System.Windows.Forms.Button btnTestUser;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label lblSecondaryMessage;
		private System.Windows.Forms.Button btnTestDB;
        /// <summary>
        /// Shown only while the pointer is over the warning icon of a database row that is marked
        /// invalid.
        /// </summary>
        private System.Windows.Forms.ToolTip databaseErrorToolTip;
        private System.Windows.Forms.TabPage optionsPage;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
        private ComboBox cbSessionTimeout;
        private Button btnApply;
        private System.ComponentModel.IContainer components;
        #endregion


        /// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
        {
            // Every failure during startup, including the single-instance and location checks,
            // ends in the catch below as a message box, and the form is never opened.
            try
            {
                bool result = true;
                // The named mutex is created with initial ownership, so result comes back false
                // when another process already holds a mutex of that name.
                Mutex mutex = new Mutex(true, "{ECF34D97-F444-40FA-8302-9B8FB117C94D}", out result);

                if (!result)
                {
                    throw new Exception("Only one instance of this application may be run at a time.");
                }

                // The install location is read from the machine-wide registry. If the key or value
                // is missing, a null reference exception is thrown here and reported by the catch.
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ACT\\Install");
                string installPath = key.GetValue("InstallPath").ToString();

                // Both sides are normalized first, so a trailing separator or a change in letter
                // case does not cause a mismatch.
                if ( NormalizePath(Directory.GetCurrentDirectory()) != NormalizePath(installPath) )
                    throw new Exception("This application must be ran from within the Act! install directory.");

                XmlDocument configFile = new XmlDocument();
                configFile.Load(Path.Combine(installPath, "act!.exe.config"));
                // The UI language is taken from the installedLanguage attribute of the
                // Installation element in the main product config file. It is applied to both UI
                // and formatting culture before any form is built, so the resource strings load in
                // that language.
                string strCulture = configFile.SelectSingleNode("/configuration/Installation").Attributes["installedLanguage"].Value;
                CultureInfo culture = new CultureInfo(strCulture);
                System.Threading.Thread.CurrentThread.CurrentUICulture=culture;
                System.Threading.Thread.CurrentThread.CurrentCulture=culture;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new AdminPanel(installPath));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns a path into a form that can be compared. The path goes through Uri.LocalPath and
        /// GetFullPath, trailing slashes are removed, and the result is upper-cased with the
        /// invariant culture. For example "c:\app\" and "C:\APP" both become "C:\APP".
        /// </summary>
        public static string NormalizePath(string path)
        {
            return Path.GetFullPath(new Uri(path).LocalPath)
                       .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       .ToUpperInvariant();
        }

		#region Class members
		/// <summary>
		/// Product install directory passed from Main. It is used for the logger, the user dialogs,
		/// database verification and the options page's Admin.xml lookup.
		/// </summary>
		private string installPath;
		/// <summary>
		/// Set once the server search for the database tab has started, so a later visit to the tab
		/// does not start a second search.
		/// </summary>
		private bool databasePageSetup = false;
		/// <summary>
		/// Static web site folder. When it is non-empty, SetupPrintFolder creates Print\Temp under
		/// it and grants rights there.
		/// </summary>
		public static string WebSitePath = "";
		/// <summary>
		/// Physical folder of the selected virtual directory. Admin.xml is found in the PadFiles
		/// folder beside it, under the same parent.
		/// </summary>
		private string virtualDirectoryPath;
		/// <summary>
		/// Holds the virtual directory and database tables inferred from Admin.xml. It is null
		/// while the directories of a server are still loading, and WriteXML writes nothing then.
		/// </summary>
		private System.Data.DataSet dataset;
	    private ResourceManager resourceManager= new ResourceManager("MibeNo.strings", typeof(AdminPanel).Module.Assembly);
		/// <summary>
		/// Ensures the print folder rights are granted only the first time directories load.
		/// </summary>
		private bool printDirSetup = false;
		/// <summary>
		/// Account name returned by the web service test. It is handed to the user-account dialogs
		/// and kept in settings between runs.
		/// </summary>
		private string aspnetAccountName;
		/// <summary>
		/// Text of the banner currently shown, or an empty string when none is shown. It is saved
		/// on close so the banner comes back on the next start.
		/// </summary>
		private string errorMessage;
		/// <summary>
		/// Stays true until DrawItem has auto-selected the first invalid database it paints.
		/// </summary>
		private bool initialLoad = true;
		/// <summary>
		/// One flag per tab 0..2 telling whether that step passed. ShowBannerMessage and
		/// HideBannerMessage set the flag for the current tab, and the flags are saved
		/// tab-separated in settings.
		/// </summary>
		private bool[] validPages;
		#endregion

        /// <summary>
        /// Shared logger, created in the constructor and closed in AdminPanel_Closing. Entries are
        /// bracketed by StartEntry and EndEntry, and these pairs nest.
        /// </summary>
        public static Logger log;        
        /// <summary>
        /// Framework instance made once per dialog and passed to each validator and edit dialog.
        /// SetFolderPermissions uses it as-is when a validator returns no user name.
        /// </summary>
        private Act.Framework.ActFramework actFramework;

		/// <summary>
		/// Constructor.  
		/// Initializes the user interface with the location of ACT!
		/// </summary>
		/// <param name="path">Path to Act! application</param>
		public AdminPanel(string path)
		{
			// The logger has to exist before any handler runs, because every handler writes to the
			// static log.
			this.installPath = path;
			log = new Logger( this.installPath );
            this.actFramework = new Act.Framework.ActFramework();
            this.databasePageSetup = false;
            this.errorMessage = MibeNo.Properties.Settings.Default.ErrorMessage;
			// The help provider is fetched before InitializeComponent, which does not create it,
			// so this assignment is the one that lasts.
			actHelpProvider = Act.UI.Help.UIHelpManager.GetHelpProvider( this, "50" );
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			// Only managed components are released, and only when called from Dispose rather than
			// from the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initializes the displaying user interface with Server connection available
		/// </summary>
		private void AdminPanel_Load(object sender, EventArgs e)
		{
            // With no saved banner text, the info area is hidden and the form shrinks by its
            // height. This matches the shrink done in HideBannerMessage.
            if(errorMessage == "")
            {
                this.Height -= errorInfoArea.Height;
                errorInfoArea.Hide();
            }
            else
                errorInfoArea.ShowInfoArea(errorMessage);

            // Three flags only: the options tab (index 3) has no entry.
            this.validPages = new bool[3];

            string theBool = MibeNo.Properties.Settings.Default.ValidPages;
            // Saved form is "True\tFalse\tFalse\t". The trailing tab gives a fourth, empty piece,
            // which the loop never reads because it stops at three. A missing or empty setting
            // leaves every step unpassed.
            if (theBool != null && theBool.Length > 0)
            {
                string[] bools = theBool.Split('\t');
                for (int i = 0; i < 3; i++)
                {
                    this.validPages[i] = bool.Parse(bools[i]);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    this.validPages[i] = false;
                }
            }
            this.aspnetAccountName = MibeNo.Properties.Settings.Default.ASPNETUser;

			string userDomain;
			string userName;
			string userPassword;

			// The stored impersonation account is shown read-only. When none is stored there is
			// nothing to test, so the test button is disabled.
			if(RegistryEncryption.GetImpersonatingUserAndPassword(out userDomain, out userName, out userPassword))
			{
				cbDomain.Text = userDomain;
				txtUserName.Text = userName;
				txtPassword.Text = userPassword;
			}
			else
				this.btnTestUser.Enabled = false;

            
            int lastTab = MibeNo.Properties.Settings.Default.LastTab;
            // Reopens the form at the furthest step allowed. If step 0 failed, tabs 1 and 2 are
            // disabled and tab 0 is shown. If step 1 failed, tab 2 is disabled and the saved tab
            // is used only when it is below 2. If only step 2 failed, the saved tab is used as is.
            // When all three passed, the default tab 0 stays selected.
            if (!this.validPages[0])
            {
                this.databasePage.Enabled = false;
                this.userAccountPage.Enabled = false;
                this.tabControl1.SelectedIndex = 0;
            }
            else if (!this.validPages[1])
            {
                this.databasePage.Enabled = false;
                if (lastTab < 2)
                    this.tabControl1.SelectedIndex = lastTab;
                else
                    this.tabControl1.SelectedIndex = 1;
            }
            else if (!this.validPages[2])
                this.tabControl1.SelectedIndex = lastTab;

            // Fills the timeout list and enables or disables the options tab, depending on whether
            // a virtual directory name can be read.
            LoadSessionTimeoutOptions();
		}

        /// <summary>
        /// Handler for clicking the Edit User Account button.
        /// Launches the Edit User Account dialog where the user can
        /// type in user information.
        /// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The current domain, user and password go to the edit dialog. The ASP.NET account
				// found by the web server test is passed too.
				this.Cursor=Cursors.WaitCursor;

				EditUserAccount editDialog = new EditUserAccount( actFramework, this.installPath, this.cbDomain.Text, this.txtUserName.Text, this.txtPassword.Text, this.aspnetAccountName, log );
				DialogResult result = editDialog.ShowDialog(this);

				string userDomain;
				string userName;
				string userPassword;

				// The registry is read again whatever the dialog returned, so the fields always
				// show what is actually stored now.
				if(RegistryEncryption.GetImpersonatingUserAndPassword(out userDomain, out userName, out userPassword))
				{
					cbDomain.Text = userDomain;
					txtUserName.Text = userName;
					txtPassword.Text = userPassword;
				}

				// DialogResult.No means the dialog failed to set the account, so the step-1 banner
				// is shown. OK counts only when an account can now be read back. Then the banner
				// is cleared and the print folder gets rights for the new account.
				if(result == DialogResult.No)
				{
					ShowBannerMessage(resourceManager.GetString("Banner_Page1"));
					this.btnTestUser.Enabled = true;
				}
				else if(result == DialogResult.OK &&
					RegistryEncryption.GetImpersonatingUserAndPassword(out userDomain, out userName, out userPassword))
				{
					HideBannerMessage();
					this.btnTestUser.Enabled = true;
					SetupPrintFolder();
				}

				this.Cursor = Cursors.Default;
				// The stored account is tested again after every edit, on success and on
				// exception, so the database tab's enabled state always follows the latest test.
				this.btnTestUser.PerformClick();
			}
			catch(System.Exception exception)
			{
				this.Cursor = Cursors.Default;
				AdminPanel.log.StartEntry( "EditUserException" );
				AdminPanel.log.AddLog(exception.Message);
				AdminPanel.log.AddLog(exception.StackTrace);
				AdminPanel.log.EndEntry();

				//even in case of an exception it is important to re-test access right
				this.btnTestUser.PerformClick();
			}
		}
		/// <summary>
		/// Guards tab changes. A disabled tab sends the user back to the first step that has not
		/// passed, unless Shift is held. The first entry to the database tab starts the web site
		/// search.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{                        
			if(this.tabControl1.SelectedTab == this.userAccountPage)
			{
				if(!this.userAccountPage.Enabled)
				{
					//If user holds shift key after logging on, the settings are unlocked.
					//This is an undocumented feature.
					if((ModifierKeys & Keys.Shift)== Keys.Shift)
					{
						this.userAccountPage.Enabled = true;
					}
					else
					{
						MessageBox.Show(this, resourceManager.GetString("MustRunTest"), resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						this.tabControl1.SelectedIndex = 0;
					}
				}
			}
			else if(this.tabControl1.SelectedTab == this.databasePage)
			{
				// The server search starts only once, and only when the tab is enabled or Shift is
				// held. The search runs asynchronously and returns through LoadServers.
				if(((ModifierKeys & Keys.Shift) == Keys.Shift || this.databasePage.Enabled) && !this.databasePageSetup)
				{
					this.databasePage.Enabled = true;
                    WebSiteFinder finder = new WebSiteFinder(this.installPath, this);
					finder.FindServers(new LoadVirtualServers(LoadServers));
					this.databasePageSetup = true;
				}
				else if(((ModifierKeys & Keys.Shift) != Keys.Shift) && !this.databasePage.Enabled)
				{
					// The message depends on which step is missing. When step 0 passed, the user
					// account is what is missing, so the form goes to tab 1. Otherwise it goes
					// back to tab 0.
					if(this.validPages[0])
					{
						MessageBox.Show(this, resourceManager.GetString("WindowUserNotSet"), resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						this.tabControl1.SelectedIndex = 1;
					}
					else
					{
						MessageBox.Show(this, resourceManager.GetString("MustRunTest"), resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						this.tabControl1.SelectedIndex = 0;
					}
				}
				else
					this.databasePage.Enabled = true;
			}
			else if ( this.tabControl1.SelectedTab == this.optionsPage )
			{
				if ( !this.optionsPage.Enabled )
				{
					// The virtual directory name is looked up again here, because Admin.xml may
					// have been created after the form loaded. The error is shown only if the tab
					// is still disabled afterwards.
					LoadSessionTimeoutOptions();
					if ( !this.optionsPage.Enabled )
					{
						MessageBox.Show ( this, resourceManager.GetString ( "SessionTimeout.CantLoad" ), 
							resourceManager.GetString ( "AppName" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}


		}
		private void cbVirtualServers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Pending edits for the old server's directory are saved before the dataset is
			// cleared. After that the dataset stays null until LoadDirectories loads the new one.
			this.WriteXML();
			this.lbVirtDir.Items.Clear();
			this.lbDatabases.DataSource = null;
			this.dataset = null;
			this.lblVirtWait.Visible = true;

			ServerListItem item = (ServerListItem) this.cbVirtualServers.Items[this.cbVirtualServers.SelectedIndex];
			if(item != null)
			{
				this.progressBar1.Visible = true;
                WebSiteFinder finder = new WebSiteFinder(this.installPath, this);
				// The directory search reports through two callbacks: UpdateProgressBar during the
				// scan and LoadDirectories at the end. Both may arrive from another thread.
				finder.FindDirectories(item.ID, new ProgressBarCallBack(UpdateProgressBar), new LoadVirtualDirectories(LoadDirectories));
			}
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void lbVirtDir_SelectedIndexChanged(object sender, EventArgs e)
		{

			//Select Index = -1 it is not selected;
			if(this.lbVirtDir.SelectedItems.Count == 0)
				this.btnAdd.Enabled = false;
			else
				this.btnAdd.Enabled = true;

			
			// Shows only the databases of the selected virtual directory. Nothing is filtered
			// until the dataset has a second, database table.
			if(this.btnAdd.Enabled)
			{
				try
				{
					string virtualDirName = this.lbVirtDir.Text;
					if(this.dataset.Tables.Count > 1)
					{
						DataView view = new DataView (this.dataset.Tables[1]);
						// The filter follows the relation to the parent virtual directory row.
						// Quotes are doubled, so a directory named O'Brien becomes 'O''Brien' in
						// the filter text.
						view.RowFilter = "parent.name='" + virtualDirName.Replace("'", "''") + "'";
						view.Sort = "dbName";
						if(view.Count > 0)
						{
							this.lbDatabases.Enabled = true;
							this.lblDatabaseHeader.Enabled = true;
							this.lblHostHeader.Enabled = true;
							this.noDatabaseMessage.Visible = false;
						}
						else
						{
							// No databases under this directory: the list is greyed out and the
							// "no databases" message is shown in its place.
							this.btnRemove.Enabled = false;
							this.noDatabaseMessage.Visible = true;
							this.lbDatabases.Enabled = false;
							this.lblDatabaseHeader.Enabled = false;
							this.lblHostHeader.Enabled = false;
						}

						// The list is bound to the filtered view, so row deletes and edits made
						// through the list go straight to the shared dataset.
						this.lbDatabases.DataSource = view;
					}
				}
				catch(Exception)
				{
				}
			}

			// The browse button follows how many rows the current view holds.
			if(this.lbDatabases.Items.Count > 0)
			{
				this.btnTest.Enabled = true;
			}
			else
			{
				this.btnTest.Enabled = false;
			}
		}
		/// <summary>
		/// Paints one row in two equal columns: database name on the left and host on the right.
		/// For a 300-pixel-wide row each column is 150 pixels. Every exception is swallowed, so a
		/// row that fails to draw is simply skipped.
		/// </summary>
		private void lbDatabases_DrawItem(object sender, DrawItemEventArgs e)
		{
			try
			{
				// Column 0 is the database name and column 1 the host, in the order the inferred
				// schema gives them.
				DataRowView dataRow = (DataRowView)lbDatabases.Items[e.Index];
				string text = dataRow[0].ToString();
				string host = dataRow[1].ToString();
				Graphics g = e.Graphics;
				int halfWidth = e.Bounds.Width / 2;
				// The icon is a square as tall as the row.
				int iconSize = e.Bounds.Height;

				// The icon is loaded from the assembly's embedded resources each time a row is
				// drawn. If the resource is missing, no icon is drawn.
				System.IO.Stream iconStream = typeof(AdminPanel).Module.Assembly.GetManifestResourceStream("MibeNo.decline.ico");                
				Icon icoDecline = null;
				if (iconStream != null)
				{
					icoDecline = new Icon(iconStream);
				}
				Rectangle upper = new Rectangle(e.Bounds.X, e.Bounds.Y, halfWidth, e.Bounds.Height);
				Rectangle lower = new Rectangle(halfWidth, e.Bounds.Y, halfWidth - 1, e.Bounds.Height);

            
				if(e.Index == lbDatabases.SelectedIndices[0])
				{
					g.FillRectangle(SystemBrushes.Highlight, e.Bounds);
					g.DrawRectangle(SystemPens.WindowText, upper);
					g.DrawRectangle(SystemPens.WindowText, lower);

					//draw icon if database is invalid
					if(icoDecline != null && dataRow["valid"].ToString() == bool.FalseString)
					{

						Rectangle iconBounds = new Rectangle(e.Bounds.X, e.Bounds.Y, iconSize, iconSize);
						g.DrawIcon(icoDecline, iconBounds);

						//adjust upper rectangle to accomodate icon
						upper = new Rectangle(e.Bounds.X + iconSize, e.Bounds.Y, halfWidth - iconSize, e.Bounds.Height);
					}

					g.DrawString(text, Font, SystemBrushes.HighlightText, upper);
					g.DrawString(host, Font, SystemBrushes.HighlightText, lower);
				}
				else
				{
					g.FillRectangle(SystemBrushes.Window, e.Bounds);
					g.DrawRectangle(SystemPens.WindowText, upper);
					g.DrawRectangle(SystemPens.WindowText, lower);

					//draw icon if database is invalid
					if(icoDecline != null && dataRow["valid"].ToString() == bool.FalseString)
					{
						Rectangle iconBounds = new Rectangle(e.Bounds.X, e.Bounds.Y, iconSize, iconSize);
						g.DrawIcon(icoDecline, iconBounds);

						//adjust upper rectangle to accomodate icon
						upper = new Rectangle(e.Bounds.X + iconSize, e.Bounds.Y, halfWidth - iconSize, e.Bounds.Height);
					}

					g.DrawString(text, Font, SystemBrushes.WindowText, upper);
					g.DrawString(host, Font, SystemBrushes.WindowText, lower);
				}           
            
				// On the first paint, the first invalid row painted gets selected, to point the
				// user at it. After that the flag is cleared and no further rows are
				// auto-selected.
				if(this.initialLoad)
				{
					//see if there's a database to hilight
					string valid = dataRow["valid"].ToString();
					if(valid != null && valid != "" && bool.Parse(valid) == false)
					{
						lbDatabases.SelectedIndex = e.Index;

						//can't have this in SelectedIndexChanged because of the Graphics argument.
						this.initialLoad = false;
					}
				}
			}
			catch(Exception)
			{
			}
		}
		private void lbDatabases_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Repaints all rows so the highlight follows the new selection. The remove,
			// test-database and browse buttons need a selection.
			this.lbDatabases.Invalidate();
			this.btnRemove.Enabled = this.lbDatabases.SelectedItems.Count > 0;
			this.btnTestDB.Enabled = this.lbDatabases.SelectedItems.Count > 0;

			this.btnTest.Enabled = this.lbDatabases.SelectedItems.Count > 0;
		}
		/// <summary>
		/// Adds the database named by a chosen file. The steps are: duplicate check, logon
		/// validation, folder rights, access test, then adding the row. If the logon is not a
		/// success, nothing is added.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{

			if(DialogResult.OK == this.openFileDialog1.ShowDialog())
			{
				string padFilename = this.openFileDialog1.FileName;
				Act.Framework.PADFile pad = new Act.Framework.PADFile();
				pad.OpenPAD(padFilename);

				// A duplicate is rejected before any logon prompt. The message names the database,
				// the host and the current virtual directory.
				if(this.DoesDBAlreadyExist(padFilename))
				{	
					string text = string.Format(resourceManager.GetString("DuplicateDatabaseAddAttempted"), pad.DatabaseName, pad.Host, this.lbVirtDir.Text);
					MessageBox.Show(this, text, resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					UserValidator validator = new UserValidator( actFramework, this );
					string username;
					string password;
					switch (validator.Validate(true, pad.Host, pad.DatabaseName, out username, out password))
					{
						case LogonResult.Success:
							// Rights are granted before the test, so the test checks access with
							// the new rights in place. The row is added whether the test passed or
							// not, and the result is stored in its valid column.
							this.SetFolderPermissions (pad, username, password);
							bool valid = this.TestDatabase( pad.Host, pad.DatabaseName, username, password);
							this.AddDb(pad.Host, pad.DatabaseName, valid);
							break;
						default:
							break;
					}
                }
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			DataRowView dataRow = (DataRowView)this.lbDatabases.SelectedItem;
			string text = dataRow["dbName"].ToString();
			string host = dataRow["dbHost"].ToString();

			UserValidator validator = new UserValidator( actFramework, this );
			string username;
			string password;

			// Anything but InvalidLogon lets the removal go on.
			LogonResult result = validator.Validate(false, host, text, out username, out password);
			if(result != LogonResult.InvalidLogon)
			{

				// The confirmation dialog can be turned off in settings, and then the row is
				// deleted at once.
				if(MibeNo.Properties.Settings.Default.ShowRemoveDlg)
				{
					RemoveDB dialog = new RemoveDB( actFramework );
					if(dialog.ShowDialog() == DialogResult.OK)
					{
						// Delete only marks the row. WriteXML calls AcceptChanges and then writes
						// the file, so the removal reaches Admin.xml on the next save.
						dataRow.Delete();
					}
				}
				else
				{
					dataRow.Delete();
				}
			
				if(this.lbDatabases.Items.Count == 0)
					this.btnTest.Enabled = false;
			}
		}

		/// <summary>
		/// Opens the selected virtual directory's default page in the browser. The port is taken
		/// from the first IIS web server entry that has ServerBindings.
		/// </summary>
		private void btnTest_Click(object sender, System.EventArgs e)
		{
			if(this.lbVirtDir.Text != null && this.lbVirtDir.Text != "")
			{
				string port = "";

				//get web server port
				DirectoryEntry w3svc = new DirectoryEntry("IIS://localhost/W3SVC");
				foreach (DirectoryEntry entry in w3svc.Children)
				{
					if(entry.SchemaClassName.ToLower().Equals("iiswebserver"))
					{
						PropertyValueCollection bindings = entry.Properties["ServerBindings"];
						if(bindings != null && bindings.Value != null)
						{
							port = GetPort(bindings.Value);
							port = port == "80" ? "/" : ":" + port + "/";
							break;
						}
					}
				}

				string url = "http://localhost" + port + this.lbVirtDir.Text + "/default.aspx";
				try
				{
					// Pending edits are saved first, so the page sees the current database list.
					WriteXML();
					Process.Start( url );
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Calls the ASP.NET validation service to learn the account the web site runs under. Tab 1
		/// is unlocked only when a name comes back and the registry does not report the conflicting
		/// server extension. Any other result disables tabs 1 and 2.
		/// </summary>
		private void btnTestWebServer_Click(object sender, EventArgs e)
		{
			bool goodAclInstall = false;
			this.Cursor = Cursors.WaitCursor;
            try
            {
                log.StartEntry("TestWebServer");
                log.AddLog("Creating validation service...");
                // GetService throws PlatformNotSupportedException when the IIS metabase cannot be
                // read on OS major version 6 or later. The outer catch reports this with its own
                // message.
                MibeNo.localhost.ValidateAFWServer service = GetService();

                try
                {
                    log.AddLog("Call ValidateUser()");
                    this.aspnetAccountName = service.ValidateUser();
                    log.AddLog("Call successfull.  ASP.NET account name: " + this.aspnetAccountName);
                }
                catch (WebException ex)
                {
                    this.Cursor = Cursors.Default;

                    log.StartEntry("WebException");
                    // ConnectFailure means no web site answered. On OS major version 6 an extra
                    // hint about starting the web site is added.
                    if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        log.AddLog("WebExceptionStatus.ConnectFailure");
                        log.AddLog(ex.Message, "Message");
                        if (ex.Response != null)
                            log.AddLog(ex.Response.ToString(), "Response");
                        log.AddLog(ex.StackTrace, "StackTrace");

                        string message = this.resourceManager.GetString("WebSiteNotRunning");
                        int versionTest = System.Environment.OSVersion.Version.Major;
                        if (versionTest == 6)
                            message += "\n\n" + resourceManager.GetString("StartWebsite");

                        MessageBox.Show(this, message, resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ShowBannerMessage(resourceManager.GetString("Banner_Page0"));
                        log.EndEntry();
                        log.EndEntry();

                        return;
                    }
                    else if (ex.Status == WebExceptionStatus.ProtocolError)
                    {
                        log.AddLog("WebExceptionStatus.ProtocolError");
                        log.AddLog(ex.Message, "Message");
                        if (ex.Response != null)
                            log.AddLog(ex.Response.ToString(), "Response");
                        log.AddLog(ex.StackTrace, "StackTrace");

                        // A 401 reply is treated like the installed-extension case found through
                        // the registry below. Both show the same warning and leave the step
                        // failed.
                        if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            log.AddLog("************** Status code is \"Unauthorized\" treating as Sharepoint installed error. *******************");
                            MessageBox.Show(this, resourceManager.GetString("SharepointInstalled"), resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goodAclInstall = false;
                            HideBannerMessage();
                            log.EndEntry();
                            log.EndEntry();
                            return;
                        }
                        else if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound)
                        {
                            // Other HTTP errors clear the account name, which leads to the
                            // missing-account message below.
                            this.aspnetAccountName = "";
                        }
                        else
                        {
                            this.aspnetAccountName = "";
                        }
                    }
                    else
                    {
                        log.AddLog("Unexpected error");
                        log.AddLog(ex.Message, "Message");
                        if (ex.Response != null)
                            log.AddLog(ex.Response.ToString(), "Response");
                        log.AddLog(ex.StackTrace, "StackTrace");
                        log.EndEntry();
                        // Unexpected web errors are rethrown into the outer catch, which shows the
                        // FailedToTestWebServer text.
                        throw ex;
                    }
                }
                catch (System.InvalidOperationException exception)
                {
                    // The service's error text is searched for an HTML title. The 7 skipped
                    // characters are the length of "<title>". Only a title equal to the
                    // ConfigurationError resource is accepted.
                    int firstChar = exception.Message.IndexOf("<title>");
                    int lastChar = exception.Message.IndexOf("</title>", firstChar);
                    if (exception.Message.Substring(firstChar + 7, lastChar - firstChar - 7) == resourceManager.GetString("ConfigurationError"))
                    {
                        //Hack Alert!!!!
                        //When this call fails with parser error(configuration error), we don't get this.aspnetAccountName.
                        //We will assume this is because Brametor has been set up as default site(root), and we will skip modification of 
                        //PAD file and printing temp folder setting.  All users in ASPNET group will get required permissions.
                        this.aspnetAccountName = System.Environment.MachineName + "\\ASPNET";
                        log.AddLog("Call failed with ConfigurationError.  Brametor must be set as default path.  Treating as success.  ASP.NET account name: " + this.aspnetAccountName);
                        log.StartEntry("InvalidOperationException");
                        log.AddLog(exception.Message);
                        log.AddLog(exception.StackTrace);
                        log.EndEntry();
                    }
                    else
                    {
                        log.StartEntry("InvalidOperationException");
                        log.AddLog(exception.Message, "Message");
                        log.AddLog(exception.StackTrace, "StackTrace");
                        log.EndEntry();
                        throw exception;
                    }

                }

                // An empty name covers both the 404 and other HTTP error paths above and a service
                // that returned nothing.
                if (this.aspnetAccountName == null || this.aspnetAccountName == "")
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(this, resourceManager.GetString("MissingASPNETAccount"), resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ShowBannerMessage(resourceManager.GetString("Banner_Page0"));
                }
                else
                {
                    goodAclInstall = true;
                    //Check Sharepoint 2007 registry flag
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Shared Tools\\Web Server Extensions\\6.0");
                    if (key != null)
                    {
                        object registryEntry = key.GetValue("SharePoint", null);
                        if (registryEntry != null && registryEntry.ToString() == "Installed")
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(this, resourceManager.GetString("SharepointInstalled"), resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goodAclInstall = false;

                            log.StartEntry("SharepointFound");
                            log.AddLog("Key: SOFTWARE\\Microsoft\\Shared Tools\\Web Server Extensions\\6.0\\SharePoint is Equal to Installed.");
                            log.EndEntry();

                            HideBannerMessage();
                            log.EndEntry();
                            return;
                        }
                    }

                }
            }
            catch(PlatformNotSupportedException ex)
            {
                log.StartEntry("Exception");
                log.AddLog(ex.Message, "Message");
                log.AddLog(ex.StackTrace, "StackTrace");
                log.EndEntry();

                this.Cursor = Cursors.Default;
                MessageBox.Show(this, ex.Message, resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ShowBannerMessage(resourceManager.GetString("Banner_Page0"));                
            }
            catch (Exception ex)
            {
                log.StartEntry("Exception");
                log.AddLog(ex.Message, "Message");
                log.AddLog(ex.StackTrace, "StackTrace");
                log.EndEntry();

                this.Cursor = Cursors.Default;
                MessageBox.Show(this, string.Format(resourceManager.GetString("FailedToTestWebServer"), ex.Message), resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ShowBannerMessage(resourceManager.GetString("Banner_Page0"));
            }
            finally
            {
                // Closes the TestWebServer entry opened at the start, whichever path was taken.
                log.EndEntry();
            }

            this.Cursor = Cursors.Default;
            if (goodAclInstall)
            {
                string successMessage = resourceManager.GetString("Success");
                try
                {
                    // Failing to detect the OS type only costs the extra workstation note. The
                    // success message is still shown.
                    if (OSHelper.IsOSWorkstation())
                        successMessage += "\n" + resourceManager.GetString("NonServerOSMsg");
                }
                catch (Exception ex)
                {
                    log.StartEntry("Exception");
                    log.AddLog(ex.Message, "Message");
                    log.AddLog(ex.StackTrace, "StackTrace");
                    log.EndEntry();
                }

                MessageBox.Show(this, successMessage, resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                HideBannerMessage();
                // Success unlocks only tab 1. The database tab stays as it was until the user
                // account test passes.
                this.userAccountPage.Enabled = true;
            }
            else
            {
                this.userAccountPage.Enabled = false;
                this.databasePage.Enabled = false;
            }
		}


		/// <summary>
		/// Saves the account name, the banner, the step flags and the current tab to user settings.
		/// AdminPanel_Load reads them back.
		/// </summary>
		private void AdminPanel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MibeNo.Properties.Settings.Default.ASPNETUser = this.aspnetAccountName;
            MibeNo.Properties.Settings.Default.ErrorMessage = this.errorMessage;
            StringBuilder sb = new StringBuilder();
            foreach(bool b in this.validPages)
            {
                sb.Append(b.ToString());
                sb.Append("\t");
            }
            MibeNo.Properties.Settings.Default.ValidPages = sb.ToString();
            MibeNo.Properties.Settings.Default.LastTab = tabControl1.SelectedIndex;
            MibeNo.Properties.Settings.Default.Save();
            // The wait label is visible while directories are loading and the dataset is null, so
            // Admin.xml is written only when a list is actually loaded.
            if(!this.lblVirtWait.Visible)
            {
                this.WriteXML();
            }
            // The logger is closed last, because WriteXML and the settings save above may still
            // need it.
            AdminPanel.log.CloseLogger();
		}

		private void btnTestUser_Click(object sender, System.EventArgs e)
		{
			log.StartEntry("TestUser");
			try
			{
				// A throwaway edit dialog is built only to run its TestUser check with the values
				// now shown.
				EditUserAccount dialog = new EditUserAccount( actFramework, this.installPath, this.cbDomain.Text, this.txtUserName.Text,
					this.txtPassword.Text, this.aspnetAccountName, log );
                // A failed test locks the database tab and shows the step-1 banner but keeps the
                // test button enabled so it can be retried. An exception locks the tab without any
                // banner.
                if(dialog.TestUser(this) == false)
				{
                    this.databasePage.Enabled = false;
					this.btnTestUser.Enabled = true;
					ShowBannerMessage(resourceManager.GetString("Banner_Page1"));
				}
				else
				{
					this.databasePage.Enabled = true;
					HideBannerMessage();
				}
			}
			catch(Exception exception)
			{
				log.StartEntry("Exception");
				log.AddLog(exception.Message, "Message");
				log.AddLog(exception.StackTrace, "StackTrace");
				log.EndEntry();

				this.databasePage.Enabled = false;
            }
            finally
            {
                log.EndEntry();
            }
        }

		/// <summary>
		/// Updates the progress bar.
		/// </summary>
		/// <param name="step">0 means clear the progress bar</param>
		private void UpdateProgressBar(int step)
		{
			// A step of 0 resets the bar, and any other value adds that much to it.
			if(step == 0)
				this.progressBar1.Value = 0;
			else
				this.progressBar1.Increment(step);
		}

		/// <summary>
		/// Loads the available servers from IIS into the combo box.
		/// Thread-safe.
		/// </summary>
		/// <param name="servers">Array of the servers</param>
		private void LoadServers(ServerListItem[] servers)
		{
			// The server search calls back from a worker thread. The call is marshalled to the UI
			// thread and then returns, so the list is filled only on the UI thread.
			if(this.cbVirtualServers.InvokeRequired)
			{
				LoadServersCallBack theDelegate = new LoadServersCallBack(LoadServers);
				this.Invoke(theDelegate, new object[] {servers});
				return;
			}

			this.cbVirtualServers.Items.Clear();
			foreach(ServerListItem item in servers)
			{
				this.cbVirtualServers.Items.Add(item);
			}
			// Selecting the first server raises cbVirtualServers_SelectedIndexChanged, which
			// starts the directory search for it. An empty server array makes this assignment
			// throw.
			this.cbVirtualServers.SelectedIndex = 0;
		}

		/// <summary>
		/// Loads all the virtual directories of a server into the list box.
		/// Thread-safe.
		/// </summary>
		/// <param name="directories">Array of virtual directories</param>
		private void LoadDirectories (string path, string[] directories)
		{
			// Like LoadServers, this may run on a worker thread and is marshalled to the UI thread
			// first.
			if(this.lbVirtDir.InvokeRequired)
			{
				LoadDirectoriesCallBack theDelegate = new LoadDirectoriesCallBack(LoadDirectories);
				this.Invoke(theDelegate, new object[] {path, directories});
				return;
			}

			this.lblVirtWait.Visible = false;
			this.progressBar1.Visible = false;

			foreach(string directory in directories)
			{
				this.lbVirtDir.Items.Add(directory);
			}

			if(this.lbVirtDir.Items.Count > 0)
			{
				// The path and dataset are set before selecting index 0, because selecting raises
				// lbVirtDir_SelectedIndexChanged, which reads the dataset.
				this.virtualDirectoryPath = path;
				this.ReadAdminXml();
				this.lbVirtDir.SelectedIndex = 0;
                if (!this.printDirSetup)
                {
                    this.SetupPrintFolder();
                    this.printDirSetup = true;
                }
            }
			else
			{
				// With no directories, the path and dataset are left unset, and WriteXML keeps
				// doing nothing.
				this.btnAdd.Enabled = false;
			}
		}
		/// <summary>
		/// Loads Admin.xml from the PadFiles folder beside the virtual directory's folder. For
		/// example, "C:\Site\Web" maps to "C:\Site\PadFiles\Admin.xml". If the file is absent it is
		/// built from the embedded template and the method calls itself to load the new file.
		/// </summary>
		private void ReadAdminXml()
		{
			DirectoryInfo dir = new DirectoryInfo(this.virtualDirectoryPath);
			string adminXml = dir.Parent.FullName + "\\PadFiles\\Admin.xml";

			XmlDataDocument xmlDoc = null;
			if(File.Exists(adminXml))
			{
				bool changes = false;
				XmlDocument doc = new XmlDocument();
				doc.Load(adminXml);
				XmlNodeList elements = doc.SelectNodes("VirtualDirectoryStore/virtualDirectory/database");
				if(elements != null)
				{
					foreach(XmlNode element in elements)
					{
						// Older files may lack the valid attribute. Missing ones are filled in as
						// True and saved back, so the inferred schema always has a valid column.
						if(element.Attributes["valid"] == null)
						{
							XmlAttribute a = doc.CreateAttribute("valid");
							a.Value = true.ToString();
							element.Attributes.Append(a);
							changes = true;
						}
					}
				}
				if(changes)
					doc.Save(adminXml);

                // The schema is inferred from the file itself. When the file holds no database
                // element there is only one table, and AddDb then goes through AddInitialDatabase.
                System.Data.DataSet sampleDataSet = new System.Data.DataSet ( "Admin" );
                sampleDataSet.InferXmlSchema(adminXml, null);
				xmlDoc = new XmlDataDocument(sampleDataSet);
				xmlDoc.Load(adminXml);
			}
			
			//still nothing loaded, create one from embedded file
			if(xmlDoc == null)
			{
				string filename = "MibeNo.Admin.xml";				
                System.IO.Stream resource = typeof(AdminPanel).Module.Assembly.GetManifestResourceStream(filename);
                XmlDocument doc = new XmlDocument();
                doc.Load(resource);
                // The template gets one virtualDirectory element, with no databases, for each
                // directory now listed.
                foreach(object o in this.lbVirtDir.Items)
                {
                    XmlNode element = doc.CreateNode(XmlNodeType.Element, "virtualDirectory", "");
                    XmlAttribute theAttr = doc.CreateAttribute("name");
                    theAttr.Value = (string)o;
                    element.Attributes.Append(theAttr);
                    doc.DocumentElement.AppendChild(element);
                }

                doc.Save(adminXml);

                // The second call finds the file just saved and loads it, so the recursion ends
                // after one level.
                ReadAdminXml();
                             
                return;
            }
            
            this.dataset = xmlDoc.DataSet;            
		}

        /// <summary>
        /// Checks the chosen file's database against the rows now in the list, ignoring case for
        /// both name and host. The list is bound to the filtered view, so only the current virtual
        /// directory's databases are compared.
        /// </summary>
        private bool DoesDBAlreadyExist(string padFilename)
		{
			bool isDuplicate = false;
			Act.Framework.PADFile pad = new Act.Framework.PADFile();
			pad.OpenPAD(padFilename);

			string padName = pad.DatabaseName.ToLower();
			string padHost = pad.Host.ToLower();

			foreach(DataRowView drv in this.lbDatabases.Items)
			{
				string dbName = drv[0].ToString().ToLower();
				string dbHost = drv[1].ToString().ToLower();

				if(dbName == padName && dbHost == padHost)
				{
					isDuplicate = true;
					break;
				}
			}

			return isDuplicate;
		}
		/// <summary>
		/// Adds a database row under the current virtual directory, creating the directory row if
		/// needed. When the dataset has no database table yet, the database is written straight
		/// into the XML and then reloaded.
		/// </summary>
		private void AddDb(string dbHost, string dbName, bool valid)
		{
			this.noDatabaseMessage.Visible = false;
			string virtualDirName = this.lbVirtDir.Text;
			// Quotes are doubled the same way as in the view filter.
			DataRow[] virtualDirs = this.dataset.Tables[0].Select("name='" + virtualDirName.Replace("'", "''") + "'");
			DataRow virtualDir = null;
			if(virtualDirs.Length == 0)
			{
				virtualDir = this.dataset.Tables[0].NewRow();
				virtualDir["name"] = virtualDirName;
				virtualDir.EndEdit();
				this.dataset.Tables[0].Rows.Add(virtualDir);
			}
			else
			{
				virtualDir = virtualDirs[0];
			}

			if(this.dataset.Tables.Count > 1)
			{
				DataRow db = this.dataset.Tables[1].NewRow();
				db["dbName"] = dbName;
				db["dbHost"] = dbHost;
				
				//mark that we don't trust this setting
				db["valid"] = valid.ToString();					

				db.EndEdit();

				// The parent link is what lets the "parent.name" filter in
				// lbVirtDir_SelectedIndexChanged find this row.
				db.SetParentRow(virtualDir);

				this.dataset.Tables[1].Rows.Add(db);
			}
			else
			{
				// This branch runs only while no database table exists yet, that is, when the
				// first database is added. Only then is an IIS reset offered.
				AddInitialDatabase(dbName, dbHost, valid);
                
                ModifyAPFWOutlookSrvcWebConfig();
			}
			// Called directly with null event args to refresh the button states for the new row.
			this.lbDatabases_SelectedIndexChanged(this, null);
		}

		/// <summary>
		/// Adds the first database by editing Admin.xml directly, because the schema inferred
		/// earlier has no table to add it to. The reload then infers a schema that includes the
		/// database table.
		/// </summary>
		private void AddInitialDatabase(string dbName, string dbHost, bool valid)
		{
			DirectoryInfo dir = new DirectoryInfo(this.virtualDirectoryPath);
			string adminXml = dir.Parent.FullName + "\\PadFiles\\Admin.xml";

			XmlDocument doc = new XmlDocument();
			doc.Load(adminXml);

			XmlNodeList elements = doc.DocumentElement.SelectNodes("virtualDirectory");
			XmlNode node = null;
			foreach(XmlNode item in elements)
			{
				// Directory names are compared ignoring case. If no element matches, nothing is
				// written.
				if(item.Attributes.GetNamedItem("name").Value.ToLower() == this.lbVirtDir.Text.ToLower())
				{
					node = item;
					break;
				}
			}

			if(node != null)
			{
				XmlNode element = doc.CreateNode(XmlNodeType.Element, "database", "");
				XmlAttribute attrName = doc.CreateAttribute("dbName");
				attrName.Value = dbName;
				element.Attributes.Append(attrName);
				attrName = doc.CreateAttribute("dbHost");
				attrName.Value = dbHost;
				element.Attributes.Append(attrName);
				attrName = doc.CreateAttribute("valid");
				attrName.Value = valid.ToString();
				element.Attributes.Append(attrName);
				node.AppendChild(element);

				doc.Save(adminXml);

				this.ReadAdminXml();
				// The directory handler is called again to rebind the list to a view over the
				// newly loaded dataset.
				this.lbVirtDir_SelectedIndexChanged(null, null);
			}
		}

		private void WriteXML()
		{
			if(this.dataset != null)
			{
				// AcceptChanges first commits rows marked deleted, so WriteXml leaves them out of
				// the file.
				this.dataset.AcceptChanges();
				DirectoryInfo dir = new DirectoryInfo(this.virtualDirectoryPath);
				string file = dir.Parent.FullName + "\\PadFiles\\Admin.xml";
				this.dataset.WriteXml(file);
			}
		}
        
		/// <summary>
		/// Grants the impersonated Windows account rights on the database's folders. With no user
		/// name the shared framework is used. Otherwise the method logs on as the given user, and
		/// gives up silently if the logon fails.
		/// </summary>
		private void SetFolderPermissions(Act.Framework.PADFile padFile, string username, string password)
		{
			this.Cursor = Cursors.WaitCursor;
            Act.Framework.ActFramework authenticatedFramework = null;

			if(username == null)
				//validate as got against the IIS
				authenticatedFramework = actFramework;
			else
			{
				//validate as the given user
				try
				{
                    authenticatedFramework = new Act.Framework.ActFramework();
                    authenticatedFramework.LogOn(username, password, padFile.Host, padFile.DatabaseName);
                    if (authenticatedFramework.IsLoggedOn == false)
                        authenticatedFramework = null;
				}
				catch(Exception)
				{
				}
			}

            if (authenticatedFramework != null)
			{
				try
				{
                    AdminHelperClass helper = new AdminHelperClass ();
                    
                    // set permission for this user
                    string networkDomain = this.cbDomain.Text;
				    string networkUserName = this.txtUserName.Text;            
                    string aspnetThisUser = networkDomain + "\\" + networkUserName; 
                
                    // Define and then call just the system directory for Win2K3/WS2k3
                    if (System.Environment.OSVersion.Version.Major >= 5 
                                                         && System.Environment.OSVersion.Version.Minor >= 2 )
                    {
                        string systemDir = System.Environment.SystemDirectory + "\\Inetsrv";

                        // The Inetsrv folder under the system directory gets read-only access,
                        // leaving its inheritance untouched.
                        AddPermission (systemDir, aspnetThisUser, true);
                    }

                    // set permissions
                    string parameter;                	
					// The workgroup root gets Read and Write. Each folder below also loses its
					// inherited rules, which are copied in as explicit ones.
					AddPermission(authenticatedFramework.SupplementalFileManager.Workgroup.Path, aspnetThisUser);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Attachment, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Resource, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Report, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Scratchpad, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Support, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Clipart, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.ImportExport, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);                    

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.MyADSIQueryFiles, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					// Two more supplemental folder types, given by their numeric enum values, get
					// the same treatment as the named ones.
					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath((Act.Framework.SupplementalFiles.SupplementalType)3, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					parameter = authenticatedFramework.SupplementalFileManager.Workgroup.GetTypePath((Act.Framework.SupplementalFiles.SupplementalType)19, true);
					SetFolderAndSubFolderPermissions(parameter, aspnetThisUser, helper);

					// add permissions to the Document folder
					string documentFolderPath = Path.GetDirectoryName(authenticatedFramework.Preferences.PreferenceStorageProvider.GetPreferenceFilePath() );
					SetFolderAndSubFolderPermissions(documentFolderPath, aspnetThisUser, helper);

					// Only a framework logged on here is logged off. The shared one stays logged
					// on for later use.
					if (authenticatedFramework != actFramework) // If not that created first time user clicks test.
						authenticatedFramework.LogOff();
				}
				catch(Exception)
                {
				}
			}

			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// Calls AddPermission with Read and Write and inheritance protection. Subfolders and files
		/// get the rights through the inherit flags, and the helper is not used.
		/// </summary>
		private void SetFolderAndSubFolderPermissions(string path, string user, AdminHelperClass helper )
		{
			AddPermission(path, user);
		}
        
        // Print folder needs to get setup separately from SetFolderPermissions.
		private void SetupPrintFolder()
		{
			// set permission for this user
			string networkDomain	= this.cbDomain.Text;
			string networkUserName	= this.txtUserName.Text;            
			string aspnetThisUser   = networkDomain + "\\" + networkUserName; 

			// Nothing happens until WebSitePath has been set.
			if (WebSitePath.Length > 0)
			{
				string printFolder = Path.Combine(WebSitePath, @"Print\Temp");

				// Create the print folder if it doesn't exist.
				if(!Directory.Exists(printFolder))
					Directory.CreateDirectory(printFolder);

				AdminHelperClass helper = new AdminHelperClass();
				AddPermission(printFolder, aspnetThisUser);
			}                       
		}

        /// <summary>
        /// Shows a step's error banner and marks the current tab's step as failed. On tab 0 this
        /// also locks tabs 1 and 2, and on tab 1 it locks tab 2.
        /// </summary>
        private void ShowBannerMessage(string message)
		{
            this.errorMessage = message;

            // The collapsed state is read before showing, so the form grows only once even if the
            // banner is shown several times in a row.
            bool expand = this.errorInfoArea.CurrentDisplayStatus == Act.Shared.Windows.Forms.HidingInfoArea.DisplayStatus.Collapsed;
            
            this.errorInfoArea.ShowInfoArea(message);

            if(expand)
                this.Height += errorInfoArea.Height;

            // validPages has three entries, so this line assumes a tab index from 0 to 2.
            this.validPages[tabControl1.SelectedIndex] = false;
            if (this.tabControl1.SelectedIndex == 0)
            {
                this.userAccountPage.Enabled = false;
                this.databasePage.Enabled = false;
            }
            else if (this.tabControl1.SelectedIndex == 1)
            {
                this.databasePage.Enabled = false;
            }
		}
		/// <summary>
		/// Marks the current tab's step as passed and unlocks the tab it guards. The banner is
		/// hidden only if it shows this tab's own text. For example, on tab 1 a "Banner_Page0"
		/// banner stays visible.
		/// </summary>
		private void HideBannerMessage()
		{
            if(this.errorMessage == this.resourceManager.GetString("Banner_Page" + tabControl1.SelectedIndex))
            {
                this.errorMessage = "";
                this.Height -= errorInfoArea.Height;
                errorInfoArea.Hide();
            }
            this.validPages[tabControl1.SelectedIndex] = true;
            switch(tabControl1.SelectedIndex)
			{
				case 0:
					this.userAccountPage.Enabled = true;
					break;
				case 1:
					this.databasePage.Enabled = true;
					break;
				case 2:
					break;
			}
        }

		/// <summary>
		/// Fills the timeout list with 15 choices, from 20 minutes to 12 hours, in a fixed order.
		/// It then selects the one matching the sessionState timeout in the virtual directory's
		/// web.config. If no name is found the options tab is disabled.
		/// </summary>
		private void LoadSessionTimeoutOptions()
		{
			// Load drop down list with options

			this.cbSessionTimeout.Items.Clear();
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.20Minutes" ), 20) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.30Minutes" ), 30) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.45Minutes" ), 45) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.1Hour" ), 60) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.2Hours" ), 120) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.3Hours" ), 180) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.4Hours" ), 240) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.5Hours" ), 300) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.6Hours" ), 360) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.7Hours" ), 420) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.8Hours" ), 480) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.9Hours" ), 540) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.10Hours" ), 600) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.11Hours" ), 660) );
			this.cbSessionTimeout.Items.Add ( new SessionTimeoutItem(resourceManager.GetString ( "SessionTimeout.12Hours" ), 720) );

			// Index 0, 20 minutes, stays selected when the config holds no readable timeout.
			this.cbSessionTimeout.SelectedIndex = 0;

			// Grab current value
			string vdir = this.GetVirtualDirName();
			if ( vdir != String.Empty )
			{
				this.optionsPage.Enabled = true;

                // The name from GetVirtualDirName starts with "/", which is the form
                // OpenWebConfiguration takes for a virtual path on the default site.
                System.Configuration.Configuration theConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration (vdir );

                if(theConfig != null)
                {
                    System.Configuration.ConfigurationSectionGroup theGroup = theConfig.SectionGroups["system.web"];
                    if(theGroup != null)
                    {
                        System.Configuration.ConfigurationSection theSection = theGroup.Sections["sessionState"];
                        if(theSection != null)
                        {
                            System.Configuration.PropertyInformation theProp = theSection.ElementInformation.Properties["timeout"];
                            if (theProp != null && theProp.Value is TimeSpan )
                            {
                                TimeSpan time2 = (TimeSpan)theProp.Value;
                                int time = (int)time2.TotalMinutes;
                                // 20, 30 and 45 minutes map to indexes 0 to 2. Whole hours map to
                                // hours + 2 in the default branch. For example, 60 gives 3 (1
                                // hour), 120 gives 4 and 720 gives 14 (12 hours).
                                switch (time)
                                {
                                    case 20: 
                                        this.cbSessionTimeout.SelectedIndex = 0;
                                        break;
                                    case 30:
                                        this.cbSessionTimeout.SelectedIndex = 1;
                                        break;
                                    case 45:
                                        this.cbSessionTimeout.SelectedIndex = 2;
                                        break;
                                    default:
                                        time2 = (TimeSpan)theProp.Value;
                                        int time3 = (int)time2.TotalMinutes;
                                        this.cbSessionTimeout.SelectedIndex = (time3 / 60) + 2;
                                        break;
                                }
                            }
                        }
                    }
                }            
			}			
			else
				this.optionsPage.Enabled = false;

			// Filling the list raises the change handler, which enables Apply. Apply is turned off
			// again here because nothing has been changed by the user yet.
			this.btnApply.Enabled = false;
		}

		/// <summary>
		/// Closes the wait dialog.
		/// </summary>
		/// <param name="validator">User validator which is processing IIS security</param>
		internal void CloseWaitDlg (UserValidator validator)
		{
			validator.CloseWaitDialog();
		}

		/// <summary>
		/// Gets an Admin web service that allows access to administrative functions.
		/// </summary>
		internal static MibeNo.localhost.ValidateAFWServer GetService()
		{
			// Walks the IIS metabase through ADSI. For the first web server found, plain bindings
			// are checked, then secure ones, and an exception is thrown when it has neither.
			try
			{
				DirectoryEntry w3svc = new DirectoryEntry("IIS://localhost/W3SVC");
				foreach (DirectoryEntry entry in w3svc.Children)
				{
					if(entry.SchemaClassName.ToLower().Equals("iiswebserver"))
					{
						PropertyValueCollection bindings = entry.Properties["ServerBindings"];
						if(bindings != null && bindings.Value != null)
						{			
							GetPort(bindings.Value);
							break;
						}
						else
						{
							bindings = entry.Properties["SecureBindings"];
							if(bindings != null && bindings.Value != null)
							{									
								GetPort(bindings.Value);
								break;
							}
							else
							{							
								throw new InvalidOperationException();
							}
						}
					}
				}
			}
			catch
			{
				// Failing to read the metabase is fatal only on OS major version 6 or later,
				// reported as needing IIS compatibility mode. On earlier versions the proxy is
				// still returned.
				int versionTest = System.Environment.OSVersion.Version.Major;
				if(versionTest >= 6)
				{
					throw new PlatformNotSupportedException (new ResourceManager("MibeNo.Strings", typeof(AdminPanel).Module.Assembly).GetString("NeedIISCompatibilityMode"));
				}
			}

			return new MibeNo.localhost.ValidateAFWServer();
		}

		/// <summary>
		/// Takes the port from a binding shaped ":port:" by dropping its first and last characters,
		/// so ":8080:" gives "8080". A multi-valued binding uses its first entry. A null or
		/// too-short value gives "80".
		/// </summary>
		private static string GetPort(object value)
		{
			string port = "80";
			if(value == null)
				return port;
			string strValue = value as string;
			if(strValue != null && strValue.Length > 2)
			{
				port = (string)value;
				port = port.Substring(1, port.Length-2);
	
				return port;
			}                        
            object[] objValue = value as object[];
            if (objValue != null && objValue.Length > 0 && objValue[0] != null && objValue[0].ToString().Length > 2)
            {
                port = objValue[0].ToString();
                port = port.Substring(1, port.Length - 2);

                return port;
            }
            return port;
		}

        /// <summary>
        /// Offers to reset IIS after the first database was added in the WebAdmin.exe
        /// </summary>
        private void ModifyAPFWOutlookSrvcWebConfig()
        {

            // The IIS reset runs only if the user confirms. Its outcome is logged and not shown to
            // the user.
            ConfirmIISResetDlg dlg = new ConfirmIISResetDlg();
            if (dlg.ShowDialog(this) == DialogResult.Yes)
            {
                AdminPanel.log.StartEntry("ResetingIIS");
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    Process proc = new Process();
                    proc.StartInfo.FileName = "iisreset";
                    proc.StartInfo.UseShellExecute = true;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    proc.Start();
                    // The dialog waits for iisreset to finish, with the wait cursor shown, before
                    // checking its exit code. 0 means success.
                    proc.WaitForExit();

                    if (proc.ExitCode == 0)
                    {
                        AdminPanel.log.AddLog("IIS Reset successful.");
                    }
                    else
                    {
                        log.StartEntry("IISResetError");
                        AdminPanel.log.AddLog(proc.ExitCode.ToString(), "ErrorCode");
                        log.EndEntry();
                    }


                }
                catch (Exception ex)
                {
                    log.StartEntry("IISResetError");
                    AdminPanel.log.AddLog(ex.Message, "Message");
                    AdminPanel.log.AddLog(ex.StackTrace, "StackTrace");
                    log.EndEntry();
                }
                finally
                {
                    log.EndEntry();
                    this.Cursor = Cursors.Default;
                }
            }

        }

        private void btnTestDB_Click(object sender, EventArgs e)
        {
            TestSelectedDatabase();
        }

        /// <summary>
        /// Validates the current user to have access to the currently selected database (in ListView),
        /// then tests if the database can be accessed by the ASPNET account.  Displays the results to
        /// the user, and will refresh the listview.
        /// </summary>
        private void TestSelectedDatabase()
        {
            // Assumes a selected row. The test button is enabled only while the list has a
            // selection.
            DataRowView dataRow = (DataRowView) this.lbDatabases.SelectedItem;
            string text = dataRow["dbName"].ToString();
            string host = dataRow["dbHost"].ToString();

            UserValidator validator = new UserValidator( actFramework, this );
            string username;
            string password;
            // The logon has to succeed before the test runs. The result is stored in the row as
            // "True" or "False", and the list is repainted so the icon appears or disappears.
            if (validator.Validate(true, host, text, out username, out password) == LogonResult.Success)
            {
                bool valid = this.TestDatabase(host, text, username, password);
                dataRow["valid"] = valid.ToString();
                this.lbDatabases.Invalidate();    
            }
        }

        /// <summary>
        /// Verifies that the configured web account can access the database
        /// and reports the result to the user.
        /// </summary>
        private bool TestDatabase(string host, string dbName, string username, string password)
        {
            this.Cursor = Cursors.WaitCursor;

            // The check runs under the impersonated account from the user tab, together with the
            // database logon, and writes to the shared log.
            bool valid =
                RunCommandShellAs.RunDBVerification(this.installPath, this.cbDomain.Text, this.txtUserName.Text.ToString(),
                this.txtPassword.Text.ToString(), host, dbName, username, password, log );

            this.Cursor = Cursors.Default;

            if (valid == false)
            {
                MessageBox.Show(this, resourceManager.GetString("CantAccessDatabaseFolders"),
                    resourceManager.GetString("AppName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failed test shows the step-2 banner, which, when the current tab is the
                // database tab, marks that step as failed.
                ShowBannerMessage(resourceManager.GetString("Banner_Page2"));
            }
            else
            {
                MessageBox.Show( this, resourceManager.GetString("Success"),
                    resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                //select another invalid database to help the user
                foreach (DataRowView data in this.lbDatabases.Items)
                {
                    if (data["valid"].ToString() == false.ToString())
                    {
                        if (data["dbName"].ToString() != dbName || data["dbHost"].ToString() != host)
                        {
                            this.lbDatabases.SelectedItem = data;
                            return valid;
                        }
                    }
                }

                HideBannerMessage();
            }

            return valid;
        }

        //shows an error tooltip while the mouse is over the icon of an invalid database
        private void lbDatabases_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The row index comes from the pointer height. With rows 16 pixels high, Y = 40
                // gives row 2. An X no larger than the row height means the pointer is over the
                // icon square.
                int index = e.Y / lbDatabases.ItemHeight;
                if (index >= lbDatabases.Items.Count)
                {
                    index = -1;
                }

                if (index >= 0 && e.X <= lbDatabases.ItemHeight)
                {
                    DataRowView dataRow = (DataRowView)lbDatabases.Items[index];
                    if (dataRow["valid"].ToString() == false.ToString())
                    {
                        // The tip is set only when none is set, so moving within the icon does not
                        // restart the tooltip each time.
                        if (databaseErrorToolTip.GetToolTip(lbDatabases).Length == 0)
                        {
                            databaseErrorToolTip.SetToolTip(lbDatabases, this.resourceManager.GetString("ToolTipError"));
                        }
                        return;
                    }                    
                }

                databaseErrorToolTip.SetToolTip(lbDatabases, null);
            }
            catch (Exception)
            {
                databaseErrorToolTip.SetToolTip(lbDatabases, null);
            }
        }

        /// <summary>
        /// Creates every control and applies its localized resources. It also wires the event
        /// handlers used above. The database list is owner-drawn, so lbDatabases_DrawItem paints
        /// each row, and the virtual directory list is sorted.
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
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.btnAdd = new System.Windows.Forms.Button();
			this.noDatabaseMessage = new System.Windows.Forms.Label();
			this.lbDatabases = new System.Windows.Forms.ListBox();
			this.lblHostHeader = new System.Windows.Forms.Label();
			this.lblDatabaseHeader = new System.Windows.Forms.Label();
			this.lblVirtWait = new System.Windows.Forms.Label();
			this.lbVirtDir = new System.Windows.Forms.ListBox();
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
			this.databaseErrorToolTip = new System.Windows.Forms.ToolTip( this.components );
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
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// webServerPage
			// 
			this.webServerPage.BackColor = System.Drawing.SystemColors.Window;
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
			this.userAccountPage.BackColor = System.Drawing.SystemColors.Window;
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
			this.databasePage.BackColor = System.Drawing.SystemColors.Window;
			this.databasePage.Controls.Add(this.btnTestDB);
			this.databasePage.Controls.Add(this.btnTest);
			this.databasePage.Controls.Add(this.btnRemove);
			this.databasePage.Controls.Add(this.progressBar1);
			this.databasePage.Controls.Add(this.btnAdd);
			this.databasePage.Controls.Add(this.noDatabaseMessage);
			this.databasePage.Controls.Add(this.lbDatabases);
			this.databasePage.Controls.Add(this.lblHostHeader);
			this.databasePage.Controls.Add(this.lblDatabaseHeader);
			this.databasePage.Controls.Add(this.lblVirtWait);
			this.databasePage.Controls.Add(this.lbVirtDir);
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
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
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
			this.optionsPage.BackColor = System.Drawing.SystemColors.Window;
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


        #region Options Page methods
        
        private void cbSessionTimeout_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any new choice, including the one made while the list is being filled, enables
            // Apply. LoadSessionTimeoutOptions turns it off again at the end.
            this.btnApply.Enabled = true;
        }
        
		private void btnApply_Click(object sender, EventArgs e)
        {
            // Stays false unless the timeout was actually written. Every other outcome, including
            // a swallowed exception, ends in the save error message.
            bool bSuccess = false;

            try
            {
                string vdir = this.GetVirtualDirName();
                if (vdir != String.Empty)
                {
                    System.Configuration.Configuration theConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(vdir);

                    if (theConfig != null)
                    {
                        System.Configuration.ConfigurationSectionGroup theGroup = theConfig.SectionGroups["system.web"];
                        if (theGroup != null)
                        {
                            System.Configuration.ConfigurationSection theSection = theGroup.Sections["sessionState"];
                            if (theSection != null)
                            {
                                System.Configuration.PropertyInformation theProp = theSection.ElementInformation.Properties["timeout"];
                                if (theProp != null && theProp.Value is TimeSpan)
                                {
                                    // The selected item's minutes are written as a TimeSpan. The
                                    // property is changed only when it already holds a TimeSpan.
                                    TimeSpan minutes = new TimeSpan(0, ((SessionTimeoutItem)this.cbSessionTimeout.SelectedItem).minutes, 0);
                                    theProp.Value = minutes;
                                    theConfig.Save();

                                    bSuccess = true;
                                }
                            }
                        }
                    }
                }
                else
                    this.optionsPage.Enabled = false;

            }
#pragma warning disable 168
            catch(Exception)
            {
                //eat it
            }
#pragma warning restore 168
            
            if (bSuccess == false)
            {
                MessageBox.Show(this, resourceManager.GetString("SessionTimeout.CantSave"),
                    resourceManager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.btnApply.Enabled = false;
        }
		private string GetVirtualDirName ()
		{
			// Reads PadFiles\Admin.xml under the install path rather than beside a virtual
			// directory. It returns the first virtualDirectory's name with a leading slash, for
			// example "web" gives "/web", or an empty string when the file, the element or the
			// attribute is missing or unreadable.
			string theName = String.Empty;

			// Find out the name of the Virtual Directory
			string adminXml = Path.Combine (this.installPath, "PadFiles\\Admin.xml");
			if ( File.Exists ( adminXml ) )
			{
				// Use the the first entry
                try
                {
					XmlDocument doc = new XmlDocument();
					doc.Load(adminXml);
					XmlNodeList elements = doc.SelectNodes("VirtualDirectoryStore/virtualDirectory");
					if(elements != null && elements.Count > 0)
					{
						XmlNode element = elements[0].Attributes.GetNamedItem("name");
						if (element != null)
							theName = "/" + element.Value;
                    }
				}
				catch (Exception)
				{
					// Eat it, method will return empty string
				}
			}

			return theName;
		}

        #endregion

        #region OTHER METHODS

        internal void ShowInvalidVerionMessage(string text)
        {
            // Uses its own resource manager to get the application title for the warning's
            // caption.
            ResourceManager manager = new ResourceManager("MibeNo.Strings", typeof(AdminPanel).Module.Assembly);
            MessageBox.Show(this, text, manager.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion

        #region Generic folder permission code.
        /// <summary>
        /// Add the rights of the user to the folder path.
        /// Does not remove anybody currently in the permissions, so to be used for a path without
        /// any permissions or to set permissions back to original. With readOnly, Read alone is
        /// added and the folder keeps its inheritance.
        /// </summary>
		private static void AddPermission(string path, string user, bool readOnly = false)
		{
            // File Services
            DirectoryInfo filePathInfo = new DirectoryInfo(path);
            // All sections of the folder's security descriptor are read, and the same object is
            // written back after the rules are added.
            DirectorySecurity popDirectorySecurity = filePathInfo.GetAccessControl(
                AccessControlSections.All);
            // Turns on protection and keeps the inherited rules as explicit copies. Existing
            // access stays, and changes to the parent folder no longer flow down.
            if (!readOnly) popDirectorySecurity.SetAccessRuleProtection(true, true);
            // Rights inherit to subfolders and files, with no propagation limit.
            popDirectorySecurity.AddAccessRule(new FileSystemAccessRule(
                user,
                FileSystemRights.Read,    // FileSystemRights
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow));
            if (!readOnly) popDirectorySecurity.AddAccessRule(new FileSystemAccessRule(
                user,
                FileSystemRights.Write,    // FileSystemRights
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow));

			// The descriptor is written back in one call. A missing folder or a lack of rights to
			// change it throws to the caller.
			filePathInfo.SetAccessControl(popDirectorySecurity);
		}
        #endregion

        /// <summary>
        /// Delegate types for the asynchronous callbacks. LoadServersCallBack and
        /// LoadDirectoriesCallBack re-enter LoadServers and LoadDirectories on the UI thread
        /// through Invoke.
        /// </summary>
        public delegate void CloseWaitDialog(UserValidator validator);
        public delegate void LoadDirectoriesCallBack(string path, string[] directories);
        public delegate void LoadServersCallBack(ServerListItem[] servers);
        public delegate void LoadVirtualDirectories(string path, string[] directories);
        public delegate void LoadVirtualServers(ServerListItem[] servers);
        public delegate void ProgressBarCallBack(int step);
    }
}
