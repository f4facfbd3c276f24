using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Tests;
using Xunit;

public class DataChartTests : IDisposable
{
    const string Industry = "22222222-2222-2222-2222-222222222222";
    const string Data = "<ActData><User name=\"Chris\" password=\"secret\" contact=\"c1\"/><User name=\"Pat\" password=\"\"/>" +
        "<Contact id=\"c1\" FULLNAME=\"Chris Admin\"/><PickList id=\"" + Industry + "\" name=\"Industry\" items=\"Retail;Services;O'Neil\"/></ActData>";
    // A page of the test's own, in the dashboard's part: puts a component's filter definitions and grid data in the
    // session, or shows the session's filter values.
    const string HostPage = "<%@ Page Language=\"C#\" %><script runat=\"server\">void Page_Load(object s, EventArgs e) {" +
        "if (Request[\"show\"] != null) { foreach (string k in new[] { \"opendeals\", \"region\", \"industry\", \"owner\" }) Response.Write(k + \"=\" + Session[\"Sales_\" + k] + \";\"); return; }" +
        "Session[\"Sales_FilterDefns\"] = new[] { \"Open Deals|CheckInt|1\", \"Region|String|North\", \"Industry|PICKLIST:" + Industry + "\", \"Owner|Users\" };" +
        "Session[\"Sales_region\"] = \"East\";" +
        "var t = new System.Data.DataTable(); t.Columns.Add(\"CONTACTID\"); t.Columns.Add(\"Contact\"); t.Columns.Add(\"Amount\", typeof(int));" +
        "t.Rows.Add(\"c-ann\", \"Ann O'Lee\", 300); t.Rows.Add(\"c-bob\", \"Bob Day\", 100); t.Rows.Add(\"c-cy\", \"Cy Fox\", 200);" +
        "var ds = new System.Data.DataSet(); ds.Tables.Add(t); Session[\"Salescached_grid_ds\"] = ds; }</script>";

    readonly Site site;

    public DataChartTests()
    {
        string markup = Path.Combine(Path.GetTempPath(), "dc-" + Guid.NewGuid().ToString("N"));
        string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../004_DataChartContent/src"));
        Directory.CreateDirectory(Path.Combine(markup, "App_Data"));
        foreach (string file in Directory.GetFiles(source, "*.aspx").Concat(new[] { Path.Combine(source, "Web.config") }))
            File.Copy(file, Path.Combine(markup, Path.GetFileName(file)));
        File.WriteAllText(Path.Combine(markup, "App_Data", "Demo.pad"), "<ACTDatabase name=\"Charts\" host=\"localhost\" location=\"Demo.xml\"/>");
        File.WriteAllText(Path.Combine(markup, "App_Data", "Demo.xml"), Data);
        File.WriteAllText(Path.Combine(markup, "Host.aspx"), HostPage);
        site = new Site(markup);
        site.Get("Host.aspx");
    }

    // Posts a page's form back as a browser does: its hidden fields (view state, event validation), changed by the given ones.
    string PostBack(string page, string html, params string[] fields)
    {
        var form = Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*>").Cast<Match>()
            .ToDictionary(m => Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value, m => HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value));
        for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        return site.Get(page, string.Join("&", form.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value))));
    }

    static string Hidden(string html, int i) => Regex.Match(html, "name=\"hdnFiltValue" + i + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;

    [Fact]
    public void FilterDialogShowsTheDefinitionsAndSavesTheChosenValues()
    {
        string html = site.Get("DataChartFilterDialog.aspx?cname=Sales");
        Assert.Matches("<title>\\s*Data Chart Filter\\s*</title>", html);
        Assert.Equal(new[] { "1", "East", "Retail,Services,O'Neil", "Chris Admin,Pat" }, Enumerable.Range(0, 4).Select(i => HttpUtility.HtmlDecode(Hidden(html, i))));
        Assert.Contains("value=\"Set Filter to Current User\"", html);
        Assert.Matches("iscurrentuser=\"true\"[^>]*itemtext=\"Chris Admin\"|itemtext=\"Chris Admin\"[^>]*iscurrentuser=\"true\"", html);

        string closed = PostBack("DataChartFilterDialog.aspx?cname=Sales", html, "__EVENTTARGET", "btnOk",
            "hdnFiltValue0", "0", "hdnFiltValue1", "West", "hdnFiltValue2", "Retail,O'Neil", "hdnFiltValue3", "Pat");
        Assert.Contains("window.opener.postMessage('yes','*');window.close();", closed);
        Assert.Equal("opendeals=0;region=West;industry='Retail','O''Neil';owner='Pat';", site.Get("Host.aspx?show=1"));
    }

    [Fact]
    public void GridShowsTheCachedDataWithContactLinksAndSortsByAColumn()
    {
        string html = site.Get("DataChartGridPage.aspx?dashComp=Sales&width=400&height=300");
        Assert.Matches("<th onclick=\"[^\"]*Sort:Contact[^\"]*\">Contact</th>", html);
        Assert.DoesNotContain(">CONTACTID<", html);
        Assert.Contains("onMouseDown=\"parent.navigateToContact('c-ann');\">Ann O&#39;Lee</a>", html);
        Assert.Contains("height:300px;width:400px", html);

        string ascending = PostBack("DataChartGridPage.aspx?dashComp=Sales&width=400&height=300", html, "__EVENTTARGET", "Grid", "__EVENTARGUMENT", "Sort:Amount");
        Assert.True(ascending.IndexOf("Bob Day") < ascending.IndexOf("Cy Fox") && ascending.IndexOf("Cy Fox") < ascending.IndexOf("Ann O"));
        Assert.DoesNotContain(">CONTACTID<", ascending);
        Assert.Contains("navigateToContact('c-bob');", ascending);
        string descending = PostBack("DataChartGridPage.aspx?dashComp=Sales&width=400&height=300", ascending, "__EVENTTARGET", "Grid", "__EVENTARGUMENT", "Sort:Amount");
        Assert.True(descending.IndexOf("Ann O") < descending.IndexOf("Cy Fox") && descending.IndexOf("Cy Fox") < descending.IndexOf("Bob Day"));
    }

    public void Dispose() => site.Dispose();
}
