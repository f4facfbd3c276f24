using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Act.Framework;
using History = Act.Framework.Histories.History;
using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Activities;
using Act.Outlook.API.Services.Preferences;
using Act.Outlook.API.Services.TaskPanes;
using Act.Outlook.UI.Dialogs;
using Act.Outlook.UI.ViewModels;
using Act.WebAPI.Contracts;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Tests;
using Xunit;

// The add-in started once in the Outlook host (it keeps its services for the process), on the example database, with
// the example's watch list of appointments: a mail is sent (private, as the compose ribbon's check box says), a mail
// arrives, the side bar is toggled, and Outlook quits.
public sealed class AddinFixture : IDisposable
{
    const string Books = @"Software\ACT\APFWOutlookAddressBooks";
    static readonly string Examples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/DalviDor"));
    readonly string appData = Path.Combine(Path.GetTempPath(), "dalvidor-addin-" + Guid.NewGuid().ToString("N"));
    public readonly string Output;

    public AddinFixture()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        Environment.SetEnvironmentVariable("ACTHOST_PADS", Examples);
        Directory.CreateDirectory(Path.Combine(appData, "DalviDor"));
        File.Copy(Path.Combine(Examples, "AppointmentWatcher.xml"), WatchList);
        using (var key = Registry.CurrentUser.CreateSubKey(Books + @"\1"))
        {
            key.SetValue("user", "Chris");
            key.SetValue("password", "D7040F7AEDE1");
            key.SetValue("host", "localhost");
            key.SetValue("database", "DalviDor");
            key.SetValue("WebAPIURL", "http://localhost:1");
        }
        Output = Run.Main("OutlookHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalviDor.dll"), "Open", "chkPrivate", "Send", "NewMail", "btnToggleBar",
            "--outbox", "chris@example.com,Bob Day <bob@example.org>,Report,see attached", "--mail", "Ann Lee <ann@example.org>,chris@example.com,Hello,Hi there",
            "--user", "chris@example.com");
    }

    public string WatchList => Path.Combine(appData, "DalviDor/AppointmentWatcher.xml");

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Books, false);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        try { Directory.Delete(appData, true); } catch (IOException) { }
    }
}

public class DalviDorTests : IClassFixture<AddinFixture>
{
    readonly AddinFixture fixture;

    public DalviDorTests(AddinFixture fixture) => this.fixture = fixture;

    static Act.Outlook.API.Services.Database.ActDatabase Database => ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;

    static ActFramework Framework()
    {
        var fw = new ActFramework();
        fw.LogOn("Chris", "secret", "localhost", "DalviDor");
        return fw;
    }

    // The history recorded for the mail with that subject (received mail is recorded in the background).
    static History HistoryOf(string subject)
    {
        for (int i = 0; i < 50; i++)
        {
            var found = Framework().Histories.GetHistories().Cast<History>().FirstOrDefault(h => h.Regarding == subject);
            if (found != null) return found;
            Thread.Sleep(100);
        }
        return null;
    }

    [Fact]
    public void ASentMailIsRecordedForItsRecipientsAsTheComposeRibbonSays()
    {
        Assert.Contains("click 'chkPrivate'", fixture.Output);
        Assert.True(Database.Connected);
        var history = HistoryOf("Report");
        Assert.Equal(("Bob Day", 16, true), (history.ContactList[0].FullName, history.HistoryTypeID, history.IsPrivate));
        Assert.Contains("see attached", history.Details);
    }

    [Fact]
    public void AReceivedMailIsRecordedForItsSender()
    {
        var history = HistoryOf("Hello");
        Assert.Equal(("Ann Lee", 104, false, ""), (history.ContactList[0].FullName, history.HistoryTypeID, history.IsPrivate, history.Details));
    }

    // The explorer ribbon's Toggle Sidebar (its WPF load failed, the button still works) shows the side bar's task pane.
    [Fact]
    public void ToggleSidebarShowsTheSideBar()
    {
        Assert.Contains("click 'btnToggleBar'", fixture.Output);
        Assert.True(ServiceContainer.Current.Get<ITaskPaneService>().IsTaskPaneVisible);
    }

    [Fact]
    public void AtQuitTheActivityOfADeletedAppointmentIsDeleted()
    {
        Assert.Empty(Framework().Activities.GetActivitiesByID(null, new[] { Guid.Parse("5d1f1c6e-3c1a-4b5e-9a41-7a9e2c0d1e01") }).Cast<object>());
        Assert.DoesNotContain("<AppointmentWatchItem>", File.ReadAllText(fixture.WatchList));
    }

