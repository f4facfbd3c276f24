using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Shared.Licensing;
using Act.UI;
using Act.UI.Core;
using Microsoft.Win32;
using Xunit;

public class AdminPluginTests
{
    const string AdminPanelUrn = "Brametor:Admin/Tools/AdminPanel";

    // The CRM install folder (HKLM\SOFTWARE\ACT\Install) with a database "Plug56": an administrator and a standard user.
    static string InstallFolder()
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(root, "logs"));
        File.WriteAllText(Path.Combine(root, "Plug56.pad"), "<ACTDatabase name=\"Plug56\" host=\"localhost\" location=\"Plug56.xml\"/>");
        File.WriteAllText(Path.Combine(root, "Plug56.xml"),
            "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/><User name=\"Pat\" password=\"\" role=\"Standard\"/></ActData>");
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\Install")) key.SetValue("InstallPath", root);
        return root;
    }

    // The CRM program as examples/PluginHost plays it: the window, the plug-in assembly loaded, a database to log on to.
    static ActApplication Host(string plugin)
    {
        string root = InstallFolder();
        var app = new ActApplication();
        app.LoadPlugins(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plugin));
        app.Tag = Path.Combine(root, "Plug56.pad");
        return app;
    }

    static CommandBarControl AdminPanelItem(ActApplication app) =>
        app.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[AdminPanelUrn];

    [Fact]
    public void TheAdminPanelItemIsRefusedBelowThePremiumTier()
    {
        using (ActApplication app = Host("MibeNo.dll"))
        {
            app.LogOn((string)app.Tag, "Chris", "secret");
            Assert.Equal("Admin Panel...", AdminPanelItem(app).Text);
            Assert.False(AdminPanelItem(app).Enabled);
        }
    }

    [Fact]
    public void OnThePremiumTierTheItemOpensTheAdminPanelForAnAdministrator()
    {
        using (ActApplication app = Host("MibeNo.dll"))
        {
            app.ActFramework.LicenseManager.ProductTier = ProductTier.Premium;
            app.LogOn((string)app.Tag, "Chris", "secret");
            Assert.True(AdminPanelItem(app).Enabled);

            string opened = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Form panel = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "MibeNo.AdminPanel");
                if (panel == null) return;
                Application.Idle -= idle;
                opened = panel.Text;
                panel.Close();
            };
            Application.Idle += idle;
            AdminPanelItem(app).PerformClick();
            Assert.Equal("Web Admin", opened);
        }
    }

    [Fact]
    public void AStandardUserGetsTheItemDisabledAndNoCommand()
    {
        using (ActApplication app = Host("MibeNo.dll"))
        {
            app.ActFramework.LicenseManager.ProductTier = ProductTier.Premium;
            app.LogOn((string)app.Tag, "Pat", "");
            Assert.False(AdminPanelItem(app).Enabled);
            AdminPanelItem(app).PerformClick(); // disabled, and no command is registered: nothing opens
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().FullName == "MibeNo.AdminPanel");
        }
    }

    [Fact]
    public void TheOtherVersionGatesItsItemByRoleOnly()
    {
        using (ActApplication app = Host("APFWPlugin.dll"))
        {
            app.LogOn((string)app.Tag, "Chris", "secret");
            Assert.True(AdminPanelItem(app).Enabled);
            app.LogOff();
            app.LogOn((string)app.Tag, "Pat", "");
            Assert.False(AdminPanelItem(app).Enabled);
        }
    }

    [Fact]
    public void TheInstallerCopiesThePlugInIntoThePluginsFolderAndRemovesIt()
    {
        string plugins = Path.Combine(InstallFolder(), "Plugins");
        Directory.CreateDirectory(plugins);
        var installer = new MibeNo.AdminPluginInstaller();
        var state = new System.Collections.Hashtable();
        installer.Install(state);
        Assert.True(File.Exists(Path.Combine(plugins, "MibeNo.dll")));
        installer.Uninstall(state);
        Assert.False(File.Exists(Path.Combine(plugins, "MibeNo.dll")));
    }
}
