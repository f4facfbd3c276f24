using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Act.Outlook.Service.Web;
using APFWOutlookServiceClient;
using Tests;
using Xunit;

// 043 in the web host on the example database, and the add-in's settings (Web.xml) pointing at it, in a settings
// folder of the test's own (XDG_CONFIG_HOME is the application data folder on Mono).
public sealed class AddinFixture : IDisposable
{
    static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
    static readonly string Examples = Path.Combine(Root, "examples/APFWOutlook");
    public readonly string Settings = Path.Combine(Path.GetTempPath(), "apfw-settings-" + Guid.NewGuid().ToString("N"));
    internal readonly Site Service;
    public readonly StringWriter TraceLines = new StringWriter();

    public AddinFixture()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Settings);
        Environment.SetEnvironmentVariable("ACTHOST_PADS", Examples);
        Directory.CreateDirectory(Path.Combine(Settings, "ACT/Outlook"));
        Service = new Site(Path.Combine(Root, "043_APFWOutlookSrvc/src/APFWOutlookSrvc"));
        Trace.Listeners.Add(new TextWriterTraceListener(TraceLines));
        Trace.AutoFlush = true;
    }

    public string WebXml => Path.Combine(Settings, "ACT/Outlook/Web.xml");

    // The example settings, with the service's address and whether the database is the default one.
    public void PointAt(string url, bool isDefault = true) =>
        File.WriteAllText(WebXml, File.ReadAllText(Path.Combine(Examples, "Web.xml")).Replace("http://localhost:8043", url.TrimEnd('/')).Replace("default=\"true\"", "default=\"" + isDefault.ToString().ToLower() + "\""));

    public void Dispose()
    {
        Service.Dispose();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        try { Directory.Delete(Settings, true); } catch (IOException) { }
    }
}

public class OutlookAddinTests : IClassFixture<AddinFixture>
{
    static readonly string AddIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalviDorAPFW.dll");
    readonly AddinFixture fixture;

    public OutlookAddinTests(AddinFixture fixture)
    {
        this.fixture = fixture;
        fixture.PointAt(fixture.Service.Url);
        File.Delete(Path.Combine(fixture.Settings, "ACT/Outlook/ApplicationStorage.xml"));
        fixture.TraceLines.GetStringBuilder().Clear();
    }

    // Starts the add-in in the Outlook host with the mails in the Inbox, clicks the buttons and answers OK to its dialogs;
    // returns what the host printed and what the add-in traced.
    string Outlook(string[] mails, params string[] buttons)
    {
        var args = new[] { AddIn }.Concat(buttons).Concat(mails.SelectMany(m => new[] { "--mail", m })).Concat(new[] { "--answer", "ok" }).ToArray();
        return Run.Main("OutlookHost", args) + fixture.TraceLines;
    }

    static string[] Mail(params string[] mails) => mails;

    string ContactsOf(string email) =>
        string.Join(",", new OutlookHelper().GetContactsByEmail(email, new WebDatabaseInfo("localhost", "Outlook", "Chris", "D7040F7AEDE1", true, fixture.Service.Url, ""), false).Select(c => c.Name));

    [Fact]
    public void AttachesAMailToTheContactsPickedAsHistory()
    {
        string output = Outlook(Mail("Ann Lee <ann@example.org>,chris@example.com,Hello,Hi there"), "AttachToContact");
        Assert.Contains("dialog 'Attach to Contacts': ok", output);
        Assert.Matches("History [0-9a-f-]{36} recorded for 'Hello'", output);
    }

    [Fact]
    public void QuickAttachRecordsTheMailAttachedAndCreatesTheUnknownSenderAsTheOptionsSay()
    {
        File.WriteAllText(Path.Combine(fixture.Settings, "ACT/Outlook/ApplicationStorage.xml"), "<ApplicationStorage>" +
            "<Setting name=\"Email/ActEmail/HistoryAttachOption\" value=\"AttachEmail\"/><Setting name=\"Email/ActEmail/HistoryAttachCreateContacts\" value=\"True\"/></ApplicationStorage>");
        string output = Outlook(Mail("Quinn Quick <quinn@example.net>,chris@example.com,Quote,Attached quote"), "QuickAttach");
        Assert.Matches("History [0-9a-f-]{36} recorded for 'Quote'", output);
        Assert.Equal("Quinn Quick", ContactsOf("quinn@example.net"));
    }

    [Fact]
    public void CreatesContactsForUnknownSendersAndShowsPossibleDuplicates()
    {
        string output = Outlook(Mail("Zed New <zed@example.net>,chris@example.com,Hi,Hello"), "CreateContact");
        Assert.Matches("Contact [0-9a-f-]{36} created: Zed New <zed@example.net>", output);
        Assert.Equal("Zed New", ContactsOf("zed@example.net"));

        output = Outlook(Mail("Ann Lee <ann.lee@example.net>,chris@example.com,Hi,Hello", "Yan Two <yan@example.net>,chris@example.com,Hi,Hello"), "CreateContact");
        Assert.Contains("dialog 'Create Contacts': ok", output);
        Assert.Contains("dialog 'Possible Duplicate Contacts': ok", output);
        Assert.Equal("Ann Lee", ContactsOf("ann.lee@example.net"));
    }

