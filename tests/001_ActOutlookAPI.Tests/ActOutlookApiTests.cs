using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Act.Framework;
using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Activities;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.API.Services.Preferences;
using Act.Outlook.API.Services.Templates;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using DalviDor;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Tests;
using Xunit;

// 001 started as the add-in starts it (AddinAPIHelper, then PrepareApi), on the example database, with two address books
// in the registry (the default one and one with a wrong password) and the application data in a folder of the test's own.
public sealed class ApiFixture : IDisposable
{
    public const string Books = @"Software\ACT\APFWOutlookAddressBooks";
    static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
    public readonly string AppData = Path.Combine(Path.GetTempPath(), "dalvidor-api-" + Guid.NewGuid().ToString("N"));

    public ApiFixture()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
        Environment.SetEnvironmentVariable("ACTHOST_PADS", Path.Combine(Root, "examples/DalviDor"));
        var security = new Act.Security.Cryptography.Security();
        Book(1, security.Encrypt("secret"), true);
        Book(2, security.Encrypt("wrong"), false);
        new AddinAPIHelper().PrepareApi(TaskScheduler.Default, Dispatcher.CurrentDispatcher).Wait();
    }

    public static Act.Outlook.API.Services.Database.ActDatabase Database => ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;

    static void Book(int n, string password, bool isDefault)
    {
        using (var key = Registry.CurrentUser.CreateSubKey(Books + @"\" + n))
        {
            key.SetValue("user", "Chris");
            key.SetValue("password", password);
            key.SetValue("host", "localhost");
            key.SetValue("database", "DalviDor");
            key.SetValue("WebAPIURL", "http://localhost:1");
            key.SetValue("default", isDefault.ToString());
        }
    }

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Books, false);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        try { Directory.Delete(AppData, true); } catch (IOException) { }
    }
}

// The add-in's Outlook wrapper, as the services see it, around the in-memory Outlook.
sealed class Outlook : IOutlookApplication
{
    public readonly ApplicationClass App = new ApplicationClass("chris@example.com");
    public Microsoft.Office.Interop.Outlook.Application Application => App;
    public RecipientInfo GetCurrentOutlookUserEmail(ILogSupport log) => new RecipientInfo("chris@example.com", "Chris Admin");
}

public class ActOutlookApiTests : IClassFixture<ApiFixture>
{
    static readonly CancellationToken None = CancellationToken.None;
    readonly Outlook outlook = new Outlook();

    static ActFramework Framework()
    {
        var fw = new ActFramework();
        fw.LogOn("Chris", "secret", "localhost", "DalviDor");
        return fw;
    }

    static async Task<Contact> ContactOf(string email) =>
        (await ApiFixture.Database.Contacts.GetContactFromEmail(email, await ApiFixture.Database.Contacts.EmailFields()))?.Single();

    [Fact]
    public async Task StartUpLogsOnToTheDefaultAddressBookAndLoadsItsCaches()
    {
        var databases = ServiceContainer.Current.Get<IActDatabaseService>();
        Assert.Equal(2, databases.Databases.Count);
        var primary = databases.PrimaryDatabase;
        Assert.Equal("1", primary.Configuration.KeyId);
        Assert.True(primary.Connected);
        Assert.Equal("Chris", primary.Users.CurrentUserInfo.Username);
        Assert.Equal((int)HistoryEmailRecordingOption.DateTimeSubjectMessage, primary.Preferences.HistoryRecordOption);
        Assert.Contains(primary.Activities.ActivityTypeCache, t => t.Name == "Meeting");
        Assert.Contains(primary.Groups.Groups, g => g.Name == "Customers");

        // The other address book's password is wrong: its log-on is refused and it stays disconnected.
        var other = databases.Databases.Single(d => !d.IsPrimary);
        Assert.False(await other.RefreshTokenAsync(TaskScheduler.Default, Dispatcher.CurrentDispatcher));
        Assert.False(other.Api.Connected);
    }

    [Fact]
    public async Task MailsBecomeHistoriesOfTheirContactsAsTheRecordingOptionSays()
    {
        var activities = ApiFixture.Database.Activities;
        var ann = await ContactOf("ann@example.org");
        var received = new MailItemData(outlook, outlook.App.ReceiveMail("Ann Lee <ann@example.org>", "chris@example.com", "Hello", "Hi there"));
        Assert.Equal(MailItemRootFolder.Inbox, received.MailItemRootFolder);
        string id = await activities.AddHistory(EmailOrigination.Recieved, new[] { ann }, received, HistoryEmailRecordingOption.DateTimeSubject, true, false, true);
        var history = (await ApiFixture.Database.Contacts.GetHistoryAsync(ann.Id, 10, None)).Single(h => h.Id == id);
        Assert.Equal(("Hello", null, 104), (history.Regarding, history.Details, history.HistoryTypeID));

        // A sent mail kept as an attachment: type "sent", and the message file on the history.
        var bob = await ContactOf("bob@example.org");
        MailItem mail = outlook.App.QueueMail("chris@example.com", "Bob Day <bob@example.org>", "Report", "See attached");
        mail.Send();
        using (var sent = new MailItemData(outlook, mail))
        {
            id = await activities.AddHistory(EmailOrigination.Sent, new[] { bob }, sent, HistoryEmailRecordingOption.EmailAsAttachment, true, true, false);
            var recorded = Framework().Histories.GetHistoriesByID(null, new[] { Guid.Parse(id) })[0];
            Assert.Equal((16, true, "Bob Day"), (recorded.HistoryTypeID, recorded.IsPrivate, recorded.ContactList[0].FullName));
            Assert.Contains("Subject: Report", File.ReadAllText(recorded.Attachment.FileName));
        }

        // Nothing is recorded when the option is None or there is no contact.
        Assert.Equal("", await activities.AddHistory(EmailOrigination.Sent, new[] { bob }, received, HistoryEmailRecordingOption.None, true, false, false));
        Assert.Equal("", await activities.AddHistory(EmailOrigination.Sent, new Contact[0], received, HistoryEmailRecordingOption.DateTimeSubject, true, false, false));
    }

