using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using Act.Framework;
using Act.Shared.Licensing;
using Act.Web.Framework;
using ValroTix.Core;
using ValroTix.Web.Shared;
using Site = Tests.Site;

// 025's site staged as README stages it (site/Web.config and the host's master page at the root, the pages in
// APFW/BRADEVIOControls/, bin/, a database in App_Data/), in the web host, with a database of its own: Chris (Administrator, My Record Chris Admin), contacts,
// a company, a group, an opportunity and the custom table Projects (under contacts) with three records, and the
// add-on's schema for it saved in the workgroup folder. Each session logs on and runs 042's Init, which is refused at
// its licence check. Behind(tier) goes behind it: it requests Behind.ashx (the handler below), which sets the tier in
// the site and sets the session up as Init would.
public class ValroTixSite : IDisposable
{
    public readonly string Name = "VT" + Guid.NewGuid().ToString("N").Substring(0, 8);
    public readonly string Markup;
    internal readonly Site Site;

    public ValroTixSite()
    {
        Markup = Path.Combine(Path.GetTempPath(), "vtsite-" + Name);
        string part = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../025_ValroTixWebControls"));
        Copy(Path.Combine(part, "site"), Markup);
        Copy(Path.Combine(part, "../stubs/ActHost/site"), Markup);
        Copy(Path.Combine(part, "src"), Path.Combine(Markup, "APFW", "BRADEVIOControls"));
        File.WriteAllText(Path.Combine(Markup, "Behind.ashx"), "<%@ WebHandler Language=\"C#\" Class=\"Behind\" %>");
        string data = Path.Combine(Markup, "App_Data");
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "ValroTix.pad"), "<ACTDatabase name=\"" + Name + "\" host=\"localhost\" location=\"ValroTix.xml\"/>");
        File.WriteAllText(Path.Combine(data, "ValroTix.xml"), "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\" contact=\"c1\"/>" +
            "<Table name=\"Projects\" parent=\"TBL_CONTACT\"><Field column=\"NAME\" name=\"Name\"/><Field column=\"STATUS\" name=\"Status\"/>" +
            "<Field column=\"BUDGET\" name=\"Budget\" type=\"Currency\"/></Table>" +
            "<Company id=\"a1\" NAME=\"Acme\"/><Contact id=\"c1\" FULLNAME=\"Chris Admin\" FIRSTNAME=\"Chris\" LASTNAME=\"Admin\"/>" +
            "<Contact id=\"c2\" FULLNAME=\"Ann Lee\" FIRSTNAME=\"Ann\" LASTNAME=\"Lee\" company=\"a1\"/><Contact id=\"c3\" FULLNAME=\"Bob Stone\" FIRSTNAME=\"Bob\" LASTNAME=\"Stone\"/>" +
            "<Group NAME=\"Customers\" contacts=\"c2 c3\"/><Opportunity NAME=\"Big deal\" contacts=\"c2\"/>" +
            "<Record id=\"11111111-0000-0000-0000-000000000001\" table=\"Projects\" NAME=\"Roof\" STATUS=\"Open\" BUDGET=\"1200.50\" contacts=\"c2\"/>" +
            "<Record table=\"Projects\" NAME=\"Garden\" STATUS=\"Done\" BUDGET=\"300\" contacts=\"c2\"/><Record table=\"Projects\" NAME=\"Kitchen\" STATUS=\"Open\" BUDGET=\"5000\" contacts=\"c3\"/></ActData>");
        var framework = new ActFramework();
        framework.LogOn(Path.Combine(data, "ValroTix.pad"), "Chris", "secret");
        var tables = new TableManager { ActFwk = framework };
        tables.LoadSchema();
        tables.Schema.TableSchemaSettings.Add(new TableSchemaSettings { TableName = "Projects", TableDisplayName = "Projects", ShowContactTab = true, ShowInNavbar = true });
        tables.SaveSchema();
        Site = new Site(Markup);
    }

    static void Copy(string from, string to)
    {
        from = Path.GetFullPath(from);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".cs")))
        {
            string target = Path.Combine(to, file.Substring(from.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    // Goes behind the licence check in this site's session with the tier a page wants; answers what the handler did.
    public string Behind(ProductTier tier) => Site.Get("Behind.ashx?tier=" + tier);

    // Forgets the session cookie: the next request starts a new session (log-on and Init again).
    public void NewSession()
    {
        foreach (Cookie cookie in Site.Cookies.GetCookies(new Uri(Site.Url))) cookie.Expired = true;
    }

    public string Get(string page, string form = null) => Site.Get("APFW/BRADEVIOControls/" + page, form);

    public void Dispose()
    {
        Site.Dispose();
        foreach (string folder in new[] { Markup, Path.Combine(Path.GetTempPath(), "ActHost", Name + "-workgroup") })
            try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}

// The test's own start-up in the site (bin/ of the staged site holds this assembly): the tier a test names, with a
// Premium Plus serial, then the session as 042's Init sets it up after its licence check, with the table manager's
// schema and field lists loaded (its custom tables read their fields through OLE DB, which Mono does not have, so
// CustomTables stays unset) and the lookup engine tried (it opens a SQL Server connection).
public class Behind : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable => false;

    public void ProcessRequest(HttpContext context)
    {
        ACTSessionManager manager = ACTSessionManager.Current;
        string before = "Init " + (context.Session["BRADEVIOVar.ATSESM"] == manager ? "ran" : "did not run") + ", table manager " +
            (manager.ACTSession[WebConstants.VAR_TABLEMANAGER] == null ? "none" : "kept") + "; ";
        manager.Framework.LicenseManager.ProductTier = (ProductTier)Enum.Parse(typeof(ProductTier), context.Request["tier"]);
        manager.Framework.LicenseManager.IsSerialPremiumPlus = true;
        var tables = new TableManager { ActFwk = manager.Framework };
        tables.LoadSchema();
        tables.ReloadBaseEntityFields();
        manager.ACTSession[WebConstants.VAR_TABLEMANAGER] = tables;
        manager.ACTSession["BRADEVIOVar.UiTheme"] = string.Empty;
        manager.ACTSession["BRADEVIOVar.UiThemeAlt"] = "Moderno";
        FwkHelper.GetInstance.Initialize(manager.Framework);
        FwkHelper.GetInstance.SetActSession(manager.ACTSession);
        string lookup = "lookup engine started";
        try
        {
            var engine = new LookupEngine();
            engine.Initialize(manager.Framework, tables);
            manager.ACTSession[WebConstants.VAR_LOOKUPENGINE] = engine;
        }
        catch (Exception e) { lookup = "lookup engine: " + e.GetType().Name; }
        context.Response.Write(before + manager.Framework.LicenseManager.ProductTier + "; schema: " + string.Join(",", tables.Schema.TableSchemaSettings.Select(t => t.TableName)) + "; " + lookup);
    }
}

// A page's form as the browser posts it: its hidden fields, and the fields a test sets by control id.
public class Form : Dictionary<string, string>
{
    readonly string page;

    public Form(string page)
    {
        this.page = page;
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            this[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
    }

    public string Name(string id) => Regex.Match(page, "name=\"((?:[^\"]*\\$)?" + id + ")\"").Groups[1].Value;

    public Form Set(string id, string value)
    {
        this[id.StartsWith("__") ? id : Name(id)] = value;
        return this;
    }

    public string Body => string.Join("&", this.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
}
