using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Tests;
using Xunit;

public class ActivationWizardTests : IDisposable
{
    readonly Site site;

    public ActivationWizardTests()
    {
        string markup = Path.Combine(Path.GetTempPath(), "zz-" + Guid.NewGuid().ToString("N"));
        string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../006_ZalveZo/src"));
        Directory.CreateDirectory(Path.Combine(markup, "App_Data"));
        File.Copy(Path.Combine(source, "Default.aspx"), Path.Combine(markup, "Default.aspx"));
        File.Copy(Path.Combine(source, "Web.config"), Path.Combine(markup, "Web.config"));
        File.WriteAllText(Path.Combine(markup, "App_Data", "Demo.pad"), "<ACTDatabase name=\"Licences\" host=\"localhost\" location=\"Demo.xml\"/>");
        File.WriteAllText(Path.Combine(markup, "App_Data", "Demo.xml"), "<ActData><User name=\"Chris\" password=\"secret\"/></ActData>");
        // A page of the test's own, in the add-on's part: puts its licence manager in the session.
        File.WriteAllText(Path.Combine(markup, "Host.aspx"), "<%@ Page Language=\"C#\" %><script runat=\"server\">void Page_Load(object s, EventArgs e) {" +
            "Session[\"LicenseManager\"] = new BravaVioShared.BravaVio(\"ZalveZo\"); }</script>");
        site = new Site(markup);
        site.Get("Host.aspx");
    }

    // Posts the page's form back as a browser does, with its hidden fields and the given ones.
    string PostBack(string html, params string[] fields)
    {
        var form = Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*>").Cast<Match>()
            .ToDictionary(m => Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value, m => HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value));
        for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        return site.Get("Default.aspx", string.Join("&", form.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value))));
    }

    static string Button(string html, string value) => Regex.Match(html, "name=\"([^\"]*)\" value=\"" + value + "\"").Groups[1].Value;

    [Fact]
    public void ShowsTheTrialStatusAndRefusesAnEnteredSerial()
    {
        string welcome = site.Get("Default.aspx");
        Assert.Contains("ZalveZo Activation", welcome);
        Assert.Contains("Trial mode", welcome);
        Assert.Contains("You have 0 days left in your subscription.", welcome);

        string serialStep = PostBack(welcome, Button(welcome, "Next"), "Next");
        string key = Regex.Match(serialStep, "name=\"([^\"]*tbLicenseKey)\"").Groups[1].Value;
        Assert.NotEqual("", key);

        string empty = PostBack(serialStep, Button(serialStep, "Next"), "Next", key, " ");
        Assert.Contains("alert(\"You must enter a license key.\");", empty);

        string refused = PostBack(empty, Button(empty, "Next"), "Next", key, "ABC-123");
        Assert.Contains("alert(\"Check serial ABC-123: The licence server refused the key.\");", refused);
        Assert.Contains("value=\"ABC-123\"", refused);
        Assert.DoesNotContain("Used licenses", refused);
    }

    public void Dispose() => site.Dispose();
}
