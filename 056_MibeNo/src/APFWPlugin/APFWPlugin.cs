/*
 * Adds two menu entries to the ACT host: an admin item under Tools that launches WebAdmin.exe, and
 * an admin guide item under the online manuals help menu that opens a file named in the resources.
 * Both paths are built on the install folder read from the registry in the constructor. OnLoad
 * only subscribes to logon and logoff. After logon the items are built, their commands are
 * registered and a BarsReset handler is attached so a menu reset rebuilds them. Logoff and unload
 * remove only the admin item.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Resources;
using Act.UI;
using Act.UI.Core;
using Act.Framework.Features;

namespace APFWPlugin
{
	public class APFWPlugin : IPlugin
	{
		private const string AdminURN = "Brametor:Admin/Tools/AdminPanel";
		private const string AdminGuideURN = "Brametor:Admin/Help/AdminGuide";
		private const string toolsURN = "act-ui://com.act/application/menu/tools";
		private const string onlineManualsURN = "act-ui://com.act/application/menu/help/onlinemanuals";
		private const string CONNECTED_MENUBAR = "Connected Menus";

		private ActApplication actApp;
		private string installPath;
		private System.Resources.ResourceManager resourceManager;

		public APFWPlugin()
		{
			Microsoft.Win32.RegistryKey Key;
			Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ACT\\Install");
			// Read once here; both command handlers combine it with a file name.
			installPath = (string)Key.GetValue("InstallPath");

			resourceManager = new System.Resources.ResourceManager("APFWPlugin.strings", typeof(APFWPlugin).Module.Assembly);
		}

		#region IPlugin Members

		public void OnLoad(ActApplication actApp)
		{
			this.actApp = actApp;
			actApp.AfterLogon += new EventHandler(actApp_AfterLogon);
			actApp.BeforeLogoff += new EventHandler(actApp_BeforeLogoff);
		}

		private void actApp_BeforeLogoff(object sender, EventArgs e)
		{
			// The existence check keeps RemoveMenuItem from running when there is no admin item to
			// revoke or detach.
			if (MenuItemExists(AdminURN))
				RemoveMenuItem(AdminURN);
        }

		public void OnUnLoad()
		{
			if (MenuItemExists(AdminURN))
				RemoveMenuItem(AdminURN);
		}

		private void actApp_AfterLogon(object sender, EventArgs e)
		{
			CreateMenuItem();
			CreateAdminGuideMenuItem();

            actApp.RegisterCommand(AdminGuideURN, new CommandHandler(AdminGuideMenuHandler));
            // Without Database_Maintenance rights the admin command is never registered, and
            // CreateMenuItem shows its button disabled.
            if ( actApp.ActFramework.CurrentUser.Role.CanI(FeatureManager.Database_Maintenance)) {
                actApp.RegisterCommand(AdminURN, new CommandHandler(MenuHandler));
            }
			try
			{
				//I was getting an error here because before it was possible to register twice for the same event...so make sure that it's removed before you add it.
				actApp.Explorer.BarsReset -= new EventHandler(Explorer_BarsReset);
			}
			catch
			{
				//do nothing, just in case this is the first time through.
			}
            // Detaching first keeps at most one subscription across repeated logons, so a single
            // reset does not rebuild the items twice.
            actApp.Explorer.BarsReset += new EventHandler(Explorer_BarsReset);
		}
		
		private void Explorer_BarsReset(object sender, EventArgs e)
		{
			CreateMenuItem();
			CreateAdminGuideMenuItem();
		}

		#endregion

		private bool MenuItemExists(string urn)
		{
			// A null lookup in the connected menu bar means the URN has no control yet.
			return (actApp.Explorer.CommandBarCollection[CONNECTED_MENUBAR].ControlCollection[urn] != null);
		}

		private void RemoveMenuItem(string urn)
		{
			try
			{
				// The command is revoked before the control is detached, and any failure is
				// swallowed so logoff and unload still finish.
				actApp.RevokeCommand(urn);
				CommandBarControl control = actApp.Explorer.CommandBarCollection[CONNECTED_MENUBAR].ControlCollection[urn];
				actApp.Explorer.CommandBarCollection[CONNECTED_MENUBAR].ControlCollection[toolsURN].RemoveSubItem(control);
			}
			catch
			{
			}
		}

		private void CreateMenuItem()
		{
			// Removing the old item first lets a bar reset rebuild it without leaving a duplicate.
			if (MenuItemExists(AdminURN))
				RemoveMenuItem(AdminURN);

			CommandBarButton menuItem = new CommandBarButton(resourceManager.GetString("MenuItem.Text"), "", null, AdminURN);
			menuItem.HasSeparator = true;
			if (actApp.Explorer.CommandBarCollection.GetBarControl(AdminURN) == null)
				actApp.Explorer.CommandBarCollection[actApp.Explorer.CONNECTED_MENUBAR].ControlCollection[toolsURN].AddSubItem(menuItem, 7);
            // The enabled state is recomputed from the current role on every rebuild.
            actApp.Explorer.SetActButtonItemEnabled(AdminURN, actApp.ActFramework.CurrentUser.Role.CanI(Act.Framework.Features.FeatureManager.Database_Maintenance));
		}

		private void CreateAdminGuideMenuItem()
		{
			CommandBarButton menuItem = new CommandBarButton(resourceManager.GetString("MenuItem.AdminGuide"), "", null, AdminGuideURN);
			// Added only when absent, because nothing ever removes the guide item.
			if (actApp.Explorer.CommandBarCollection.GetBarControl(AdminGuideURN) == null)
				actApp.Explorer.CommandBarCollection[0].ControlCollection[onlineManualsURN].AddSubItem(menuItem);
		}

		private void MenuHandler(string URN)
		{
			Process.Start(System.IO.Path.Combine(installPath, "WebAdmin.exe"));
		}
	
		private void AdminGuideMenuHandler(string URN)
		{
			// The guide's file name comes from the resources, so it can change without code
			// changes.
			Process.Start(System.IO.Path.Combine(installPath, resourceManager.GetString("AdminGuide.Filename")));
		}
	}
}
