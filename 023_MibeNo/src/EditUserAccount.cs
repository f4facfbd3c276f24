/*
 * Collects a domain, user name and password for the account that ASP.NET impersonates, and checks
 * that the account works before accepting it. On load, the domain list holds either the current
 * domain, when this machine is one of its controllers, or the enumerated domains with the machine
 * name first. On OK, the credentials go to aspnet_setreg, registry permissions are granted to the
 * worker-process accounts, and then registry access and web-folder access are verified, in that
 * order. DialogResult becomes OK only when both checks pass. The domain, username and password
 * fields carry values between the constructor, OK and TestUser.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;

using Act.Framework;
using Act.Shared.Win32;
using System.Resources;
using System.Reflection;
using AdminLogger;
using System.DirectoryServices.ActiveDirectory;

using System.Diagnostics;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using Microsoft.Win32;

using Act.Shared.Windows.Forms;
using Act.UI.Help;
using System.Security;
using System.Data;
using NetworkEnumerator;

namespace MibeNo
{
	public class EditUserAccount : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.ComboBox cbDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtUserName;
		private Act.Framework.ActFramework framework;
		/// <summary>
		/// Ends with a directory separator once the constructor has run, so installPath + "Tools"
		/// names a subfolder.
		/// </summary>
		private string installPath;
		private string domain;
		private string username;
		private string password;
		/// <summary>
		/// The account given full control of the registry key in OK; it is replaced with IIS_WPG on
		/// the matching OS version, and gets a machine-local default when it is empty.
		/// </summary>
		private string aspnetAccountName;
		private Logger log;
		/// <summary>
		/// Set in Load when a controller of the current domain has a name starting with this
		/// machine's name; it decides which domains the list offers.
		/// </summary>
		private bool isThisController;
		private ACTHelpProvider actHelpProvider;
		
		#region IISVersion

		/// <summary>
		/// Mirrors the Win32 OSVERSIONINFOEX layout field for field, including the 128-character
		/// inline string, so GetVersionEx can fill it; only wProductType is read afterwards.
		/// </summary>
		struct OSVERSIONINFOEX
		{
			public Int32 dwOSVersionInfoSize;
			public Int32 dwMajorVersion;
			public Int32 dwMinorVersion;
			public Int32 dwBuildNumber;
			public Int32 dwPlatformId;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
			public UInt16 wServicePackMajor;
			public UInt16 wServicePackMinor;
			public UInt16 wSuiteMask;
			public Byte wProductType;
			public Byte wReserved;
		}

		/// <summary>
		/// Callers set dwOSVersionInfoSize to Marshal.SizeOf of the struct before each call.
		/// </summary>
		[DllImport("kernel32")]
		static extern Boolean GetVersionEx(ref OSVERSIONINFOEX osvi);

		#endregion

		internal EditUserAccount(ActFramework fw,
								 string path,
								 string savedDomain, 
								 string savedUsername, 
								 string savedPassword,
								 string aspnetAccount,
								 Logger adminLog)
		{
			InitializeComponent();

			isThisController = false;

			framework = fw;
			installPath = path;
			aspnetAccountName = aspnetAccount;
			log = adminLog;

			// Appends a separator when one is missing, so "C:\App" becomes "C:\App\" and later
			// "C:\App\Tools"; an empty path makes Length-1 equal -1, and the index throws.
			if (installPath[installPath.Length-1] != Path.DirectorySeparatorChar)
			{
				installPath += Path.DirectorySeparatorChar;
			}
			
			actHelpProvider = Act.UI.Help.UIHelpManager.GetHelpProvider(this, "51");

			// The saved values are copied into the text boxes only in Load, which skips null or
			// empty ones.
			domain = savedDomain;
			username = savedUsername;
			password = savedPassword;
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.Container components;
		
		private void InitializeComponent () 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditUserAccount));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.cbDomain = new System.Windows.Forms.ComboBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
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
			//
			// lblUserName
			//
			resources.ApplyResources(this.lblUserName, "lblUserName");
			this.lblUserName.Name = "lblUserName";
			//
			// cbDomain
			//
			this.cbDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cbDomain, "cbDomain");
			this.cbDomain.Name = "cbDomain";
			//
			// lblDomain
			//
			resources.ApplyResources(this.lblDomain, "lblDomain");
			this.lblDomain.Name = "lblDomain";
			//
			// btnOK
			//
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			//
			// EditUserAccount
			//
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "EditUserAccount";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.EditUserAccount_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void EditUserAccount_Load(object sender, System.EventArgs e)
		{  
			// Stays null when the lookup throws; the else branch that uses it is reached only when
			// the lookup succeeded.
			Domain currentDomain = null;
			try
			{
				// GetCurrentDomain throws when there is no domain to find; the empty catch below
				// then leaves isThisController false, so the enumerated list is used.
				currentDomain = Domain.GetCurrentDomain();
				
				foreach(DomainController dc in currentDomain.DomainControllers)
				{
					// Controller names are compared by prefix, so a fully qualified controller
					// name that begins with this machine's name marks the machine as a controller.
					if( dc.Name.StartsWith(System.Environment.MachineName) )
					{
						isThisController = true;
					}
				}
			}
			catch(System.Exception)
			{ 
			}

			if (!isThisController)
			{
				DomainEnumerator de = new DomainEnumerator();
				IEnumerator ie = de.GetEnumerator();
				ie.Reset();

				// The loop runs Count times and advances the enumerator once per pass, so Current
				// is read only after MoveNext.
				for (int i = 0; i < de.Count; i++)
				{
					ie.MoveNext();
					cbDomain.Items.Add(ie.Current);
				}
				
				// The machine name becomes item 0, so with one enumerated domain the list reads
				// [machine, domain], and item 0 is the one picked below when the saved domain
				// matches nothing.
				cbDomain.Items.Insert(0, System.Environment.MachineName);
				// With the DropDownList style, Text takes effect only when it matches an item;
				// otherwise it stays empty and the branch below selects item 0.
				cbDomain.Text = domain;
			}
			else
			{
				// The Domain object itself is the item, so cbDomain.Text later yields its display
				// text.
				cbDomain.Items.Add(currentDomain);
			}
			
			if (cbDomain.Items.Count == 0)
			{
				ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(EditUserAccount).Module.Assembly); 
				MessageBox.Show(this, rm.GetString("NoDomains"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
			}
			else if (cbDomain.Text == String.Empty)
			{
				cbDomain.SelectedIndex = 0;
			}

			if(username != null && username.Length > 0)
			{
				txtUserName.Text = username;
			}
			

			// Filling the password raises TextChanged, which enables OK.
			if (password != null && password.Length > 0)
			{
				txtPassword.Text = password;
			}

			txtUserName.Select();
			txtUserName.KeyUp += new KeyEventHandler(txtUserName_KeyUp);
			txtPassword.KeyUp += new KeyEventHandler(txtPassword_KeyUp);

			txtUserName.KeyDown += new KeyEventHandler(genericKeyDown);
			txtPassword.KeyDown += new KeyEventHandler(genericKeyDown);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{

			this.Cursor = Cursors.WaitCursor;
			// This entry is closed in the finally block; the nested handlers below open and close
			// their own entries.
			log.StartEntry("EditUser");
				
			try 
			{
				// Fields are refreshed from the controls first because VerifyAccessToWebFolders
				// and TestUser read the fields, not the controls.
				domain = cbDomain.Text;
				username = txtUserName.Text;
				password = txtPassword.Text;
		
				try
				{
					// Runs aspnet_setreg and waits for it; a Win32Exception from starting the
					// process reaches the handler that reports the tool as missing from the Tools
					// folder.
					SetImpersionsationSettings();						
                    
					// Only 5.2 uses IIS_WPG; 6.0 and later fall to the next branch.
					if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 2 )
					{                        
						aspnetAccountName = "IIS_WPG";
					}
					else if (aspnetAccountName == null || aspnetAccountName.Length == 0)
					{
						// For example, on machine SRV1 the account becomes "SRV1\ASPNET".
						aspnetAccountName = Environment.MachineName + @"\ASPNET";
					}
					
					// their user will already have access, but make sure
					try
					{
						// A failure here is written to the Windows event log and does not stop the
						// registry and folder checks that follow.
						AddRegKeyPermission(@"Software\WOW6432Node\AspNetProcess\ASPNET_SETREG", aspnetAccountName);
					}
					catch(Exception ex)
					{
						EventLog.WriteEntry("AdminPlugin", "try to set aspnet user FAILED: " + ex.Message.ToString());
					}

					try
					{
						// Translating the well-known SID gives the localized name, e.g. "NT
						// AUTHORITY\NETWORK SERVICE"; Substring after the backslash leaves
						// "NETWORK SERVICE", and with no backslash IndexOf gives -1, so the whole
						// value is kept.
						NTAccount account = (NTAccount)(new SecurityIdentifier((WellKnownSidType.NetworkServiceSid), null)).Translate(typeof(NTAccount));

						String localizedNetworkServiceUsername = account.Value.Substring(account.Value.IndexOf("\\") + 1);
						
						if (localizedNetworkServiceUsername == string.Empty)
						{
							localizedNetworkServiceUsername = "NETWORK SERVICE";
						}								

						AddRegKeyPermission(@"Software\WOW6432Node\AspNetProcess\ASPNET_SETREG", localizedNetworkServiceUsername);
					}
					catch(Exception ex)
					{
						EventLog.WriteEntry("Error in registry setting: ", ex.Message.ToString());
					}

					// Stays false when the registry check throws, so the folder check is skipped
					// and the result is No.
					bool AccessVerified = false;

					try
					{
						AccessVerified = VerifyRegistryAccess(this);
					}
					catch(Exception ex)
					{
						EventLog.WriteEntry("Error in validating registry access: ", ex.Message.ToString());
					}

					if ( AccessVerified == true )
					{
						AccessVerified = VerifyAccessToWebFolders(this);

						if ( AccessVerified == true )
						{
							this.Cursor = Cursors.Default;
							ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(EditUserAccount).Module.Assembly);
						
							this.DialogResult = DialogResult.OK;
						}
						else
						{
							this.DialogResult = DialogResult.No;
						}
					}
					else
					{
						this.DialogResult = DialogResult.No;
					}					
				
					// Close is reached only when no exception escaped the steps above; after an
					// exception the dialog stays open for another try.
					this.Close();
				}
				catch(Win32Exception exaspw32)
				{
					this.Cursor = Cursors.Default;
					ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(EditUserAccount).Module.Assembly);
					log.StartEntry("Win32Exception");
					log.AddLog("Missing Aspnet_setreg");
					log.AddLog(exaspw32.Message, "Message");
					log.AddLog(exaspw32.StackTrace, "StackTrace");
					log.EndEntry();

					string message = String.Format(rm.GetString("MissingAspNet_SetReg"), installPath + "Tools");
					MessageBox.Show(this, message, rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch(VerificationException)
				{
					// Rethrown so the outer handler can choose a message from the exception's
					// text.
					throw;
				}
				catch(Exception ex)
				{
					// Any other failure is only logged; no message is shown and the dialog stays
					// open.
					log.StartEntry("Exception");
					log.AddLog("Unexpected exception");
					log.AddLog(ex.Message, "Message");
					log.AddLog(ex.StackTrace, "StackTrace");
					log.AddLog(ex.ToString(), "FullException");
					log.EndEntry();
				}
			}
			catch(Win32Exception exw32)
			{
				this.Cursor = Cursors.Default;
				ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(EditUserAccount).Module.Assembly);
				MessageBox.Show(this, exw32.Message, rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(VerificationException ex)
			{    
				ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(EditUserAccount).Module.Assembly); 
				
				// The message text selects the case: "InvalidGroupMembership" gets its own
				// message, and anything else is reported as missing impersonation rights.
				if (ex.Message == "InvalidGroupMembership")
				{
					this.Cursor = Cursors.Default;
					MessageBox.Show(this, rm.GetString("InvalidGroupMembership"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{

					string dcfix = string.Empty;
					OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();

					// The size field must hold the struct size before GetVersionEx writes into it.
					osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(osVersionInfo);            
					GetVersionEx(ref osVersionInfo);

					// add support for Domain Controllers
					// 2 = Domain Controller
					if (osVersionInfo.wProductType == 2)
					{ 
						dcfix = rm.GetString("DomainController");
					}

					this.Cursor = Cursors.Default;
					MessageBox.Show(this, rm.GetString("NeedImpersonationRights")  + dcfix, rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);				
				}          
			}
			finally
			{
                // Closes the "EditUser" entry on every path out of the outer try.
                log.EndEntry();
			}
			
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Grants the account full control of a key under HKLM. The rule is added to the access list
		/// read from the key, and the result is written back. If the key is missing, OpenSubKey
		/// returns null and the next calls throw; both callers catch and log that.
		/// </summary>
		private void AddRegKeyPermission(string key, string account)
		{
			RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, true);
			RegistrySecurity rs2 = regKey.GetAccessControl();

			// AddAccessRule adds to the rules already read from the key instead of replacing them,
			// so the existing entries are written back unchanged.
			rs2.AddAccessRule(new RegistryAccessRule(account, 
				RegistryRights.FullControl,
				AccessControlType.Allow));

			regKey.SetAccessControl(rs2);
			regKey.Close();
		}

		private void txtPassword_TextChanged(object sender, System.EventArgs e)
		{
			// OK is enabled only while the password box has text, so an empty password cannot be
			// submitted through the button.
			if (txtPassword.Text.Length > 0)
			{
				btnOK.Enabled = true;
			}
			else
			{
				btnOK.Enabled = false;
			}
		}

		private void txtUserName_KeyUp(object sender, KeyEventArgs e)
		{
		}

		private void txtPassword_KeyUp(object sender, KeyEventArgs e)
		{
		}




		/// <summary>
		/// Checks the stored fields in three steps, each run only when the previous one passed:
		/// logon validation, registry access through the service, then web-folder access. The
		/// success message appears only when all three pass, and the fields reflect the
		/// constructor's values or those saved by the last OK.
		/// </summary>
		internal bool TestUser(Form parent)
		{
			bool retval = false;
			parent.Cursor = Cursors.WaitCursor; 
			
			ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(EditUserAccount).Module.Assembly); 

			try
			{
				if (NetworkAuthentication.IsValidUser(username, password, domain, log))
				{
					retval = VerifyRegistryAccess(parent);

					if (retval == true)
					{
						retval = VerifyAccessToWebFolders(parent);
					
						if (retval == true)
						{
							parent.Cursor = Cursors.Default;
							MessageBox.Show(parent, rm.GetString("Success"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}						
					}
				}
				else
				{
					// Rejected credentials are reported here, and the registry and folder checks
					// are not attempted.
					parent.Cursor = Cursors.Default;
					MessageBox.Show(parent, rm.GetString("InvalidWindowsUser"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(VerificationException ex)
			{
				AdminPanel.log.StartEntry("VerificationException");
				AdminPanel.log.AddLog(ex.Message);
				AdminPanel.log.EndEntry();

				string dcfix = string.Empty;
				OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();

				osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(osVersionInfo);            
				GetVersionEx(ref osVersionInfo);

				// add support for Domain Controllers
				// 2 = Domain Controller
				if (osVersionInfo.wProductType == 2)
				{ 
					dcfix = rm.GetString("DomainController");
				}
			
				MessageBox.Show(parent, rm.GetString("NeedImpersonationRights") + dcfix , rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception ex)
			{
				// Other exceptions are only logged, with no message shown, and retval keeps
				// whatever the last completed step assigned.
				AdminPanel.log.StartEntry("TestUserException");
				AdminPanel.log.AddLog(ex.Message);
				AdminPanel.log.AddLog(ex.StackTrace);
				AdminPanel.log.EndEntry();
			}

			parent.Cursor = Cursors.Default;  

			return retval;
		}

        private void SetImpersionsationSettings()
        {
            log.AddLog("Setting impersonation settings using aspnet_setreg.");

            StringBuilder args = new StringBuilder();
            
            args.Append(@"-k:Software\AspNetProcess -u:""");
            args.Append(cbDomain.Text);
            args.Append(@"\");
            args.Append(EscapeArgument(txtUserName.Text));
			args.Append(@""" -p:""");
            args.Append(EscapeArgument(txtPassword.Text));
			args.Append(@"""");
            
            Process process = new Process();  
            process.StartInfo = new ProcessStartInfo();
            // With UseShellExecute true, the executable is looked up in WorkingDirectory, which is
            // installPath plus Tools.
            process.StartInfo.FileName = @"aspnet_setreg";
            process.StartInfo.WorkingDirectory = installPath + "Tools";
            process.StartInfo.Arguments = args.ToString();
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            // Blocks the UI thread until the tool exits.
            process.WaitForExit();

            log.AddLog("Impersonation set.");
        }

        /// <summary>
        /// Escapes a value for placement between double quotes under the usual Windows command-line
        /// parsing rules. Backslashes are literal unless they come before a quote, so runs of them
        /// are counted and written out only once the next character is known. A null value becomes
        /// an empty string.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            StringBuilder escaped = new StringBuilder();
            int backslashes = 0;

            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (ch == '"')
                {
                    // Before a quote, n backslashes become 2n+1, so each backslash stays literal
                    // and the quote is escaped: a\"b becomes a\\\"b.
                    escaped.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Before any other character, the backslashes are literal and are copied
                    // unchanged.
                    escaped.Append('\\', backslashes);
                }

                escaped.Append(ch);
                backslashes = 0;
            }

            // Trailing backslashes are doubled because the caller appends a closing quote, so dir\
            // becomes dir\\ and the quote still ends the argument.
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }

		/// <summary>
		/// Asks the web service from AdminPanel.GetService whether access is valid, shows a message
		/// for each failure, and returns the service's answer. A 401 response is treated as a
		/// SharePoint setup and returns true with a warning. Connection failures, other HTTP errors
		/// and InvalidOperationException return false.
		/// </summary>
		private bool VerifyRegistryAccess(Form parent)
		{
			bool accessResult = false;
			ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(AdminPanel).Module.Assembly);
			
			log.StartEntry("VerifyRegistryAccess");

			try
			{
				log.AddLog("Connect to verification service...");

                MibeNo.localhost.ValidateAFWServer FWS = AdminPanel.GetService();
				
				log.AddLog("Verifying access to registry key.");
				accessResult = FWS.ValidateAccess();

				if (!accessResult) // False if agent has no access
				{
					log.AddLog("Access denied");
					parent.Cursor = Cursors.Default;
					MessageBox.Show(parent, rm.GetString("NoRegKeyPermissions"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					log.AddLog("Access successfull");
				}
				
			}
			catch (WebException wex)
			{
				parent.Cursor = Cursors.Default;

				AdminPanel.log.StartEntry("WebException");
				
				// A connection failure means the web site is not answering; accessResult stays
				// false.
				if (wex.Status == WebExceptionStatus.ConnectFailure)
				{
					AdminPanel.log.AddLog("WebExceptionStatus.ConnectFailure");
					AdminPanel.log.AddLog(wex.Message, "Message");
					if (wex.Response != null)
					{
						AdminPanel.log.AddLog(wex.Response.ToString(), "Response");
					}
					AdminPanel.log.AddLog(wex.StackTrace, "StackTrace");

					parent.Cursor = Cursors.Default;

					MessageBox.Show(parent, rm.GetString("WebSiteNotRunning"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (wex.Status == WebExceptionStatus.ProtocolError)
				{
					AdminPanel.log.AddLog("WebExceptionStatus.ProtocolError");
					AdminPanel.log.AddLog(wex.Message, "Message");
					if (wex.Response != null)
					{
						AdminPanel.log.AddLog(wex.Response.ToString(), "Response");
					}
					AdminPanel.log.AddLog(wex.StackTrace, "StackTrace");

					if ( ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.Unauthorized)
					{
						AdminPanel.log.AddLog("HttpStatusCode.Unauthorized, treat as SharePoint error");
						parent.Cursor = Cursors.Default;

						MessageBox.Show(this, rm.GetString("SharepointInstalled"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        log.EndEntry();
                        log.EndEntry();
                        return true;
					}
					else
                    {
                        log.EndEntry();
                        log.EndEntry();
                        return false;
                    }
				}
                log.EndEntry();
			}
			catch (System.InvalidOperationException err)
			{
				AdminPanel.log.StartEntry("InvalidOperationException");
				AdminPanel.log.AddLog(err.Message, "Message");
				AdminPanel.log.AddLog(err.StackTrace, "StackTrace");
				AdminPanel.log.EndEntry();

				parent.Cursor = Cursors.Default;
				MessageBox.Show(parent, rm.GetString("NoRegKeyPermissions"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
                log.EndEntry();
            }

			return accessResult;
		}

		/// <summary>
		/// Runs the web-site check as the stored domain user through RunCommandShellAs, using the
		/// fields rather than the controls, and shows a message when the check fails.
		/// </summary>
		private bool VerifyAccessToWebFolders(Form parent)
		{			
			bool bAccessResult = RunCommandShellAs.RunWebSiteVerification(installPath, domain, username, password, log);

			if (!bAccessResult)
			{
				parent.Cursor = Cursors.Default;
				ResourceManager rm = new ResourceManager("MibeNo.Strings", typeof(AdminPanel).Module.Assembly);
				MessageBox.Show(parent, rm.GetString("CantAccessWebSiteFolder"), rm.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return bAccessResult;
		}

		void genericKeyDown(object sender, KeyEventArgs e)
		{
		}

	}
}
