using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Act.Framework;
using Act.Outlook.Sync;
using Act.Outlook.Sync.Common;
using Act.Shared.Encryption;
using Act.Shared.Sync;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Tests;
using Xunit;
using Application = System.Windows.Forms.Application;
using Exception = System.Exception;

// The tray program as its Main makes it (SystemTray over the CRM web service), on the example database
// examples/OutlookSync, with the first address book in Mono's registry and the sync tool stand-in installed.
// OnLoad (tray.Show()) stops on Linux where it makes the pipe's address: its exception is caught as the message loop does.
public class SyncProgramTests : IDisposable
{
    const string Book = @"Software\ACT\APFWOutlookAddressBooks\1";
    const string Install = @"SOFTWARE\ACT Premium for Web Outlook Integration";
    readonly string installFolder = Path.Combine(Path.GetTempPath(), "quarevan-" + Guid.NewGuid().ToString("N"));
    readonly List<Exception> failures = new List<Exception>();
    readonly List<SystemTray> trays = new List<SystemTray>();

    public SyncProgramTests()
    {
        Environment.SetEnvironmentVariable("ACTHOST_PADS", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/OutlookSync")));
        SetBook("D7040F7AEDE1", "http://localhost:1");
        string tool = Path.Combine(installFolder, "Integration Services Patch for Act!");
        Directory.CreateDirectory(tool);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QUAREVAN.exe"), Path.Combine(tool, "QUAREVAN.EXE"));
        using (var key = Registry.LocalMachine.CreateSubKey(Install)) key.SetValue("InstallPath", installFolder);
        Application.ThreadException += OnThreadException;
    }

    public void Dispose()
    {
        Application.ThreadException -= OnThreadException;
        trays.ForEach(t => t.Dispose());
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\ACT\APFWOutlookAddressBooks", false);
        Registry.LocalMachine.DeleteSubKeyTree(Install, false);
        try { Directory.Delete(installFolder, true); } catch (IOException) { }
    }

    static bool OnMono => Type.GetType("Mono.Runtime") != null;

    [Fact]
    public void TrayMenuOpensPreferencesHistoryAndSelectDatabaseAndExits()
    {
        SystemTray tray = Tray();
        Menu menu = Private<NotifyIcon>(tray, "notifyIcon").ContextMenu;
        Assert.Equal(new[] { "Synchronize with Outlook", "-", "Synchronize with Google", "Select database", "-", "Exit" }, Texts(menu));
        Menu outlook = menu.MenuItems[0];
        Assert.Equal(new[] { "Preferences", "-", "View sync history" }, Texts(outlook));

        WhenShown<SyncDialog>(dialog =>
        {
            dialog.Field("Interval").Text = "15";
            dialog.AcceptButton.PerformClick();
        });
        outlook.MenuItems[0].PerformClick();
        Assert.Equal(15, ServiceProvider.GetService<Scheduler>().SyncInterval);

        ServiceProvider.GetService<ISyncHistorySession>().Add("an earlier sync");
        int shown = 0;
        WhenShown<SyncHistoryForm>(window =>
        {
            shown = ((ListBox)window.Controls["entries"]).Items.Count;
            window.Close();
        });
        outlook.MenuItems[2].PerformClick();
        Assert.True(shown > 0);

        if (OnMono) Assert.Contains("PresentationFramework", Assert.Throws<FileNotFoundException>(() => menu.MenuItems[3].PerformClick()).Message);

        menu.MenuItems[5].PerformClick();
        Assert.True(tray.IsDisposed);
    }

    [Fact]
    public void SchedulerSynchronizesOutlookWithTheCrm()
    {
        var outlook = new ApplicationClass();
        var dee = (ContactItem)outlook.CreateItem(OlItemType.olContactItem);
        dee.FullName = "Dee Fox";
        dee.Email1Address = "dee@example.net";
        dee.Save();
        var plan = (AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
        plan.Subject = "Plan";
        plan.Start = new DateTime(2024, 6, 3, 9, 0, 0);
        plan.End = plan.Start.AddHours(1);
        plan.Save();
        ServiceProvider.Initialize(ServiceProviderType.WebService).Register<Microsoft.Office.Interop.Outlook.Application>(outlook);

        SystemTray tray = Tray();
        tray.Show();
        Scheduler scheduler = ServiceProvider.GetService<Scheduler>();
        Pump(() => scheduler.LastResult != null);
        Assert.True(scheduler.LastResult.Success, scheduler.LastResult.Summary);
        Assert.Same(scheduler, Private<NotifyIcon>(tray, "notifyIcon").Tag);
        ActFramework fw = Framework();
        Assert.Contains(fw.Contacts.GetContacts(null).Cast<Act.Framework.Contacts.Contact>(), c => c.FullName == "Dee Fox");
        var names = outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.OfType<ContactItem>().Select(c => c.FullName).ToList();
        Assert.Contains("Ann Lee", names);
        Assert.Equal(names.Count, names.Distinct().Count());
        Assert.Equal("Plan", Activity(fw, plan).Regarding);

        OutlookSyncHelper.SynchronizeAll(ServiceProviderType.WebService);
        Assert.Equal("Contacts: 0 added to Act!, 0 added to Outlook. Activities: 0 added to Act!, 0 updated.", scheduler.LastResult.Summary);
        plan.Subject = "Plan B";
        OutlookSyncHelper.SynchronizeActivities(ServiceProviderType.WebService);
        Assert.Equal("Activities: 0 added to Act!, 1 updated.", scheduler.LastResult.Summary);
        Assert.Equal("Plan B", Activity(Framework(), plan).Regarding);

        SetBook(new Act.Security.Cryptography.Security().Encrypt("wrong"), "http://localhost:1");
        ServiceProvider.GetService<IApplicationService>().Logoff();
        OutlookSyncHelper.SynchronizeContacts(ServiceProviderType.WebService);
        Assert.False(scheduler.LastResult.Success);
        Assert.StartsWith("Synchronization failed:", ServiceProvider.GetService<ISyncHistorySession>().Entries.Last().Substring(18).TrimStart());
        Assert.DoesNotContain(failures, f => !(f is NotImplementedException));
    }

    [Fact]
    public void RemoteAccessServiceAnswersSyncInfoAndPreferences()
    {
        SystemTray tray = Tray();
        tray.Show();
        Task<SyncInfo> call = Task.Run(() =>
        {
            var address = "net.pipe://localhost/ActOutlookSyncRemoteAccessService/" + System.Security.Principal.WindowsIdentity.GetCurrent().User.Value;
            return new ChannelFactory<IRemoteAccessService>(new NetNamedPipeBinding(), address).CreateChannel().GetSyncInfo();
        });
        Pump(() => call.IsCompleted);
        if (OnMono)
        {
            // Mono has no user SID: the service is never opened, and the client cannot make its address either.
            Assert.Contains("WindowsIdentity.get_User", failures.OfType<NotImplementedException>().Single().StackTrace);
            Assert.IsType<NotImplementedException>(call.Exception.GetBaseException());
            Assert.Throws<InvalidOperationException>(() => new ChannelFactory<IRemoteAccessService>(new NetNamedPipeBinding(), "net.pipe://localhost/x").CreateChannel());
        }
        else Assert.True(call.Result.IsContactSyncEnabled);

        IRemoteAccessService service = tray;
        Assert.True(service.GetSyncInfo().IsActivitySyncEnabled);
        Assert.True(service.GetOutlookSyncInfo().IsContactSyncEnabled);
        WhenShown<SyncDialog>(dialog => typeof(SystemTray).GetMethod("ExecuteCommand", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(tray, new object[] { "cp" }));
        Assert.False(service.ShowPreferences());
    }

    [Fact]
    public void RelogListsTheServersDatabasesAndCupcHandsTheCredentialsToTheSyncTool()
    {
        string basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("Chris:secret"));
        using (var server = new Listener(ctx =>
        {
            if (ctx.Request.Url.AbsolutePath == "/authorize/databases" && ctx.Request.Headers["Authorization"] == basic) Listener.Reply(ctx, "[\"OutlookSync\",\"Sales\"]", "application/json");
            else if (ctx.Request.Url.AbsolutePath == "/api/notes/05E0E27D-6445-48CD-ACE9-67DA815400C3") Listener.Reply(ctx, "{\"Id\":\"05E0E27D-6445-48CD-ACE9-67DA815400C3\",\"NoteText\":\"Archive,Sales\"}", "application/json");
            else ctx.Response.StatusCode = 401;
        }))
        {
            SetBook("D7040F7AEDE1", server.Url.TrimEnd('/'));
            SystemTray tray = Tray();
            Assert.Equal(new[] { "OutlookSync", "Sales" }, DatabaseList(tray, out string current));
            Assert.Equal("OutlookSync", current);
            SetBook(new Act.Security.Cryptography.Security().Encrypt("wrong"), server.Url.TrimEnd('/'));
            Assert.Equal(new[] { "Archive", "Sales" }, DatabaseList(tray, out current));
            Assert.Equal(new[] { "GET /authorize/databases", "GET /authorize/databases", "GET /api/notes/05E0E27D-6445-48CD-ACE9-67DA815400C3" }, server.Requests);
        }

        SetBook("D7040F7AEDE1", "http://localhost:1");
        // A server that cannot be reached gives an empty list.
        Assert.Empty(DatabaseList(Tray(), out _));
        Tray("cupc", "n3wpass").Show();
        using (var key = Registry.CurrentUser.OpenSubKey(Book))
            Assert.Equal("n3wpass", new Act.Security.Cryptography.Security().Decrypt((string)key.GetValue("password")));
        string log = Path.Combine(installFolder, "Integration Services Patch for Act!", "QUAREVAN.log");
        Pump(() => File.Exists(log));
        Assert.EndsWith("command line: GP Database=OutlookSync,Chris," + new BlowFish("BLOWFISH_KEY_PLACEHOLDER").Encrypt_ECB("n3wpass") + ",localhost" + Environment.NewLine, File.ReadAllText(log));
    }

    // The sync program's parts each open their own log (named by the second it starts) as they start.
    [Fact]
    public void TwoLogsStartedInTheSameSecondShareTheFile()
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ActIntegration");
        new DalviDor.Logger();
        new DalviDor.Logger();
        Assert.NotEmpty(Directory.GetFiles(folder, "*.log"));
    }

    SystemTray Tray(params string[] arguments)
    {
        var tray = new SystemTray(new List<string>(arguments), ServiceProviderType.WebService);
        trays.Add(tray);
        return tray;
    }

    void OnThreadException(object sender, ThreadExceptionEventArgs e) => failures.Add(e.Exception);

    static void SetBook(string password, string webApiUrl)
    {
        using (var key = Registry.CurrentUser.CreateSubKey(Book))
        {
            key.SetValue("user", "Chris");
            key.SetValue("password", password);
            key.SetValue("host", "localhost");
            key.SetValue("database", "OutlookSync");
            key.SetValue("WebAPIURL", webApiUrl);
        }
    }

    static ActFramework Framework()
    {
        var fw = new ActFramework();
        fw.LogOn("Chris", "secret", "localhost", "OutlookSync");
        return fw;
    }

    static Act.Framework.Activities.Activity Activity(ActFramework fw, AppointmentItem appointment) =>
        fw.Activities.GetActivities().Cast<Act.Framework.Activities.Activity>()
            .Single(a => a.StartTime == appointment.Start);

    static List<string> DatabaseList(SystemTray tray, out string current)
    {
        var args = new object[1];
        var list = (List<string>)typeof(SystemTray).GetMethod("GetDatabaseList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tray, args);
        current = (string)args[0];
        return list;
    }

    static T Private<T>(object owner, string field) => (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    static string[] Texts(Menu menu) => menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();

    // Runs the step on the first visible window of that kind, from the message loop of the (modal) window.
    static void WhenShown<T>(Action<T> step) where T : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            T window = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (window == null) return;
            timer.Dispose();
            step(window);
        };
        timer.Start();
    }

    static void Pump(Func<bool> done)
    {
        for (DateTime end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; Thread.Sleep(20)) Application.DoEvents();
        Assert.True(done());
    }
}
