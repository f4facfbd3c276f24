using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using Act.Shared.Licensing;
using Act.Web.Framework;
using Act.Web.Framework.Controls;
using Act.Web.Framework.Core.Layouts;
using Tests;
using ValroTix.Core;
using ValroTix.Web.Plugin;
using Xunit;

public class PluginTests
{
    // A database with two custom tables under contacts.
    static string Database()
    {
        string name = "VW" + Guid.NewGuid().ToString("N").Substring(0, 8), folder = Path.Combine(Path.GetTempPath(), name);
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "db.pad"), "<ACTDatabase name=\"" + name + "\" host=\"localhost\" location=\"db.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "db.xml"), "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\" contact=\"c1\"/>" +
            "<Contact id=\"c1\" FULLNAME=\"Chris Admin\"/><Table name=\"Projects\" parent=\"TBL_CONTACT\"/><Table name=\"Loans\" parent=\"TBL_CONTACT\"/></ActData>");
        return Path.Combine(folder, "db.pad");
    }

    // The host answers the lowest tier: Init stops at the licence check and adds nothing.
    [Fact]
    public void InitIsRefusedAtTheLicenceCheck()
    {
        string output = Run.Main("WebPluginHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "042_ValroTixWebPlugin.dll"), Database(), "Chris", "secret");
        Assert.DoesNotContain("Init threw", output);
        Assert.EndsWith("Menu:" + Environment.NewLine + "  m \"Marketing\" Folder " + Environment.NewLine + "  Extensions \"Extensions\" Folder " + Environment.NewLine +
            "  Settings \"Settings\" Folder " + Environment.NewLine + "  w \"Write\" Folder " + Environment.NewLine, output);
    }

    // With the tier set by the test, Init sets the session up: the date culture, then the table manager, whose start
    // opens the CRM's OLE DB connection, which Mono does not implement; so no table manager is kept and no menu is built.
    [Fact]
    public void InitSetsUpTheSessionUntilTheOleDbConnection()
    {
        var session = new ACTSessionManager();
        session.Framework.LogOn(Database(), "Chris", "secret");
        var tables = new TableManager { ActFwk = session.Framework };
        tables.LoadSchema();
        tables.Schema.TableSchemaSettings.Add(new TableSchemaSettings { TableName = "Projects", TableDisplayName = "Projects", ShowContactTab = true, ShowInNavbar = true });
        tables.Schema.TableSchemaSettings.Add(new TableSchemaSettings { TableName = "Loans", TableDisplayName = "Loans", ShowContactTab = true });
        Assert.True(tables.SaveSchema());
        session.Framework.LicenseManager.ProductTier = ProductTier.PowerPack;
        session.Framework.LicenseManager.IsSerialPremiumPlus = true;
        session.CalendarInfo.ActivityFormatUtils.DateCulture = new CultureInfo("de-DE");
        CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
        try
        {
            Assert.Throws<NotImplementedException>(() => new ValroTixPlugin().Init(session));
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
        Assert.Same(session, HttpContext.Current.Session["BRADEVIOVar.ATSESM"]);
        Assert.Null(session.ACTSession["BRADEVIOVar.TBLMAN"]);
        Assert.Null(session.Menu.Items["ct"]);
    }

    // The web program asks every tab and navbar slot the plug-in registers for its entry; with no table to show, no
    // slot gives one (no blank tab or button). Navbar slot 0 is left out: it reloads the schema over OLE DB.
    [Fact]
    public void SlotsWithoutATableGiveNoTabOrButton()
    {
        var session = new ACTSessionManager();
        HttpContext.Current.Session["BRADEVIOVar.ATSESM"] = session;
        var plugin = new ValroTixPlugin();
        var layouts = new[] { LayoutType.Contact, LayoutType.Company, LayoutType.Group, LayoutType.Opportunity };
        for (int i = 0; i < 20; i++)
        {
            foreach (LayoutType layout in layouts)
                session.LayoutTabs.AddCustomTabProvider(layout, (CustomTabProvider)Delegate.CreateDelegate(typeof(CustomTabProvider), plugin, "Custom" + layout + "Tab" + i));
            if (i > 0)
                session.NavBar.AddCustomNavBarItemProvider((CustomNavBarItemProvider)Delegate.CreateDelegate(typeof(CustomNavBarItemProvider), plugin, "CustomNavBar" + i));
        }
        foreach (LayoutType layout in layouts)
            Assert.Empty(session.LayoutTabs.GetTabs(layout));
        Assert.Empty(session.NavBar.GetButtons());
    }
}
