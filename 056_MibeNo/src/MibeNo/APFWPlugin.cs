using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.DirectoryServices;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.Remoting.Lifetime;
using Microsoft.Win32;

using Act.UI;
using Act.UI.Core;
using Act.Shared;

using NetworkEnumerator;
using Act.Shared.Licensing;
using Act.Shared.Win32;



namespace MibeNo
{
	public class ServerListItem
	{
		string name;
		string id;

		public ServerListItem(string serverName, string serverId)
		{
			this.name = serverName;
			this.id = serverId;
		}
		public string ID { 
			get{return id; } 
		}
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
			this.text = name;
			this.minutes = time;
		}
		public override string ToString()
		{
			return text;
		}
	}

	public class AdminPlugin : Act.UI.IPlugin
	{
		Act.UI.ActApplication actApp;
        string installPath;

		const string AdminURN = "Brametor:Admin/Tools/AdminPanel";
        const string AdminGuideURN = "Brametor:Admin/Help/AdminGuide";
		const string toolsURN = "act-ui://com.act/application/menu/tools";
		const string onlineManualsURN = "act-ui://com.act/application/menu/help/onlinemanuals";
		const string iisRoot = "IIS://localhost/W3SVC/";
		const string virtServer = "IIS://localhost/W3SVC";
		const string CONNECTED_MENUBAR = "Connected Menus";

		ResourceManager resMan;

		internal static string Pref_Show_Remove_Dlg = "ActForWeb/Plugin/ShowRemoveDlg";
		internal static string Pref_Is_User_Set = "ActForWeb/Plugin/IsUserSet";
		internal static string Pref_User_Domain = "ActForWeb/Plugin/UserDomain";
		internal static string Pref_User_Name = "ActForWeb/Plugin/UserName";
		internal static string Pref_Last_Tab = "ActForWeb/Plugin/LastTab";
		internal static string Pref_ValidPages = "ActForWeb/Plugin/ValidPages";
		internal static string Pref_ASPNET_User = "ActForWeb/Plugin/ASPNETUser";
		internal static string Pref_ErrorMessage = "ActForWeb/Plugin/ErrorMessage";

		public AdminPlugin()
		{
			//Bind the resource manager
			this.resMan = new ResourceManager("MibeNo.Strings", typeof(AdminPlugin).Module.Assembly);
		}

		#region IPlugin Members
		
		public void OnLoad(Act.UI.ActApplication actApp)
		{
			this.actApp = actApp;

            // Get Act's Install Directory
            RegistryKey actInstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ACT\Install");
            // This directory is passed to the admin panel and used to locate the guide PDF.
            this.installPath = (string)actInstallKey.GetValue("InstallPath");

			actApp.AfterLogon += new EventHandler(actApp_AfterLogon);
			actApp.BeforeLogoff += new EventHandler(actApp_BeforeLogoff);
		}

		private void actApp_BeforeLogoff(object sender, EventArgs e)
		{
			// Removing the item at logoff means the next logon rebuilds it with that user's
			// rights.
			if(this.MenuItemExists(AdminURN)) {
				this.RemoveMenuItem(AdminURN);	
			}
		}
		
		public void OnUnLoad()
		{
		}


		// Initialize and register this extension with Act!
		private void actApp_AfterLogon(object sender, EventArgs e)
		{
			// Insert the menu items for the admin panel and the admin guide.
			this.CreateMenuItem();
            this.CreateAdminGuideMenuItem();

			//Register command handler
            this.actApp.RegisterCommand(AdminGuideURN, new CommandHandler(AdminGuideMenuHandler), RegisterType.Permanent);

            // The handler is registered only for users with maintenance rights. For anyone else
            // the menu item exists but has no command behind it.
            if (actApp.ActFramework.CurrentUser.Role.CanI(Act.Framework.Features.FeatureManager.Database_Maintenance))
            {
                actApp.RegisterCommand(AdminURN, new CommandHandler(MenuHandler), RegisterType.Permanent);
            }

			// register for look bar items reset to recreate the command bar
			try
			{
				// remove first to avoid duplicate
				actApp.Explorer.BarsReset -= new EventHandler(Explorer_BarsReset);
			}
			catch
			{
			}

			// AfterLogon runs on every logon, so the handler is first removed above. Without that,
			// one BarsReset would rebuild the menus once per logon.
			actApp.Explorer.BarsReset += new EventHandler(Explorer_BarsReset);
		}

		private void Explorer_BarsReset(object sender, EventArgs e)
		{
			this.CreateMenuItem();
			this.CreateAdminGuideMenuItem();
		}

		#endregion IPlugin MEMBERS
		
		#region Private

		/// <summary>
		/// returns if the menu item exists
		/// </summary>
		/// <returns>true/false</returns>
		private bool MenuItemExists(string urn)
		{
			// This returns false when the control is not present on the connected menu bar.
			return this.actApp.Explorer.CommandBarCollection[CONNECTED_MENUBAR].ControlCollection[urn] != null;
		}

		/// <summary>
		/// Removes the bar item
		/// </summary>
		private void RemoveMenuItem(string urn)
		{
			try
			{
				// The command is revoked before its control is removed. Any failure is swallowed
				// so that logoff is never blocked.
				this.actApp.RevokeCommand(urn);
				CommandBarControl barControl = actApp.Explorer.CommandBarCollection[CONNECTED_MENUBAR].ControlCollection[urn];
				this.actApp.Explorer.CommandBarCollection[CONNECTED_MENUBAR].ControlCollection[toolsURN].RemoveSubItem(barControl);
			}
			catch
			{
			}
			
		}

		/// <summary>
		/// This method adds the menu item to the command bar for the Admin tool.
		/// </summary>
		private void CreateMenuItem()
		{
			// A bars reset or a repeated logon calls this again. Removing the old item first keeps
			// a single entry and re-evaluates the enabled state for the current user.
			if(this.MenuItemExists(AdminURN)) {
				this.RemoveMenuItem(AdminURN);	
			}

			// add the button on the new command bar
			CommandBarButton button = new CommandBarButton(resMan.GetString("MenuItem.Text"), string.Empty, null, AdminURN, "");
			button.HasSeparator = true;

			if(actApp.Explorer.CommandBarCollection.GetBarControl(AdminURN) == null) 
			{
				// The item is inserted at index 7 of the Tools submenu.
				actApp.Explorer.CommandBarCollection[actApp.Explorer.CONNECTED_MENUBAR].ControlCollection[toolsURN].AddSubItem(button, 7);	
			}

            // The item is enabled only when three things hold: the role has database-maintenance
            // rights, the Windows user is an administrator, and the tier is Premium. On any other
            // tier it is always disabled.
            bool hasAccess = actApp.ActFramework.CurrentUser.Role.CanI(Act.Framework.Features.FeatureManager.Database_Maintenance) && Shell32.IsUserAnAdmin();
			if (actApp.ActFramework.LicenseManager.ProductTier == ProductTier.Premium)
			{
                actApp.Explorer.SetActButtonItemEnabled(AdminURN, hasAccess);
			}
			else
			{
				actApp.Explorer.SetActButtonItemEnabled(AdminURN, false);
			}
		}

        /// <summary>
        /// Creates the menu item to launch the Administrator Guide PDF
        /// </summary>
        private void CreateAdminGuideMenuItem()
        {
            // Create a new bar button and new command URN
            CommandBarButton menuItem = new CommandBarButton(this.resMan.GetString("MenuItem.AdminGuide"), "", null, AdminGuideURN, "");

            // The guide item is not removed at logoff, so this check keeps later calls from adding
            // it twice.
            if (actApp.Explorer.CommandBarCollection.GetBarControl(AdminGuideURN) == null)
            {
                // Add new menu item under the online manuals menu.
                this.actApp.Explorer.CommandBarCollection[0].ControlCollection[onlineManualsURN].AddSubItem(menuItem);
            }

        }

		/// <summary>
		/// Launch the admin panel dialog
		/// </summary>
		/// <param name="URN">Command bar item name</param>
		private void MenuHandler(string URN)
		{
			//First check that the user has admin privileges
			//This is an additional check (also done in the main application code) to see if it's
			//okay to give User Admin privileges
			if(!Shell32.IsUserAnAdmin())
			{
				// Administrator rights are checked again at click time, because the enabled state
				// was fixed when the menu was built.
				ShowAdminInfoMessage();
				return;
			}		

			AdminPanel panel = new AdminPanel(this.installPath);		
			panel.ShowDialog();	
		}

		private void ShowAdminInfoMessage()
		{
			string msg = resMan.GetString("AdminLevelRequired_Message");
			string caption = resMan.GetString("AppName");
			// A major version above 5 means Vista or later, where the extra text about elevation
			// applies.
			if(Environment.OSVersion.Version.Major > 5) //for Vista or higher
				msg = msg + "\n\n" + resMan.GetString("AdminLevelRequired_VistaHelp");

			MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

        /// <summary>
        /// Launch the Admin Guide PDF file.
        /// </summary>
        /// <param name="URN">Command bar item name</param>
        private void AdminGuideMenuHandler(string URN)
        {
            this.actApp.UIHelpManager.LaunchPDFFile(resMan.GetString("AdminGuide.Filename"), this.installPath);
        }
		#endregion Private

		#region HELPERS

		internal static string ConvertToNative(byte[] foreignID)
		{
			//convert "Foreign" database SiteID to Unicode/native string.
			char[] chars = Array.ConvertAll<byte, char>(foreignID, delegate(byte b) { return (char)b; });
			MemoryStream rawBytes = new MemoryStream(chars.Length * 2);

			BinaryWriter bw = new BinaryWriter(rawBytes);

			for(int i = 0; i < chars.Length; i++) { bw.Write((ushort)chars[i]);}

			rawBytes.Seek(0, SeekOrigin.Begin);

			byte[] ID = new byte[chars.Length * 2];
			rawBytes.Read(ID, 0, chars.Length * 2);
			bw.Close();
			// Each char is written as two little-endian bytes before encoding. For example, 3
			// chars give 6 bytes, which give 8 Base64 characters.
			return Convert.ToBase64String(ID); 
		}

		internal static string RestoreToForeign(string nativeID)
		{
			//convert Unicode/native string from serializer back to "Foreign" 
			//database SiteID bytes
			byte[] idBytes = Convert.FromBase64CharArray( nativeID.ToCharArray(), 0, 
				nativeID.ToCharArray().Length);

			// There are two bytes per char. An odd trailing byte is dropped, so 7 decoded bytes
			// yield 3 chars.
			char[] chars = new char[idBytes.Length / 2];

			MemoryStream rawBytes = new MemoryStream(idBytes);
			BinaryReader br = new BinaryReader(rawBytes);

			rawBytes.Seek(0, SeekOrigin.Begin);

			for(int i = 0; i < chars.Length; i++)
			{
				// BinaryReader reads little-endian, which matches the byte order BinaryWriter uses
				// in ConvertToNative.
				short newChar = br.ReadInt16();
				chars[i] = (char)newChar;
			}
			return new string(chars);
		}

		#endregion HELPERS
	}

	/// <summary>
	/// This class handles all install operations for the plugin
	/// </summary>
	[RunInstaller(true)]
	public class AdminPluginInstaller : System.Configuration.Install.Installer
	{
		private System.ComponentModel.Container components = null;

		private const string REGISTRY_INSTALL_KEY = @"Software\Act\Install\";
		private const string REGISTRY_EXEDIR_KEY = "InstallPath";

		public AdminPluginInstaller()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Copies the files to the install dir
		/// </summary>
		/// <param name="stateSaver"></param>
		public override void Install(System.Collections.IDictionary stateSaver) 
		{
			//get the install assembly location
			string assemblyLocation = this.GetType().Assembly.Location;			

			//save path
			string newPath = GetActInstallDirectory() + "\\Plugins\\MibeNo.dll";
			// The key "MercuryInstall" must match the one Uninstall reads, because Uninstall
			// deletes whatever path is stored here.
			stateSaver["MercuryInstall"] = newPath;
			try
			{
				// Passing true overwrites an older copy already in Plugins. A failure is only
				// shown in a message box and is not rethrown, so the installer still reports
				// success.
				File.Copy(assemblyLocation, newPath, true);
			}
			catch(Exception e)
			{
				// error
				MessageBox.Show("Admin Plugin Install error: " + e);
			}
		}

		/// <summary>
		/// Gets the Act install directory from registry.
		/// </summary>
		private string GetActInstallDirectory()
		{
			RegistryKey installKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REGISTRY_INSTALL_KEY);
			// When the key or the value is missing, this returns an empty string.
			if (installKey == null)
				return string.Empty;
			
			object exeDir = installKey.GetValue(REGISTRY_EXEDIR_KEY);
			if (exeDir != null)
				return exeDir as String;

            return string.Empty;
		}
		
		/// <summary>
		/// Removes the files from the install dir
		/// </summary>
		/// <param name="savedState"></param>
		public override void Uninstall(System.Collections.IDictionary savedState)
		{
			// This path is the one Install saved under the same key, so renaming the key on one
			// side breaks removal.
			string assemblyLocation = (string)savedState["MercuryInstall"];

			try
			{
				// A failure here is shown but not rethrown, so uninstall carries on.
				File.Delete(assemblyLocation);
			}
			catch(Exception e)
			{
				// error
				MessageBox.Show("Admin Plugin Install error: " + e);
			}		
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

	}
}
