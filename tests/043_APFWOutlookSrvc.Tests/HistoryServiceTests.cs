using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.Xml.Linq;
using Act.Outlook.Win.Integration;
using Act.Shared.Sync;
using APFWOutlookSrvc;
using Microsoft.Win32;
using Tests;
using Xunit;
using Security = Act.Security.Cryptography.Security;

// 043's site in the web host, on the example database (examples/APFWOutlook/Outlook.xml: Chris/secret, Browse user Robin).
public sealed class OutlookServiceSite : IDisposable
{
    public static readonly string Examples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/APFWOutlook"));
    readonly Site site;

    public OutlookServiceSite()
    {
        Environment.SetEnvironmentVariable("ACTHOST_PADS", Examples);
        site = new Site(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../043_APFWOutlookSrvc/src/APFWOutlookSrvc")));
    }

    // Calls a web method with a SOAP 1.2 request; returns the response element's children by name (repeated names joined with |).
    public XElement Call(string method, params object[] parameters)
    {
        XNamespace ns = "http://crm.example/webservices/";
        var call = new XElement(ns + method, parameters.Select(p => p is XElement e ? e : null).Where(e => e != null));
        foreach (XElement e in call.DescendantsAndSelf()) e.Name = ns + e.Name.LocalName;
        string reply = site.Get("APFWHistoryService.asmx", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body>" +
            call + "</soap12:Body></soap12:Envelope>", "application/soap+xml; charset=utf-8");
        return XElement.Parse(reply).Descendants().First(e => e.Name.LocalName == method + "Response");
    }

    public void Dispose() => site.Dispose();
}

public class HistoryServiceTests : IClassFixture<OutlookServiceSite>
{
    readonly OutlookServiceSite site;

    public HistoryServiceTests(OutlookServiceSite site) => this.site = site;

    static string Encrypt(string text) => new Security().Encrypt(text);

    // The database log-on the add-in sends: host|database|user|encrypted password|default, encrypted.
    static XElement Info(string user = "Chris", string password = "secret") => new XElement("info", Encrypt($"localhost|Outlook|{user}|{Encrypt(password)}|True"));

    static XElement Recipients(string name, params string[] addresses) =>
        new XElement(name, addresses.Select(a => new XElement("OutlookRecipient", new XElement("EmailAddress", a.Split(';')[0]), new XElement("Name", a.Split(';')[1]))));

    XElement Record(string historyXml, string subject, XElement from, string addresses = "", bool withInfo = true)
    {
        return site.Call("ProcessOutlookHistory", new XElement("attachHistoryXML", historyXml == null ? "" : Encrypt(historyXml)),
            new XElement("messageAddresses", Encrypt(addresses)), new XElement("messageSentDateTime", "2024-05-01T10:00:00"),
            new XElement("subject", Encrypt(subject)), new XElement("body", Encrypt("Hi there")), withInfo ? Info() : null, from, Recipients("to"), Recipients("cc"));
    }

    static string Text(XElement reply, string name) => string.Join("|", reply.Descendants().Where(e => e.Name.LocalName == name).Select(e => e.Value));

    string Query(string search) =>
        Text(site.Call("QueryContaining", new XElement("request", new XElement("SearchString", search), new XElement("StartPostition", 0), new XElement("BatchSize", 0),
            new XElement("SortOrder", "Ascending"), new XElement("SortColumn", "Contact"), new XElement("LookupType", "Contact"), new XElement("TotalContacts", 0)), Info()), "Name");

    [Fact]
    public void RecordsAnEmailAsHistoryForItsSenderCreatingTheUnknownContact()
    {
        XElement reply = Record("<outlookhistory type=\"2\" formatoptions=\"1\" quickattachcontacttype=\"SenderOnly\" createmissingcontacts=\"true\"/>",
            "Hello", Recipients("from", "nina@example.net;Nina New"), "nina@example.net|chris@example.com");
        Assert.True(Guid.TryParse(Text(reply, "ProcessOutlookHistoryResult"), out _), reply.ToString());
        Assert.Equal("Nina New", Query("Nina New"));
    }

    [Fact]
    public void RecordsAnEmailForTheContactsChosenAndRefusesWhatItCannotRecord()
    {
        string ann = Text(site.Call("GetContactsByEmail", new XElement("emailAddress", "ann@example.org"), new XElement("useMyRecord", false), Info()), "ID");
        Assert.True(Guid.TryParse(Text(Record($"<outlookhistory type=\"1\" formatoptions=\"1\"><contacts><contact id=\"{ann}\"/></contacts></outlookhistory>", "Chosen",
            Recipients("from", "x@example.net;X")), "ProcessOutlookHistoryResult"), out _));

        // The message file is asked for but no DIME attachment came; an unknown sender with no contact to create; no history at all.
        Assert.Equal("System.IO.FileNotFoundException", Text(Record($"<outlookhistory type=\"1\" formatoptions=\"2\"><contacts><contact id=\"{ann}\"/></contacts></outlookhistory>",
            "Attached", Recipients("from")), "ProcessOutlookHistoryResult"));
        Assert.Equal("Act.Outlook.Service.Shared.NoContactsFoundException", Text(Record("<outlookhistory type=\"2\" quickattachcontacttype=\"SenderOnly\"/>",
            "Nobody", Recipients("from", "nobody@example.net;Nobody")), "ProcessOutlookHistoryResult"));
        Assert.Equal("The history information is missing.", Text(Record(null, "None", Recipients("from")), "ProcessOutlookHistoryResult"));
    }

