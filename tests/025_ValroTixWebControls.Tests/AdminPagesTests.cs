using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// The admin, bulk-field, duplicate, query and import pages, each run from its first request as the web program opens
// it: in a session of its own at the host's lowest tier, and in the fixture's session behind the licence check
// (Premium with a Premium Plus serial, the table manager as 042's Init leaves it). What each shows is where it stops
// on Linux: the custom tables' fields are read through OLE DB (not in Mono), and hidden strings name the language
// selector's registry key and several session keys.
public class AdminPagesTests : IClassFixture<ValroTixSite>
{
    const string Registry = "Keyname does not start with a valid registry root", NoTables = "Parameter name: source";
    internal const string Pages = "APFW/BRADEVIOControls/"; // where the fixture stages the pages
    readonly ValroTixSite vt;

    public AdminPagesTests(ValroTixSite vt)
    {
        this.vt = vt;
        vt.Behind(Act.Shared.Licensing.ProductTier.Premium);
    }

    // A request in a new session (no cookies, or the jar given): the page's text, or its error's type and message.
    internal static string Get(ValroTixSite vt, string path, CookieContainer jar = null, string form = null, string type = "application/x-www-form-urlencoded")
    {
        var request = (HttpWebRequest)WebRequest.Create(vt.Site.Url + path);
        request.CookieContainer = jar ?? new CookieContainer();
        request.Timeout = 120000;
        if (form != null)
        {
            request.Method = "POST";
            request.ContentType = type;
            using (var w = new StreamWriter(request.GetRequestStream())) w.Write(form);
        }
        string page;
        try { using (var r = new StreamReader(request.GetResponse().GetResponseStream())) page = r.ReadToEnd(); }
        catch (WebException e) when (e.Response != null) { using (var r = new StreamReader(e.Response.GetResponseStream())) page = r.ReadToEnd(); }
        Match error = Regex.Match(page, "<h1>(.*?)</h1>.*?<h2 class=\"exceptionMessage\">(.*?)</h2>", RegexOptions.Singleline);
        return error.Success ? error.Groups[1].Value + ": " + WebUtility.HtmlDecode(error.Groups[2].Value).Trim() : page;
    }

    [Theory]
    // Table administration (admin only: WebHelper.IsAdmin refuses every tier but Premium with "#24", a hidden text).
    [InlineData("ManageTables.aspx", Registry, Registry)] // its OnInit sets the language first
    [InlineData("ManageCustomTables.aspx?TableName=Projects", "#24", NoTables)]
    [InlineData("ReorderTables.aspx", "Collection was modified", "Collection was modified")] // Mono fills Request.Params while the page walks its keys
    [InlineData("ManageField.aspx?TableName=Projects", "#24", "Please create and select a valid table before creating a field")] // its table manager's session key is hidden
    [InlineData("ManageParentTables.aspx?TableName=Projects", "#24", "NullReferenceException")] // no custom tables
    [InlineData("ParentTablesList.aspx?TableName=Projects", "#24", Registry)]
    [InlineData("ManageCascadingDD.aspx?TableName=Projects", "#24", NoTables)]
    [InlineData("CascadingDDList.aspx?TableName=Projects", "#24", Registry)]
    [InlineData("LayoutList.aspx?TableName=Projects", "#24", Registry)]
    // Bulk field operations and duplicates: no table manager at first, then no custom tables (or a hidden session key).
    [InlineData("AppendField.aspx?Table=Projects", "NullReferenceException", NoTables)]
    [InlineData("CopyField.aspx?Table=Projects", "NullReferenceException", NoTables)]
    [InlineData("SwapField.aspx?Table=Projects", "NullReferenceException", NoTables)]
    [InlineData("ReplaceField.aspx?Table=Projects", "NullReferenceException", NoTables)]
    [InlineData("DuplicateRecords.aspx?Table=Projects", "NullReferenceException", "NullReferenceException")]
    // Queries: the editor sets the language first; the query line form needs the table; saving wants the Academic tier.
    [InlineData("QueryEditor.aspx?TableName=Projects", Registry, Registry)]
    [InlineData("AddQueryForm.aspx?TableName=Projects", "NullReferenceException", NoTables)]
    [InlineData("SaveQueryForm.aspx", "Invalid Time!", "Invalid Time!")]
    // Import: a spreadsheet (its table manager's session key is hidden), a schema or the demo data, removing it.
    [InlineData("ImportData.aspx", "NullReferenceException", "NullReferenceException")]
    [InlineData("ImportSchema.aspx?DemoData=1", "NullReferenceException", Registry)]
    [InlineData("RemoveDemoData.aspx", "Cannot manage custom tables while not logged into an Act: database", Registry)]
    public void EachPageRunsToWhereItStops(string page, string lowestTier, string behindTheCheck)
    {
        Assert.Contains(lowestTier, Get(vt, AdminPagesTests.Pages + page));
        Assert.Contains(behindTheCheck, Get(vt, AdminPagesTests.Pages + page, vt.Site.Cookies));
    }

    [Fact]
    public void SavingAQueryWantsTheAcademicTierAndThenSetsTheLanguage()
    {
        var jar = new CookieContainer();
        Get(vt, "Behind.ashx?tier=Academic", jar);
        Assert.Contains(Registry, Get(vt, Pages + "SaveQueryForm.aspx", jar));
    }

    [Fact]
    public void DebugShowsTheRequestsHostAndScheme()
    {
        string page = vt.Get("Debug.aspx");
        Assert.Contains("#1364localhost", page); // the captions are hidden strings
        Assert.Contains("#1418http", page);
    }
}
