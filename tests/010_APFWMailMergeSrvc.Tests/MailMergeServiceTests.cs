using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using Act.Framework;
using Act.Framework.Histories;
using APFWMailMergeSrvc;
using Tests;
using Xunit;

public sealed class ServiceSite : IDisposable
{
    readonly Site site = new Site(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../010_APFWMailMergeSrvc/src/APFWMailMergeSrvc")));

    // Calls a web method with a SOAP 1.2 request and returns the reply.
    public string Call(string method, string parameters) => site.Get("MailMergeTemplateService.asmx",
        "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body>" +
        $"<{method} xmlns=\"http://mailmerge.example/webservices/\">{parameters}</{method}></soap12:Body></soap12:Envelope>",
        "application/soap+xml; charset=utf-8");

    public void Dispose() => site.Dispose();
}

public class MailMergeServiceTests : IClassFixture<ServiceSite>
{
    readonly ServiceSite service;
    readonly string folder = Path.Combine(Path.GetTempPath(), "mms-" + Guid.NewGuid().ToString("N"));

    public MailMergeServiceTests(ServiceSite site)
    {
        service = site;
        Directory.CreateDirectory(folder);
    }

    // [name length][data length][name][data], as the client packs a file.
    static string Packed(string name, string data)
    {
        byte[] n = Encoding.Default.GetBytes(name), d = Encoding.UTF8.GetBytes(data);
        return Convert.ToBase64String(BitConverter.GetBytes(n.Length).Concat(BitConverter.GetBytes(d.Length)).Concat(n).Concat(d).ToArray());
    }

    // The file the client names is kept in the temp folder under its file name, whatever folder the name holds.
    static string Kept(string file) => Path.Combine(Path.GetTempPath(), Path.GetFileName(file));

    [Fact]
    public void SavesTheTemplatesTheClientSends()
    {
        string letter = Path.Combine(folder, "Letter-" + Guid.NewGuid().ToString("N"));
        string call = $"<filename>{letter}</filename><fileBytes>{Convert.ToBase64String(Encoding.UTF8.GetBytes("Dear {Name}"))}</fileBytes><overwrite>false</overwrite>";
        Assert.Contains("SaveTemplate3Response", service.Call("SaveTemplate3", call));
        Assert.Equal("Dear {Name}", File.ReadAllText(Kept(letter + ".adt")));
        Assert.Contains("File Exists Exception", service.Call("SaveTemplate3", call));

        string quote = Path.Combine(folder, "Quote-" + Guid.NewGuid().ToString("N"));
        service.Call("SaveTemplate", $"<file>{Packed(quote, "Quote for {Name}")}</file>");
        Assert.Equal("Quote for {Name}", File.ReadAllText(Kept(quote + ".adt")));
        Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public void SavesTheAttachmentTheClientSends()
    {
        string file = Path.Combine(folder, "Letter-" + Guid.NewGuid().ToString("N") + ".doc");
        service.Call("SaveAttachment", $"<file>{Packed(file, "Dear Ann")}</file>");
        Assert.Equal("Dear Ann", File.ReadAllText(Kept(file)));
        Assert.False(File.Exists(file));
    }
}

// WriteHistory through its code-behind, with the ASP.NET session the web host gives it, so the history can be looked at.
public class WriteHistoryTests
{
    static readonly Guid Ann = Guid.NewGuid();
    static readonly string Database;

    static WriteHistoryTests()
    {
        string folder = Path.Combine(Path.GetTempPath(), "mmdb-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "MailMerge.pad"), "<ACTDatabase name=\"MailMerge\" host=\"localhost\" location=\"MailMerge.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "MailMerge.xml"),
            $"<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/><Contact id=\"{Ann}\" FULLNAME=\"Ann Lee\"/></ActData>");
        Environment.SetEnvironmentVariable("ACTHOST_PADS", folder);
        Database = "<Database><Host>localhost</Host><Name>MailMerge</Name><Username>Chris</Username><Password>{0}</Password></Database>";
    }

    static string WriteHistory(string password, string history, byte[] attachments = null)
    {
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/MailMergeTemplateService.asmx", ""), new HttpResponse(TextWriter.Null));
        SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        return new MailMergeTemplateService().WriteHistory(string.Format(Database, new Act.Security.Cryptography.Security().Encrypt(password)), history, attachments);
    }

    [Fact]
    public void WritesAHistoryForTheListedContacts()
    {
        string reply = WriteHistory("secret", $"<History><ID><Contact>{Ann}</Contact></ID><Regarding>Letter sent</Regarding><Details>Dear Ann&lt;br&gt;Regards</Details>" +
            "<HistoryType>MailMerge</HistoryType><Attachments><Attachment len=\"8\">Letter-" + Ann + ".doc</Attachment></Attachments></History>", Encoding.UTF8.GetBytes("Dear Ann"));
        Assert.Equal("", reply);

        var framework = (ActFramework)HttpContext.Current.Session["framework"];
        var contact = framework.Contacts.GetContactsByID(null, new[] { Ann })[0];
        History history = framework.Histories.GetHistories(null, contact).Cast<History>().Single();
        Assert.Equal("Letter sent", history.Regarding);
        Assert.Equal(@"{\rtf1\ansi Dear Ann\par Regards}", history.Details);
        Assert.Equal((int)SystemHistoryType.MailMerge, history.HistoryType.HistoryTypeId);
        Assert.Equal("Dear Ann", File.ReadAllText(history.Attachment.FileName));

        Assert.Equal("", new MailMergeTemplateService().WriteHistory(null, "logout", null));
        Assert.Null(HttpContext.Current.Session["framework"]);
    }

    [Fact]
    public void SaysWhyNoHistoryWasWritten()
    {
        Assert.Equal("Logon to ACT! database failed.", WriteHistory("wrong", "<History/>"));
        Assert.Equal("Contact missing from database.", WriteHistory("secret", $"<History><ID><Contact>{Guid.NewGuid()}</Contact></ID></History>"));
    }
}
