using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Act.Shared.Licensing;
using Xunit;

// The record pages requested over HTTP in the web host, in a session that the host stand-in logged on (042's Init
// refused at its licence check), on the site's own database.
public class PagesTests : IClassFixture<ValroTixSite>
{
    readonly ValroTixSite vt;
    public PagesTests(ValroTixSite vt) { this.vt = vt; }

    // The exception and the first frame of 025's own code in the host's error page.
    static string Stop(string page) => Regex.Match(page, @"\[(System\.\w+Exception)\]").Groups[1].Value + " " +
        Regex.Match(page, @"at ValroTix\.Web\.Controls\.([\w.]+) \(").Groups[1].Value;

    // Each page gets as far as its culture step: the session, the request values as 042's links pass them (the tab's
    // GridType, the navbar's TableName), the grid control loaded; then 009's LanguageSelector reads the registry under
    // a hidden key name ("#52"), which is no registry key: ArgumentException, before any licence check or record.
    [Theory]
    [InlineData("ListView.aspx?TableName=Projects", "Controls.BRADEVIOGridView.ApplyCurrentCulture")]
    [InlineData("BRADEVIOGrid.aspx?TableName=Projects&GridType=SubEntity", "Controls.BRADEVIOGridView.ApplyCurrentCulture")]
    [InlineData("CustomizeColumns.aspx?PLUGIN=Projects&GRID_LINK_TYPE=SubEntity", "CustomizeColumns.LoadStrings")]
    [InlineData("EditRecord.aspx?TableName=Projects", "EditRecord.ApplyCurrentCulture")]
    [InlineData("ContactPicker.aspx", "ContactPicker.LoadStrings")]
    [InlineData("CompanyPicker.aspx", "CompanyPicker.LoadStrings")]
    [InlineData("GroupPicker.aspx", "GroupPicker.SetLabels")]
    [InlineData("OppPicker.aspx", "OppPicker.setPageLanguage")]
    public void PageStopsAtTheHiddenCultureRegistryKey(string page, string where)
    {
        string reply = vt.Get(page);
        Assert.Equal("System.ArgumentException " + where, Stop(reply));
        Assert.Contains("Keyname does not start with a valid registry root", reply);
    }

    // The session start-up: log-on and Init, refused at the licence check (no table manager), so the parent picker
    // finds none; behind the check the table manager has the schema but no custom tables (they read their fields
    // through OLE DB), and the lookup engine cannot reach SQL Server.
    [Fact]
    public void ParentPickerNeedsTheTableManagerAndItsCustomTables()
    {
        vt.NewSession();
        Assert.Equal("System.NullReferenceException ParentPicker.Page_Load", Stop(vt.Get("ParentPicker.aspx?tbn=Projects")));
        Assert.Equal("Init ran, table manager none; Premium; schema: Projects; lookup engine: SqlException", vt.Behind(ProductTier.Premium));
        Assert.Equal("System.ArgumentNullException ParentPicker.Page_Load", Stop(vt.Get("ParentPicker.aspx?tbn=Projects")));
        vt.NewSession();
    }

    // With the material master page present, a visitor who did not come from the web program is sent to log in, with
    // the list (and its query) as the page to return to. The list page of the test starts after OnInit's grid.
    [Fact]
    public void ListViewSendsAVisitorToLogInWithTheListToReturnTo()
    {
        string material = Path.Combine(vt.Site.Root, "Content", "Devexpress", "Material"), pages = Path.Combine(vt.Site.Root, "APFW", "BRADEVIOControls");
        Directory.CreateDirectory(material);
        File.Copy(Path.Combine(vt.Site.Root, "Soa", "Devexpress", "Material", "devex_mat_host.master"), Path.Combine(material, "devex_mat_host.master"), true);
        File.WriteAllText(Path.Combine(pages, "ListViewBehind.aspx"), File.ReadAllText(Path.Combine(pages, "ListView.aspx")).Replace("ValroTix.Web.Controls.ListView", "ListViewBehind"));
        try
        {
            var request = (HttpWebRequest)WebRequest.Create(vt.Site.Url + "APFW/BRADEVIOControls/ListViewBehind.aspx?TableName=Projects");
            request.AllowAutoRedirect = false;
            using (var response = (HttpWebResponse)request.GetResponse())
                Assert.EndsWith("Lib/Login.aspx?t=Login&ReturnUrl=" + WebUtility.UrlEncode("~/APFW/BRADEVIOControls/ListViewBehind.aspx?TableName=Projects"), response.Headers["Location"], StringComparison.OrdinalIgnoreCase);
        }
        finally { Directory.Delete(Path.Combine(vt.Site.Root, "Content"), true); }
    }
}

public class ListViewBehind : ValroTix.Web.Controls.ListView
{
    protected override void OnInit(EventArgs a) { }
}
