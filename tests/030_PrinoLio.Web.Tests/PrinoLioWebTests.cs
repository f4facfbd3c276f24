using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tests;
using Xunit;

static class Data
{
    public const string Database = "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\" contact=\"c1\"/>" +
        "<Table name=\"TBL_CONTACT\"><Field column=\"MOBILE\" name=\"Mobile Phone\" type=\"Phone\"/><Field column=\"COUNTRY\" name=\"Country\"/></Table>" +
        "<ActivityType id=\"1\" name=\"Call\"/><HistoryType id=\"100\" name=\"4_GarveVia-SMS-Sent\"/><HistoryType id=\"101\" name=\"4_GarveVia-SMS-Reply\"/>" +
        "<Contact id=\"c1\" FULLNAME=\"Chris Admin\" MOBILE=\"+44 7700 900123\" COUNTRY=\"United Kingdom\"/><Contact id=\"c2\" FULLNAME=\"Ann Lee\"/></ActData>";

    public static string Folder(string name)
    {
        string folder = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "App_Data"));
        File.WriteAllText(Path.Combine(folder, "App_Data", "Demo.pad"), "<ACTDatabase name=\"Demo\" host=\"localhost\" location=\"Demo.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "App_Data", "Demo.xml"), Database);
        return folder;
    }
}

public class WebPluginTests
{
    static string Init(string culture)
    {
        string folder = Data.Folder("plio-plugin");
        CultureInfo ui = Thread.CurrentThread.CurrentUICulture, c = Thread.CurrentThread.CurrentCulture;
        try { return Run.Main("WebPluginHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinoLio.Web.dll"), Path.Combine(folder, "App_Data", "Demo.pad"), "Chris", "secret", culture); }
        finally { Thread.CurrentThread.CurrentUICulture = ui; Thread.CurrentThread.CurrentCulture = c; }
    }

    [Fact]
    public void AddsTheReportsAndSelriroMenusUnderTheDanishUiCulture()
    {
        string menu = Init("da-DK");
        Assert.Contains("Init PrinoLio.Web.webplugin", menu);
        Assert.Contains("    SELRIRO \"SELRIRO\" Javascript selriro", menu);
        Assert.Contains("      SELRIRO_Sync \"SELRIRO Sync\" Javascript Sync", menu);
        Assert.Contains("  Reports \"Reports\" None", menu);

        Assert.DoesNotContain("SELRIRO", Init("en-US"));
    }
}

// The site in the web host, with a listener that answers as the vendor's SMS web API does (accounts kept by user id;
// a trial is refused, as a licence server refuses).
public sealed class AddOnSite : IDisposable
{
    public readonly Dictionary<string, JObject> Accounts = new Dictionary<string, JObject>();
    public readonly List<JToken> Messages = new List<JToken>();
    public string Root => site.Root;
    readonly Listener vendor;
    readonly Site site;

    public AddOnSite()
    {
        vendor = new Listener(ctx =>
        {
            string path = ctx.Request.Url.AbsolutePath, body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            lock (Accounts)
            {
                if (ctx.Request.HttpMethod == "GET" && path.EndsWith("/accountsettings"))
                {
                    JObject account;
                    if (Accounts.TryGetValue(ctx.Request.QueryString["actUserId"], out account)) Listener.Reply(ctx, account.ToString(), "application/json");
                    else { ctx.Response.StatusCode = 404; Listener.Reply(ctx, "\"User Not Found\"", "application/json"); }
                }
                else if (path.EndsWith("/accountsettings"))
                {
                    JObject account = JObject.Parse(body);
                    if (account["id"].Type == JTokenType.Null) account["id"] = Guid.NewGuid().ToString();
                    Accounts[(string)account["actUserId"]] = account;
                    Listener.Reply(ctx, account.ToString(), "application/json");
                }
                else if (path.EndsWith("/accountsignup"))
                    Listener.Reply(ctx, "{\"error\":\"No trial is available for this account\"}", "application/json");
                else if (path.EndsWith("/sendsms"))
                {
                    Messages.Add(JToken.Parse(body));
                    Listener.Reply(ctx, "\"Queued\"", "application/json");
                }
            }
        });
        string staged = Data.Folder("plio-site");
        string markup = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../030_IxviVex/src/PrinoLio/Web"));
        foreach (string file in Directory.GetFiles(markup).Where(f => !f.EndsWith(".cs")))
            File.WriteAllText(Path.Combine(staged, Path.GetFileName(file)), File.ReadAllText(file).Replace("http://localhost:8933/", vendor.Url));
        site = new Site(staged);
    }

    /// <summary>Requests the page, then posts it back with these fields (and its view state), as a browser does.</summary>
    public string Post(string page, params string[] fields)
    {
        string html = site.Get(page);
        var form = Regex.Matches(html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        foreach (string[] f in fields.Select(f => f.Split(new[] { '=' }, 2))) form[f[0]] = f[1];
        return site.Get(page, string.Join("&", form.Select(f => f.Key + "=" + WebUtility.UrlEncode(f.Value))));
    }

    public string Get(string page) => site.Get(page);

    public void Dispose()
    {
        site.Dispose();
        vendor.Dispose();
    }
}

public class SignUpTests : IClassFixture<AddOnSite>
{
    readonly AddOnSite site;
    public SignUpTests(AddOnSite site) { this.site = site; }

