using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Shared.Licensing;
using Act.Web.Framework;
using ValroTix.Core;
using ValroTix.Web.Shared;
using Xunit;

public class WebSharedTests
{
    // A session logged on to a database of its own: Chris (Administrator), Pat (Standard), two contacts, a project of Ann's.
    static ACTSessionManager LogOn(string user = "Chris")
    {
        string name = "VS" + Guid.NewGuid().ToString("N").Substring(0, 8), folder = Path.Combine(Path.GetTempPath(), name);
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "db.pad"), "<ACTDatabase name=\"" + name + "\" host=\"localhost\" location=\"db.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "db.xml"), "<ActData><User name=\"Chris\" password=\"\" role=\"Administrator\" contact=\"c1\"/>" +
            "<User name=\"Pat\" password=\"\" role=\"Standard\"/><Contact id=\"c1\" FULLNAME=\"Chris Admin\"/><Contact id=\"c2\" FULLNAME=\"Ann Lee\" BUSINESS_EMAIL=\"ann@example.com\"/>" +
            "<Table name=\"Project\" parent=\"TBL_CONTACT\"/><Record table=\"Project\" NAME=\"Roof\" contacts=\"c2\"/></ActData>");
        var session = new ACTSessionManager();
        session.Framework.LogOn(Path.Combine(folder, "db.pad"), user, "");
        return session;
    }

    static Contact Ann(ActFramework f) => f.Contacts.GetContacts().Cast<Contact>().Single(c => c.FullName == "Ann Lee");

    // Values kept in the host's ASP.NET session are added, then replaced; a missing one reads as empty. Records are found by ID.
    [Fact]
    public void SessionAndLookupHelpers()
    {
        ACTSessionManager session = LogOn();
        WebHelper.AddOrSetSessionVariable(session.ACTSession, WebConstants.VAR_LASTUSEDTAB, "Projects");
        WebHelper.AddOrSetSessionVariable(session.ACTSession, WebConstants.VAR_LASTUSEDTAB, "Loans");
        Assert.Equal("Loans", WebHelper.GetSessionVariable(session.ACTSession, WebConstants.VAR_LASTUSEDTAB));
        Assert.Equal("", WebHelper.GetSessionVariableString(session.ACTSession, WebConstants.VAR_THEME));

        ContactList contacts = WebHelper.GetContactsByIDs(session.Framework, new List<Guid> { Ann(session.Framework).ID });
        Assert.Equal("Ann Lee", Assert.Single(contacts.Cast<Contact>()).FullName);
    }

    // The helper gives each user's session the framework and session set in it, not those of the user set last.
    [Fact]
    public void FwkHelperKeepsEachSessionsOwnFramework()
    {
        ACTSessionManager chris = LogOn();
        System.Web.HttpContext chrisRequest = System.Web.HttpContext.Current;
        FwkHelper.GetInstance.Initialize(chris.Framework);
        FwkHelper.GetInstance.SetActSession(chris.ACTSession);
        ACTSessionManager pat = LogOn("Pat");
        FwkHelper.GetInstance.Initialize(pat.Framework);
        FwkHelper.GetInstance.SetActSession(pat.ACTSession);

        System.Web.HttpContext.Current = chrisRequest;
        Assert.Same(chris.Framework, FwkHelper.GetInstance.GetActFwk());
        Assert.Same(chris.ACTSession, FwkHelper.GetInstance.GetActSession());
    }

    // Admin pages are refused unless the tier is Premium with a Premium Plus serial (the host answers the lowest tier);
    // behind the check an Administrator is an admin and a Standard user is not.
    [Fact]
    public void IsAdminNeedsPremiumPlus()
    {
        ActFramework chris = LogOn().Framework, pat = LogOn("Pat").Framework;
        Assert.Equal("#24", Assert.Throws<Exception>(() => WebHelper.IsAdmin(chris, chris.LicenseManager)).Message);
        chris.LicenseManager.ProductTier = pat.LicenseManager.ProductTier = ProductTier.Premium;
        chris.LicenseManager.IsSerialPremiumPlus = pat.LicenseManager.IsSerialPremiumPlus = true;
        Assert.True(WebHelper.IsAdmin(chris, chris.LicenseManager));
        Assert.False(WebHelper.IsAdmin(pat, pat.LicenseManager));
    }

    // A grid column reads a field of a contact, an ID column the contact's ID; a custom-table column reads the field of
    // the row's first linked contact. What cannot be read is null.
    [Fact]
    public void PropertyDescriptorsReadFieldsOfRecords()
    {
        ActFramework f = LogOn().Framework;
        Contact ann = Ann(f);
        ContactFieldDescriptor email = f.Contacts.GetContactFieldDescriptor("BUSINESS_EMAIL");
        var column = new CustomActPropertyDescriptor(email.DisplayName, email, NonStandardFieldType.None, email.PropertyType, email.ComponentType);
        Assert.Equal("ann@example.com", column.GetValue(ann));
        Assert.Null(column.GetValue("not a record"));
        Assert.Equal(ann.ID, new CustomActPropertyDescriptor("ID", null, NonStandardFieldType.ID, typeof(Guid), typeof(Guid)).GetValue(ann));

        CustomSubEntity project = f.CustomEntities.GetSubEntityManager<CustomSubEntity>(f.CustomEntities.GetCustomSubEntities()[0]).GetCustomEntities()[0];
        var linked = new CustomWebPropertyDescriptor("ContactBUSINESS_EMAIL", email, CRecordType.Contact, typeof(string), typeof(Contact), FieldLinkType.None);
        Assert.Equal("ann@example.com", linked.GetValue(project));
    }
}