    [Fact]
    public async Task RecipientsAreMatchedToContactsByAnyEmailFieldAndMissingOnesCreatedWhenAsked()
    {
        var mail = new MailItemData(outlook, outlook.App.ReceiveMail("Bob <BOB@home.example>", "new@example.net, bob@home.example", "Hi", "Hello"));
        var targets = new RecipientInfoList();
        targets.AddEmailTargets(mail, HistoryContactsOption.All, false);
        Assert.Equal(new[] { "new@example.net", "bob@home.example" }, targets.Select(t => t.EmailAddress));

        var lists = new ContactMatchLists(targets, false);
        await lists.DoSearch();
        Assert.Equal("Bob Day", lists.Matched.Single().FullName);
        Assert.Equal("new@example.net", lists.UnMatched.Single().EmailAddress);

        lists = new ContactMatchLists(targets, true);
        await lists.DoSearch();
        Assert.Equal(2, lists.Matched.Count);
        Assert.Equal(lists.Matched[0].Id, (await ContactOf("new@example.net")).Id);
    }

    [Fact]
    public async Task ChangedPreferencesAreEditedOrAddedOnTheServerAndReadBack()
    {
        var preferences = ApiFixture.Database.Preferences;
        var options = new OptionsWrapper(ApiFixture.Database);
        var changes = new SystemPreferenceList();
        changes.AddIfChanged(options.HistoryIncomingOptionKey, HistoryEmailRecordingOption.EmailAsAttachment, options.ReceivedEmailHistoryType);
        changes.AddIfChanged(options.HistoryCreateContactsKey, true, options.CreateMissingContacts);
        changes.AddIfChanged(options.HistoryAttachPrivateKey, false, options.HistoryAttachIsPrivate);
        var summary = await preferences.SetPreferences(changes);
        Assert.Equal(new[] { options.HistoryIncomingOptionKey }, summary["EDITED"].Select(p => p.Key));
        Assert.Equal(new[] { options.HistoryCreateContactsKey }, summary["ADDED"].Select(p => p.Key));

        Assert.True(await preferences.LoadPreferences());
        Assert.Equal(HistoryEmailRecordingOption.EmailAsAttachment, options.ReceivedEmailHistoryType);
        Assert.True(options.CreateMissingContacts);
    }

    [Fact]
    public void TemplatesIgnoredAddressesAndSettingsAreKeptAsXmlInTheApplicationData()
    {
        ServiceContainer.Current.Get<ITemplateService>().Save(new TemplateDescription { Id = "t1", Name = "Thanks" }, "<p>Thank you</p>");
        var templates = new TemplateService();
        Assert.Equal("Thanks", templates.GetTemplates().Single().Name);
        Assert.Equal("<p>Thank you</p>", templates.GetTemplateBody("t1"));
        new TemplateService().Save(new TemplateDescription { Id = "t2", Name = "Later" }, "<p>Later</p>");
        Assert.Equal(new[] { "Thanks", "Later" }, new TemplateService().GetTemplates().Select(t => t.Name));

        ServiceContainer.Current.Get<IIgnoredEmailService>().Ignore("Spam@Example.com");
        Assert.True(new IgnoredEmailService().IsIgnored("spam@example.COM"));

        var settings = ServiceContainer.Current.Get<ISettingsService>();
        settings.Set(SettingKeys.ShowHistory, true);
        settings.SaveSettings();
        var read = new SettingsService();
        Assert.True(read.Get(SettingKeys.ShowHistory, false));
        Assert.Equal("tel:{0}", read.Get(SettingKeys.CallLinkFormat, ""));
    }

    [Fact]
    public void ACompanysContactsAreReadFromTheWebApiOverHttpWithTheLogOnsToken()
    {
        string auth = null, database = null;
        using (var web = new Listener(ctx =>
        {
            auth = ctx.Request.Headers["Authorization"];
            database = ctx.Request.Headers["Act-Database-Name"];
            Listener.Reply(ctx, "[{\"id\":\"7\",\"fullName\":\"Zoe Web\",\"emailAddress\":\"zoe@example.net\"}]", "application/json");
        }))
        {
            Registry.CurrentUser.OpenSubKey(ApiFixture.Books + @"\1", true).SetValue("WebAPIURL", web.Url.TrimEnd('/'));
            var contacts = ApiFixture.Database.Contacts.LoadSelectedCompanyContacts("a1").ToList();
            Assert.Equal("Zoe Web", contacts.Single().FullName);
            Assert.Equal("GET /api/companies/a1/contacts", web.Requests.Single());
            Assert.Equal("Bearer " + ApiFixture.Database.Api.Configuration.BearerToken, auth);
            Assert.Equal("DalviDor", database);
        }
    }
}
