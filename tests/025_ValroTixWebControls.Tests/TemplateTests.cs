using System;
using System.IO;
using System.Net;
using System.Reflection;
using Act.Shared.Licensing;
using Act.Web.Framework;
using ValroTix.Web.Controls;
using Xunit;

// The template pages: the browser and the merge-field list want Premium with a Premium Plus serial; the editor wants
// EduPro, then WebHelper.IsStdUserOrHigher wants Premium, so it refuses at every tier. Behind its checks (a page of the
// test that starts where the checks end) it stops where it names its template folder: WebHelper appends a hidden
// separator ("#102") and then looks for a backslash that a Linux path does not have.
public class TemplateTests : IClassFixture<ValroTixSite>
{
    readonly ValroTixSite vt;
    public TemplateTests(ValroTixSite vt) { this.vt = vt; }

    string At(ProductTier tier, string page)
    {
        var jar = new CookieContainer();
        AdminPagesTests.Get(vt, "Behind.ashx?tier=" + tier, jar);
        return AdminPagesTests.Get(vt, AdminPagesTests.Pages + page, jar);
    }

    [Fact]
    public void TemplateBrowserAndMergeFieldListWantPremium()
    {
        Assert.Contains("File Browser not licensed.", AdminPagesTests.Get(vt, AdminPagesTests.Pages + "TemplateBrowser.aspx"));
        Assert.Contains("Keyname does not start with a valid registry root", At(ProductTier.Premium, "TemplateBrowser.aspx"));
        Assert.Contains("The merge field list is not licensed.", AdminPagesTests.Get(vt, AdminPagesTests.Pages + "InsertMergeFieldForm.aspx"));
        // Behind it the record types are listed by name: My Record's caption is a hidden resource, so its key is null.
        Assert.Contains("Parameter name: key", At(ProductTier.Premium, "InsertMergeFieldForm.aspx"));
    }

    [Fact]
    public void TemplateEditorRefusesEveryTierAndBehindItStopsAtTheTemplateFolder()
    {
        Assert.Contains("#24", At(ProductTier.EduPro, "TemplateEditor.aspx"));
        Assert.Contains("NotForDebug SC", At(ProductTier.Premium, "TemplateEditor.aspx"));
        File.WriteAllText(Path.Combine(vt.Site.Root, AdminPagesTests.Pages, "TemplateEditorBehind.aspx"),
            File.ReadAllText(Path.Combine(vt.Markup, AdminPagesTests.Pages, "TemplateEditor.aspx")).Replace("ValroTix.Web.Controls.TemplateEditor", "TemplateEditorBehind"));
        Assert.Contains("ArgumentOutOfRangeException", AdminPagesTests.Get(vt, AdminPagesTests.Pages + "TemplateEditorBehind.aspx"));
    }
}

// TemplateEditor started where its licence checks end: the session's framework, then its controls set up.
public class TemplateEditorBehind : TemplateEditor
{
    protected new void Page_Load(object sender, EventArgs e)
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        typeof(TemplateEditor).GetField("_framework", Private).SetValue(this, ACTSessionManager.Framework);
        try { typeof(TemplateEditor).GetMethod("SetControls", Private).Invoke(this, null); }
        catch (TargetInvocationException x) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x.InnerException).Throw(); }
    }
}
