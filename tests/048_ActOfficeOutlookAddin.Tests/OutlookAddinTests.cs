using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Outlook.Service.Desktop;
using Tests;
using Xunit;

// Office starts each add-in in an application domain of its own (the add-in's Globals, like the host's database, live
// once per domain): each run of the Outlook host gets a new one, and the database is read there after the run.
public sealed class AddinDomain : MarshalByRefObject
{
    public string Outlook(params string[] args)
    {
        var trace = new StringWriter();
        Trace.Listeners.Add(new TextWriterTraceListener(trace));
        Trace.AutoFlush = true;
        return Run.Main("OutlookHost", args) + trace;
    }

    // The add-in's quick attach summary data: address=name of each contact recorded for.
    public string QuickAttachSummary()
    {
        object addIn = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Act.Office.Outlook.Addin.Globals"))
            .Where(t => t != null).Select(t => t.GetProperty("ThisAddIn", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).First(a => a != null);
        var matched = (List<KeyValuePair<string, string>>)addIn.GetType().GetField("matchedEmailsToContacts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(addIn);
        return string.Join(";", matched.Select(p => p.Key + "=" + p.Value));
    }

    // The contacts with that address, each with the subjects of its histories.
    public string ContactsOf(string email)
    {
        using (var framework = new ActFramework())
        {
            framework.LogOn("Chris", "secret", "localhost", "Outlook");
            return string.Join(";", framework.Contacts.GetContactsByID(null, framework.Contacts.GetContactsByEmailAddress(email)).Cast<Contact>()
                .Select(c => c.FullName + ":" + string.Join(",", framework.Histories.GetHistories(null, c).Cast<Act.Framework.Histories.History>().Select(h => h.Regarding))));
        }
    }
}

public class OutlookAddinTests : IDisposable
{
    static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
    static readonly string AddIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Act.Office.Outlook.Addin.dll");
    readonly string settings = Path.Combine(Path.GetTempPath(), "desktop-settings-" + Guid.NewGuid().ToString("N"));
    readonly AppDomain domain = AppDomain.CreateDomain("Outlook", null, AppDomain.CurrentDomain.SetupInformation);
    readonly AddinDomain outlook;

    public OutlookAddinTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings);
        Environment.SetEnvironmentVariable("ACTHOST_PADS", Path.Combine(Root, "examples/APFWOutlook"));
        Directory.CreateDirectory(Path.Combine(settings, "ACT/Outlook"));
        File.Copy(Path.Combine(Root, "examples/OutlookDesktop/Desktop.xml"), DesktopConfigurationService.FileName);
        outlook = (AddinDomain)domain.CreateInstanceAndUnwrap(typeof(AddinDomain).Assembly.FullName, typeof(AddinDomain).FullName);
    }

    public void Dispose()
    {
        AppDomain.Unload(domain);
        Directory.Delete(settings, true);
    }

    string QuickAttach(params string[] mails) => outlook.Outlook(new[] { AddIn, "QuickAttach" }.Concat(mails.SelectMany(m => new[] { "--mail", m })).ToArray());

    void AttachOption(string name, string value) =>
        File.WriteAllText(Path.Combine(settings, "ACT/Outlook/ApplicationStorage.xml"), "<ApplicationStorage><Setting name=\"Email/ActEmail/" + name + "\" value=\"" + value + "\"/></ApplicationStorage>");

    [Fact]
    public void AQuickAttachedMailIsRecordedAsHistoryOfTheContactItsSenderMatches()
    {
        string output = QuickAttach("Ann Lee <ann@example.org>,chris@example.com,Hello,Hi there");
        Assert.Contains("History Successfully Created", output);
        Assert.Equal("Ann Lee:Hello", outlook.ContactsOf("ann@example.org"));
    }

    // The summary (a WPF window, see below) is given each contact recorded for with its address.
    [Fact]
    public void TheQuickAttachSummaryPairsTheContactWithItsAddress()
    {
        QuickAttach("Ann Lee <ann@example.org>,chris@example.com,Hello,Hi there");
        Assert.Equal("ann@example.org=Ann Lee", outlook.QuickAttachSummary());
    }

    // The summary of the quick attach offers the e-mail of an unknown sender for a new contact; it is a WPF window,
    // which Mono cannot open, so the run ends in the add-in's catch. Behind it, the New Contact dialog creates the contact.
    [Fact]
    public void AnUnknownSenderIsOfferedForANewContact()
    {
        string output = QuickAttach("Zed New <zed@example.net>,chris@example.com,Quote,See the quote");
        Assert.Contains("No QuickAttachLings", output);
        Assert.Contains("There was a problem with History Injection: Could not load file or assembly 'PresentationFramework", output);
        Assert.Equal("", outlook.ContactsOf("zed@example.net"));

        dynamic unmatched = new ExpandoObject();
        unmatched.Email = "zed@example.net";
        var dialog = new NewContact();
        dialog.Shown += (s, e) => ((Button)dialog.AcceptButton).PerformClick();
        dialog.Display(null, unmatched);
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        Assert.Equal("zed@example.net", dialog.Contact.FullName + "", ignoreCase: true);
    }

    [Fact]
    public void WhenAskedQuickAttachCreatesAContactForAnUnknownSenderAndRecordsTheMailThere()
    {
        AttachOption("HistoryAttachCreateContacts", "True");
        Assert.Contains("History Successfully Created", QuickAttach("Quinn <quinn@example.net>,chris@example.com,Order,Two boxes"));
        Assert.Equal("quinn@example.net:Order", outlook.ContactsOf("quinn@example.net"));
    }

    [Fact]
    public void QuickAttachToAllContactsRecordsTheMailForItsRecipientsToo()
    {
        AttachOption("HistoryAttachContactType", "AllContacts");
        Assert.Contains("History Successfully Created", QuickAttach("Zed New <zed@example.net>,ann@example.org,Intro,Meet Zed"));
        Assert.Equal("Ann Lee:Intro", outlook.ContactsOf("ann@example.org"));
    }

    // A sent mail is recorded for its recipients' contacts, a received one (here the options record it with its
    // subject) for its sender's. The desktop flavour names no connector: its ribbon has no Default Database.
    [Fact]
    public void SentAndReceivedMailIsRecordedAsTheHistoryOptionsSay()
    {
        AttachOption("HistoryReceiveOption", "SubjectOnly");
        string output = outlook.Outlook(AddIn, "Send", "NewMail", "--outbox", "chris@example.com,Ann Lee <ann@example.org>,Offer,Our offer",
            "--mail", "Ann Lee <ann@example.org>,chris@example.com,Reply,Thanks");
        Assert.Contains("controls: AttachToContact, QuickAttach, CreateContact, CreateActivity, Options\n", output);
        Assert.Equal("Ann Lee:Offer,Reply", outlook.ContactsOf("ann@example.org"));
    }

    [Fact]
    public void AWrongPasswordRecordsNothing()
    {
        File.WriteAllText(DesktopConfigurationService.FileName, File.ReadAllText(DesktopConfigurationService.FileName).Replace("D7040F7AEDE1", "D7040F7AEDE2"));
        string output = QuickAttach("Ann Lee <ann@example.org>,chris@example.com,Hello,Hi there");
        Assert.Contains("There was a problem with History Injection: The user name or password is not valid", output);
        Assert.Contains("History not created", output);
        Assert.Equal("Ann Lee:", outlook.ContactsOf("ann@example.org"));
    }
}