    // Without the optional info parameter, the service logs on with the database log-on that the history XML carries.
    [Fact]
    public void RecordsAnEmailWithTheLogOnOfItsHistoryXmlWhenNoInfoIsSent()
    {
        string ann = Text(site.Call("GetContactsByEmail", new XElement("emailAddress", "ann@example.org"), new XElement("useMyRecord", false), Info()), "ID");
        string xml = $"<outlookhistory type=\"1\" formatoptions=\"1\"><contacts><contact id=\"{ann}\"/></contacts><database><data name=\"host\" value=\"localhost\"/>" +
            $"<data name=\"database\" value=\"Outlook\"/><data name=\"username\" value=\"Chris\"/><data name=\"password\" value=\"{Encrypt("secret")}\"/></database></outlookhistory>";
        XElement reply = Record(xml, "No info", Recipients("from", "x@example.net;X"), withInfo: false);
        Assert.True(Guid.TryParse(Text(reply, "ProcessOutlookHistoryResult"), out _), reply.ToString());
    }

    [Fact]
    public void LooksUpCompaniesGroupsContactsAndPreferencesForTheLoggedOnUser()
    {
        Assert.Equal("Acme|Globex", Text(site.Call("GetCompanies", new XElement("request", new XElement("SortOrder", "Ascending"), new XElement("SortColumn", "Company"), new XElement("Total", 0)), Info()), "Name"));
        Assert.Equal("Customers", Text(site.Call("GetGroups", new XElement("request", new XElement("SortOrder", "Ascending"), new XElement("SortColumn", "Company"), new XElement("Total", 0)), Info()), "Name"));
        Assert.Equal("Ann Lee", Query("ann lee"));
        Assert.Equal("True|SubjectAndMessage|", Text(site.Call("GetPreferences",
            new XElement("ids", new XElement("string", "AllowEmailAttachments"), new XElement("string", "Email/ActEmail/HistoryAttachOption"), new XElement("string", "Unknown")), Info()), "string"));
        site.Call("LogOff");
        site.Call("LogOff"); // again, with no framework left in the session

        // A Browse user is refused.
        Assert.Equal("Browse users cannot record e-mail.", Text(site.Call("GetGroups", new XElement("request", new XElement("SortOrder", "Ascending"), new XElement("SortColumn", "Company"), new XElement("Total", 0)), Info("Robin", "")), "GetGroupsResult"));
    }

    [Fact]
    public void TestsTheLogOnAndTheVersion()
    {
        XElement ok = site.Call("TestLogOn", new XElement("error", ""), Info());
        Assert.Equal("true", Text(ok, "TestLogOnResult"));
        Assert.Equal("", Text(ok, "error"));
        XElement wrong = site.Call("TestLogOn", new XElement("error", ""), Info("Chris", "wrong"));
        Assert.Equal("false|Act.Framework.InvalidLogonException", Text(wrong, "TestLogOnResult") + "|" + Text(wrong, "error"));
        Assert.Equal("Browse users cannot record e-mail.", Text(site.Call("TestLogOn", new XElement("error", ""), Info("Robin", "")), "error"));
        Assert.Equal("Valid", Text(site.Call("CheckVersion", new XElement("version", "0.0.0.0")), "CheckVersionResult"));
    }

    [Fact]
    public void ListsTheDatabasesOfASiteFromTheAdminFile()
    {
        string install = Path.Combine(Path.GetTempPath(), "apfw-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(install, "PadFiles"));
        File.Copy(Path.Combine(OutlookServiceSite.Examples, "Admin.xml"), Path.Combine(install, "PadFiles", "Admin.xml"));
        using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ACT\Install")) key.SetValue("InstallPath", install);

        try
        {
            XElement found = site.Call("GetSiteDatabases", new XElement("virtualName", "APFW"), new XElement("databases"));
            Assert.Equal("true|Outlook:localhost|Sales:crm-server", Text(found, "GetSiteDatabasesResult") + "|" + Text(found, "string"));
            Assert.Equal("false", Text(site.Call("GetSiteDatabases", new XElement("virtualName", "Nope"), new XElement("databases")), "GetSiteDatabasesResult"));
        }
        finally
        {
            Directory.Delete(install, true);
        }
    }

    // The host the .svc factory builds, self-hosted: every endpoint asks the instance provider for its service object.
    [Fact]
    public void HostsTheSyncServicesThroughTheInstanceProvider()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var host = new CommonServiceHost(typeof(ApplicationService), new Uri($"http://localhost:{port}/ApplicationService.svc"));
        host.AddServiceEndpoint(typeof(IApplicationService), new BasicHttpBinding(), "");
        host.Open();
        try
        {
            var endpoints = host.ChannelDispatchers.OfType<ChannelDispatcher>().SelectMany(d => d.Endpoints).Where(e => e.ContractName == "IApplicationService").ToList();
            Assert.NotEmpty(endpoints);
            Assert.All(endpoints, e => Assert.IsType<CommonInstanceProvider>(e.DispatchRuntime.InstanceProvider));
        }
        finally
        {
            host.Close();
        }
    }
}