    // Behind the attach dialogs: an address without a contact becomes one, or is ignored from now on.
    [Fact]
    public async Task TheAttachResultsCreateContactsForUnknownAddressesOrIgnoreThem()
    {
        var vm = new AttachResultsDialogViewModel(Database);
        var zed = new Contact { FullName = "Zed New", EmailAddress = "zed@example.net" };
        var spam = new Contact { EmailAddress = "spam@example.net" };
        var section = new AttachResultsEmailSection { Id = "1" };
        foreach (var c in new[] { zed, spam }) { vm.UnmatchedContacts.Add(c); section.UnmatchedContacts.Add(c); }
        vm.EmailSections.Add(section);
        bool closed = false;
        vm.CloseRequested += (s, e) => closed = true;

        Assert.True(await vm.CreateContact(zed));
        Assert.Equal("Zed New", (await Database.Contacts.GetContactFromEmail("zed@example.net")).Single().FullName);
        vm.Ignore(spam);
        Assert.Equal(new[] { zed }, vm.ExistingContacts);
        Assert.Equal(new[] { zed }, section.ExistingContacts);
        Assert.Empty(vm.UnmatchedContacts);
        Assert.True(new IgnoredEmailService().IsIgnored("spam@example.net"));
        vm.Done();
        Assert.True(closed);
    }

    // Behind the Schedule Activity dialog: the activity scheduled for the invitees, with its type and priority.
    [Fact]
    public async Task AScheduledActivityIsAddedForItsInvitees()
    {
        var vm = new CreateActivityVm(Database.Activities) { Regarding = "Lunch", AllDay = true };
        vm.ActivityType = vm.ActivityTypes.Single(t => t.Name == "Meeting");
        vm.Invitees.Add(await Database.Contacts.GetContactFromId(Database.Contacts.GetContactFromEmail("ann@example.org").Result[0].Id));
        Assert.Equal("Medium", vm.Priority.Name);
        var occurrence = new ActivityOccurrence();
        VMSupportEx.InitializeFromVm(occurrence, vm);
        string id = await Database.Activities.AddActivityOccurrence(occurrence);

        var activity = Framework().Activities.GetActivitiesByID(null, new[] { Guid.Parse(id) })[0];
        Assert.Equal(("Lunch", "Meeting", "Ann Lee"), (activity.Regarding, activity.ActivityType.Name, activity.GetContacts()[0].FullName));
        Assert.Null(occurrence.EndTime);
        Assert.True(occurrence.IsTimeless);
    }

    // Behind the New Contact dialog and the preferences dialog; the address book picks and adds recipients.
    [Fact]
    public void TheDialogsViewModelsKeepTheirRules()
    {
        var contact = new ContactDialogVm(new Contact { EmailAddress = "kim@example" });
        Assert.False(contact.CanSave);
        contact.FirstName = "Kim";
        contact.LastName = "Ray";
        Assert.Equal("Kim Ray", contact.CurrentContact.FullName);
        Assert.False(contact.CanSave);
        contact.EmailAddress = "kim@example.net";
        Assert.True(contact.CanSave);

        var preferences = new PreferencesVm(new OptionsWrapper(Database)) { CreateMissingContacts = true };
        Assert.Equal(new[] { new OptionsWrapper(Database).HistoryCreateContactsKey }, preferences.ChangedPreferences.Select(p => p.Key));

        var mail = (MailItem)new ApplicationClass("chris@example.com").CreateItem(OlItemType.olMailItem);
        var book = new AddressbookVm(mail);
        Assert.Equal(1, book.Search("bob@home.example").Result);
        book.Toggle(book.Contacts[0]);
        book.AddRecipients(OlMailRecipientType.olCC);
        Assert.Equal("bob@example.org", mail.Recipients[1].Address);

        var actions = new CreateActionList();
        actions.Add(CreateStatus.Success, "Ann (Hello)", book.Selected);
        actions.Add(CreateStatus.Error, "Bob (Hi)", null);
        Assert.Equal("Success: Ann (Hello) - Bob Day" + Environment.NewLine + "Error: Bob (Hi)", actions.GetNotificationMessage(null));
    }
}