    [Fact]
    public void SignsUpAndIsRefusedATrial()
    {
        Assert.Matches("disabled=\"disabled\" id=\"btnNewTrial\"", site.Get("GetStarted.aspx"));
        site.Post("GetStarted.aspx", "email=chris@example.com", "location=United Kingdom", "btnSave=Save");
        JObject account = site.Accounts.Values.Single();
        Assert.Equal("chris@example.com", (string)account["email"]);
        Assert.Equal("Demo", (string)account["actDbName"]);

        string page = site.Get("GetStarted.aspx");
        Assert.Contains("Trial has ended for this email.", page);
        Assert.Contains("alert('Error: No trial is available for this account')", site.Post("GetStarted.aspx", "btnNewTrial=Start a trial"));
    }
}

public class SendTests : IClassFixture<AddOnSite>
{
    readonly AddOnSite site;
    public SendTests(AddOnSite site) { this.site = site; }

    [Fact]
    public void SendsAnSmsFromATemplateAndRecordsItsHistory()
    {
        Assert.Contains("alert('Database initialised. Histories Created')", site.Post("InitDb.aspx", "btnSave=Initialise"));

        // Preferences: a new region asks for the secret again; then the key and secret are saved to the vendor, and read back.
        Assert.Contains("Specify a Secret Key", site.Post("Preferences.aspx", "email=chris@example.com", "location=United States", "mmKey=KEY1", "mmSecret=SECRET1", "btnSave=Save"));
        Assert.Contains("alert('Account settings saved')", site.Post("Preferences.aspx", "email=chris@example.com", "location=United States", "mmKey=KEY1", "mmSecret=SECRET1", "btnSave=Save"));
        Assert.Equal("SECRET1", (string)site.Accounts.Values.Single()["mmSecret"]);
        Assert.Equal("KEY1", (string)site.Accounts.Values.Single()["mmKey"]);
        string preferences = site.Get("Preferences.aspx");
        Assert.Contains("Live account credentials are configured.", preferences);
        // The stored secret stays on the server: the page does not carry it.
        Assert.DoesNotContain("SECRET1", preferences);

        // A template saved in the database's templates folder is offered when sending.
        site.Post("AddEditTemplates.aspx", "txtFilename=Welcome", "txtTemplate=Hi [c:Contact], your order is ready.", "btnSave=Save");
        Assert.Equal("Hi [c:Contact], your order is ready.", File.ReadAllText(Path.Combine(site.Root, "App_Data", "Demo", "Templates", "Welcome.xml")));
        string template = Regex.Match(site.Get("Send.aspx"), "<option value=\"([^\"]*)\">Welcome<").Groups[1].Value;
        Assert.Contains("Hi [c:Contact], your order is ready.</textarea>", site.Post("Send.aspx", "__EVENTTARGET=ddlTemplate", "ddlTemplate=" + WebUtility.HtmlDecode(template), "sendTo=rbCurrentContact"));

        string sent = site.Post("Send.aspx", "sendTo=rbCurrentContact", "ddPhoneNumbers=TBL_CONTACT.MOBILE", "txtMessage=Hi [c:Contact], your order is ready.", "btnSend=Send SMS");
        JToken sms = site.Messages.Single();
        Assert.Equal("+447700900123", (string)sms["phoneNumber"]);
        Assert.Equal("Hi Chris Admin, your order is ready.", (string)sms["message"]);
        Assert.Equal((string)site.Accounts.Values.Single()["id"], (string)sms["accountId"]);
        // "Message sent." follows the sending history being recorded.
        Assert.Contains("alert('Message sent.')", sent);
    }
}

public class TemplateTests : IClassFixture<AddOnSite>
{
    readonly AddOnSite site;
    public TemplateTests(AddOnSite site) { this.site = site; }

    [Fact]
    public void ReportsASavedOrFailedTemplateNameInItsAlert()
    {
        // The alerts carry the name as typed, a quote included, inside their script literal.
        Assert.Contains("alert('saved as Template:<br>Saved: Ann\\u0027s offer.xml');", site.Post("AddEditTemplates.aspx", "txtFilename=Ann's offer", "txtTemplate=Hi", "btnSaveAs=Save as"));
        Assert.Matches(@"alert\('There was an error with this request\.<br><br>[^'\r\n]*Spring/Offers\.xml[^'\r\n]*'\);", site.Post("AddEditTemplates.aspx", "txtFilename=Spring/Offers", "txtTemplate=Hi", "btnSaveAs=Save as"));
        // A failed save is not followed by the saved alert.
        Assert.DoesNotContain("saved as Template", site.Post("AddEditTemplates.aspx", "txtFilename=Spring/Offers", "txtTemplate=Hi", "btnSave=Save"));
    }
}