    [Fact]
    public void CreatesAnActivityFromAMail()
    {
        string output = Outlook(Mail("Ann Lee <ann@example.org>,chris@example.com,Lunch,Lunch on Friday?"), "CreateActivity");
        Assert.Contains("dialog 'Schedule Activity': ok", output);
        Assert.Matches("Activity [0-9a-f-]{36} scheduled: 'Lunch'", output);
    }

    [Fact]
    public void TheHistoryOptionsDialogSavesItsSettings()
    {
        Assert.Contains("dialog 'History Options': ok", Outlook(Mail(), "Options"));
        string saved = File.ReadAllText(Path.Combine(fixture.Settings, "ACT/Outlook/ApplicationStorage.xml"));
        Assert.Contains("name=\"Email/ActEmail/HistoryOption\" value=\"SubjectAndMessage\"", saved);
        Assert.Contains("name=\"Email/ActEmail/HistoryReceiveOption\" value=\"None\"", saved);
        Assert.Contains("name=\"Email/ActEmail/HistoryAttachContactType\" value=\"From\"", saved);
        Assert.Contains("name=\"Email/ActEmail/HistoryAttachCreateContacts\" value=", saved);
        Assert.Contains("excludeMyRecordQuickAttach=\"false\"", File.ReadAllText(fixture.WebXml));
    }

    [Fact]
    public void TheDefaultDatabaseDialogLogsOnAndMakesTheDatabaseTheDefault()
    {
        fixture.PointAt(fixture.Service.Url, false);
        string output = Outlook(Mail(), "DefaultDatabase");
        Assert.Contains("dialog 'Default Database': ok", output);
        Assert.Contains("Default database: changed", output);
        Assert.Contains("default=\"true\"", File.ReadAllText(fixture.WebXml));
    }

    // Sent mail goes to Sent Items, received mail arrives: each is recorded as the History Options say (here: sent
    // mail not, received mail with its subject).
    [Fact]
    public void SentAndReceivedMailIsRecordedAsTheHistoryOptionsSay()
    {
        File.WriteAllText(Path.Combine(fixture.Settings, "ACT/Outlook/ApplicationStorage.xml"), "<ApplicationStorage>" +
            "<Setting name=\"Email/ActEmail/HistoryOption\" value=\"None\"/><Setting name=\"Email/ActEmail/HistoryReceiveOption\" value=\"SubjectOnly\"/></ApplicationStorage>");
        string output = Run.Main("OutlookHost", AddIn, "Send", "NewMail", "--outbox", "chris@example.com,Ann Lee <ann@example.org>,Offer,Our offer",
            "--mail", "Ann Lee <ann@example.org>,chris@example.com,Reply,Thanks") + fixture.TraceLines;
        Assert.Matches("History [0-9a-f-]{36} recorded for 'Reply'", output);
        Assert.DoesNotContain("recorded for 'Offer'", output);
    }

    // On Linux the handlers stop at the sync program's named pipe (no answer: sync is off, so they offer its
    // preferences); behind the pipe, the sync serves the provider they ask for.
    [Fact]
    public void TheSyncButtonsReachTheirHandlers()
    {
        string output = Outlook(Mail(), "SyncCalendar", "SyncContacts");
        Assert.Equal(2, Regex.Matches(output, "'Sync(Calendar|Contacts)' \\(OnButton\\)\n  dialog 'ACT': ok").Count);
        Assert.Contains("The sync program does not answer", output);
        Act.Outlook.Sync.Common.OutlookSyncHelper.SynchronizeContacts(Act.Shared.Sync.ServiceProviderType.Act);
        Assert.Contains("Outlook sync:", fixture.TraceLines.ToString());
    }

    [Fact]
    public void AServerThatRequiresAnUpdateTurnsTheButtonsOff()
    {
        string markup = Path.Combine(fixture.Settings, "site");
        string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../043_APFWOutlookSrvc/src/APFWOutlookSrvc");
        Directory.CreateDirectory(markup);
        foreach (string file in Directory.GetFiles(source).Where(f => !f.EndsWith(".cs")))
            File.WriteAllText(Path.Combine(markup, Path.GetFileName(file)), Path.GetFileName(file) != "Web.config" ? File.ReadAllText(file)
                : File.ReadAllText(file).Replace("key=\"Debug\" value=\"0\"", "key=\"Debug\" value=\"1\"").Replace("key=\"VersionCheckResult\" value=\"\"", "key=\"VersionCheckResult\" value=\"2\""));
        using (var site = new Site(markup))
        {
            fixture.PointAt(site.Url);
            string output = Outlook(Mail("Ann Lee <ann@example.org>,chris@example.com,Hello,Hi there"), "AttachToContact");
            Assert.Contains("dialog 'ACT': ok", output);
            Assert.Contains("'AttachToContact' is disabled", output);
        }
    }
}
