using System;
using System.IO;
using System.Linq;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Web;
using APFWOutlookServiceClient;
using Microsoft.Win32;
using ScratchPadWeb;
using ScratchPadWeb.Persistence;
using ScratchPadWeb.ViewModel;
using Tests;
using Xunit;

// What is behind the scratch-pad window, joined as ScratchPadWebApplication.OnStartup joins it: the address book in
// the registry, the export settings built from it, and the pad kept in the application data folder (a folder of the
// test's own).
public class ScratchPadWebTests : IDisposable
{
    const string Key = @"HKEY_CURRENT_USER\Software\ACT\APFWScratchpad";
    readonly string appData = Path.Combine(Path.GetTempPath(), "053-" + Guid.NewGuid().ToString("N"));
    readonly ScratchPadWebOutlookAddressBookService addressBook = new ScratchPadWebOutlookAddressBookService();

    public ScratchPadWebTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        Services services = Services.GetServiceProvider();
        services.AddService(typeof(IConfigurationService), new ScratchPadWebConfiguationService());
        services.AddService(typeof(IOutlookAddressBookService), addressBook);
        services.AddService(typeof(IWebOutlookAddressBookService), addressBook);
    }

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\ACT\APFWScratchpad", false);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        if (Directory.Exists(appData)) Directory.Delete(appData, true);
    }

    [Fact]
    public void PadIsSavedAndReloaded()
    {
        var pad = new WebScratchPadViewModel(new WebScratchPadPersistenceService(), new WebActConnect());
        Assert.Equal("", pad.Text);
        pad.Text = "Call Ann about the renewal\n<and> the invoice";
        pad.Save();

        Assert.True(File.Exists(Path.Combine(appData, "ACT/ACT Data/ACT!ScratchpadWeb.xml")));
        Assert.Equal(pad.Text, new WebScratchPadViewModel(new WebScratchPadPersistenceService(), new WebActConnect()).Text);
    }

    [Fact]
    public void ExportPostComesFromTheAddressBookEntryInTheRegistry()
    {
        using (var server = new Listener(ctx => ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/APFW/SPImport/TestAccess.htm" ? 200 : 404))
        {
            string url = server.Url.TrimEnd('/'), password = new Security().Encrypt("secret");
            addressBook.SaveAddressBook(0, new WebDatabaseInfo("crm-server", "Sales", "Chris", password, false, url, "APFW"));
            Assert.Equal(url, Registry.GetValue(Key, "WebServiceURL", null));
            var stored = (WebDatabaseInfo)new ScratchPadWebOutlookAddressBookService().FirstAddressBook;
            Assert.Equal(("crm-server", "Sales", "Chris", password, "APFW"), (stored.Host, stored.Database, stored.UserName, stored.Password, stored.VirtualFolderName));

            var config = new WebExportConfig { ExportType = WebExportType.Activity, ActivityType = WebActivityType.Meeting, ExportData = "Renewal & terms" };
            Assert.Equal(url + "/APFW/SilentLogin.aspx", config.LoginURL);
            Assert.Equal("dbServer=crm-server&dbName=Sales&userName=Chris", config.StatusPostData);
            var post = config.ExportPostData.Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
            Assert.Equal("crm-server|Sales|Chris|" + password, new Security().Decrypt(Uri.UnescapeDataString(post["info"])));
            Assert.Equal(("Renewal & terms", url + "/APFW/SPImport/SPImportManager.aspx", url + "/APFW/SPImport/SPImportStatus.aspx?loginFailed=true", "Activity", "2"),
                (Uri.UnescapeDataString(post["regarding"]), post["redirUrl"], post["failURL"], post["irecType"], post["iaType"]));

            string failReason;
            Assert.True(config.ValidateServerConnection(out failReason));
            Assert.Equal("HEAD /APFW/SPImport/TestAccess.htm", server.Requests.Single());

            // Another folder: the test page is not there, and the export does not go ahead.
            addressBook.SaveAddressBook(0, new WebDatabaseInfo("crm-server", "Sales", "Chris", password, false, url, "Other"));
            config.RefreshConfigVals();
            Assert.False(config.ValidateServerConnection(out failReason));
            Assert.Contains("404", failReason);
        }
    }
}
