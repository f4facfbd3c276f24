using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using MibeNo;
using Microsoft.Win32;
using Tests;
using Xunit;

public class AdminPanelTests
{
    // A CRM install folder as the admin program expects it (named by HKLM\SOFTWARE\ACT\Install), its web site folder APFW
    // and a database "Web23" with an administrator and a standard user.
    static string Install()
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        foreach (string folder in new[] { "logs", "PadFiles", "APFW", "Databases" })
            Directory.CreateDirectory(Path.Combine(root, folder));
        File.WriteAllText(Path.Combine(root, "act!.exe.config"), "<configuration><Installation installedLanguage=\"en-US\"/></configuration>");
        File.WriteAllText(Path.Combine(root, "Databases", "Web23.pad"), "<ACTDatabase name=\"Web23\" host=\"localhost\" location=\"Web23.xml\"/>");
        File.WriteAllText(Path.Combine(root, "Databases", "Web23.xml"),
            "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/><User name=\"Pat\" password=\"\" role=\"Standard\"/></ActData>");
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\Install")) key.SetValue("InstallPath", root);
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\AdminLog")) key.SetValue("AdminLogging", 1);
        return root;
    }

    static readonly ResourceManagerText Text = new ResourceManagerText();

    // The program's saved settings: which test pages passed (tab-separated), and the last tab (the first).
    static void Saved(string validPages)
    {
        var settings = (System.Configuration.ApplicationSettingsBase)typeof(AdminPanel).Assembly.GetType("MibeNo.Properties.Settings").GetProperty("Default").GetValue(null);
        settings["ValidPages"] = validPages;
        settings["LastTab"] = 0;
    }

    // The panel as saved after a run where the web server and Windows user tests passed, on its Databases page.
    static AdminPanel PanelAfterPassedTests(string install)
    {
        Saved("True\tTrue\tFalse\t");
        var panel = new AdminPanel(install);
        panel.Show();
        // The Databases page, with the IIS look-up (WebSiteFinder over ADSI, Windows-only) stood in: marked as started, and
        // the site's virtual directories handed over as the finder does.
        typeof(AdminPanel).GetField("databasePageSetup", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel, true);
        ((TabControl)panel.Controls.Find("tabControl1", true)[0]).SelectedIndex = 2;
        typeof(AdminPanel).GetMethod("LoadDirectories", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(panel, new object[] { Path.Combine(install, "APFW"), new[] { "APFW" } });
        return panel;
    }

    [Fact]
    public void StartsInTheInstallFolderAndTestsTheWebServer()
    {
        string install = Install();
        Saved("");
        string banner = null, title = null;
        var dialogs = new Dialogs();
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Application.Idle -= idle;
            Form panel = Application.OpenForms.OfType<AdminPanel>().First();
            title = panel.Text;
            ((Button)panel.Controls.Find("btnTestWebServer", true)[0]).PerformClick();
            banner = panel.Controls.Find("errorInfoArea", true)[0].Visible ? Text["Banner_Page0"] : null;
            ((Button)panel.Controls.Find("btnClose", true)[0]).PerformClick();
        };
        Application.Idle += idle;
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(install);
        // Set again just before the start: other test assemblies running at the same time write the same registry value.
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\Install")) key.SetValue("InstallPath", install);
        try { Run.Main("WebAdmin"); }
        finally { Directory.SetCurrentDirectory(cwd); dialogs.Dispose(); }

        Assert.Equal("Web Admin", title);
        // No IIS metabase here: the test fails on the program's own error path and shows the page's banner.
        Assert.Single(dialogs.Messages);
        Assert.Equal(Text["Banner_Page0"], banner);
        var log = new XmlDocument();
        log.Load(Path.Combine(install, "logs", "AFWAdminLog.log"));
        Assert.NotNull(log.SelectSingleNode("/AFWAdminLog/TestWebServer/Exception"));
    }

    [Fact]
    public void AddsATestedDatabaseToTheAdminXmlAndRemovesIt()
    {
        string install = Install();
        string adminXml = Path.Combine(install, "PadFiles", "Admin.xml");
        using (var dialogs = new Dialogs { PadFile = Path.Combine(install, "Databases", "Web23.pad"), User = "Chris", Password = "secret" })
        using (var panel = PanelAfterPassedTests(install))
        {
            Assert.Equal("APFW", new XmlDocument { InnerXml = File.ReadAllText(adminXml) }.SelectSingleNode("/VirtualDirectoryStore/virtualDirectory/@name").Value);

            Dialogs.Click(panel, "btnAdd");
            // The database's folders are checked by AFWValidation run as the web site's Windows user; that start is
            // Windows-only, so the check fails and the database is listed as not valid.
            Assert.Equal(new[] { Text["CantAccessDatabaseFolders"] }, dialogs.Messages);
            XmlNode db = new XmlDocument { InnerXml = File.ReadAllText(adminXml) }.SelectSingleNode("/VirtualDirectoryStore/virtualDirectory[@name='APFW']/database");
            Assert.Equal("Web23|localhost|False", db.Attributes["dbName"].Value + "|" + db.Attributes["dbHost"].Value + "|" + db.Attributes["valid"].Value);

            ((ListBox)panel.Controls.Find("lbDatabases", true)[0]).SelectedIndex = 0;
            Dialogs.Click(panel, "btnRemove");
            Dialogs.Click(panel, "btnClose");
        }
        Assert.Null(new XmlDocument { InnerXml = File.ReadAllText(adminXml) }.SelectSingleNode("//database"));
    }

    [Fact]
    public void ClosingTheWindowSavesTheRemovedDatabase()
    {
        string install = Install();
        using (var dialogs = new Dialogs { PadFile = Path.Combine(install, "Databases", "Web23.pad"), User = "Chris", Password = "secret" })
        using (var panel = PanelAfterPassedTests(install))
        {
            Dialogs.Click(panel, "btnAdd");
            ((ListBox)panel.Controls.Find("lbDatabases", true)[0]).SelectedIndex = 0;
            Dialogs.Click(panel, "btnRemove");
            panel.Close();
        }
        Assert.Null(new XmlDocument { InnerXml = File.ReadAllText(Path.Combine(install, "PadFiles", "Admin.xml")) }.SelectSingleNode("//database"));
    }

    [Fact]
    public void AUserWhoIsNoAdministratorIsAskedThreeTimesAndNothingIsAdded()
    {
        string install = Install();
        using (var dialogs = new Dialogs { PadFile = Path.Combine(install, "Databases", "Web23.pad"), User = "Pat", Password = "" })
        using (var panel = PanelAfterPassedTests(install))
        {
            Dialogs.Click(panel, "btnAdd");
            Assert.Equal(Enumerable.Repeat(Text["NotAnAdmin"], 3), dialogs.Messages);
        }
        Assert.Null(new XmlDocument { InnerXml = File.ReadAllText(Path.Combine(install, "PadFiles", "Admin.xml")) }.SelectSingleNode("//database"));
    }

    // The validation service (AFWValidationSrvc, not in the project) answered by a local listener: the proxy's calls.
    [Fact]
    public void TheValidationServiceProxyAsksForTheAccountAndTheAccess()
    {
        const string Envelope = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>{0}</soap:Body></soap:Envelope>";
        using (var service = new Listener(ctx =>
        {
            string action = ctx.Request.Headers["SOAPAction"].Trim('"');
            Listener.Reply(ctx, string.Format(Envelope, action.EndsWith("ValidateUser")
                ? "<ValidateUserResponse xmlns=\"http://tempuri.org/\"><ValidateUserResult>WEB1\\ASPNET</ValidateUserResult></ValidateUserResponse>"
                : "<ValidateAccessResponse xmlns=\"http://tempuri.org/\"><ValidateAccessResult>true</ValidateAccessResult></ValidateAccessResponse>"), "text/xml; charset=utf-8");
        }))
        {
            var proxy = new MibeNo.localhost.ValidateAFWServer { Url = service.Url };
            Assert.Equal("WEB1\\ASPNET", proxy.ValidateUser());
            Assert.True(proxy.ValidateAccess());
        }
    }
}

// The admin program's own texts (MibeNo.strings).
class ResourceManagerText
{
    readonly System.Resources.ResourceManager strings = new System.Resources.ResourceManager("MibeNo.strings", typeof(AdminPanel).Assembly);
    public string this[string key] => strings.GetString(key);
}
