using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Tests;
using Xunit;

public class PagesTests : IClassFixture<MailMergeSite>
{
    readonly MailMergeSite mm;
    readonly Site site;

    public PagesTests(MailMergeSite mm)
    {
        this.mm = mm;
        site = mm.Site;
    }

    // Runs the merge wizard: the merge type and the group Customers picked (a postback fills its list), the rest
    // of the fields set, then the callback that starts the merge; polls the timer callback until it is done and
    // returns the form, with the log that the polls brought in "log".
    Form Merge(string page, params string[] fields)
    {
        var form = new Form(site.Get(page)).Set("lstMergeType", "3");
        form = new Form(site.Get(page, form.Set("__EVENTTARGET", form.Name("lstMergeType")).Body)).Set("lstMergeType", "3").Set("cbRecord", "0");
        for (int i = 0; i < fields.Length; i += 2) form.Set(fields[i], fields[i + 1]);
        form.Remove("__EVENTTARGET");
        string Callback(string id) => site.Get(page, new Form(form).Set("__CALLBACKID", "ctl00$Main$" + id).Set("__CALLBACKPARAM", "").Body);
        Callback("ASPxCallback1");
        string log = "";
        for (int i = 0; i < 120 && !log.Contains("False|"); i++, Thread.Sleep(250)) log += Callback("timerCallback");
        form["log"] = log;
        return form;
    }

    [Fact]
    public void MergesAGroupIntoOneWordDocumentToDownload()
    {
        mm.Template("Letter", "Thanks.a4tpl");
        Form form = Merge("MailMerge.aspx?Type=0", "txtTemplate", "Thanks.a4tpl", "cbRecordHistory", "1");
        Assert.DoesNotContain("|Object", form["log"]);
        string page = site.Get("MailMerge.aspx?Type=0", form.Set("btnDownload", "Download File").Body);
        string data = Regex.Match(page, @"download\('data:application/octet-stream;base64,([^']*)', 'Document'\)").Groups[1].Value;
        Assert.Equal("Dear Ann Lee, ann@example.com||Dear Bob Stone, bob@example.com||Dear Cy Noe, ", MailMergeSite.Text(Convert.FromBase64String(data)));
        // A second click finds the file gone with the first download: the page comes back without one.
        page = site.Get("MailMerge.aspx?Type=0", form.Body);
        Assert.Contains(form.Name("btnDownload"), page);
        Assert.DoesNotContain("download('data:", page);
        // "Attach document to history": each letter's history has the document attached (copied to the workgroup).
        Assert.Equal(3, Directory.GetFiles(Path.Combine(mm.Workgroup, "Attachment"), "*.docx").Length);
    }

    [Fact]
    public void MergesAGroupToEmailsAndRecordsHistories()
    {
        mm.Template("Letter", "Mail.a4tpl");
        string saved = Path.Combine(site.Root, "App_Data", "AMM");
        if (Directory.Exists(saved)) Directory.Delete(saved, true);
        // The merge runs in a second user's session; this user's open page does not get its error.
        var uri = new Uri(site.Url);
        var open = new Form(site.Get("MailMerge.aspx?Type=1")).Set("__CALLBACKID", "ctl00$Main$timerCallback").Set("__CALLBACKPARAM", "");
        string session = site.Cookies.GetCookieHeader(uri);
        foreach (System.Net.Cookie cookie in site.Cookies.GetCookies(uri)) cookie.Expired = true;
        Assert.Contains("It appears you have not yet configured your email account settings", Merge("MailMerge.aspx?Type=1", "txtTemplate", "Mail.a4tpl")["log"]);
        site.Cookies.SetCookies(uri, session);
        Assert.DoesNotContain("It appears you have not yet configured", site.Get("MailMerge.aspx?Type=1", open.Body));
        using (var smtp = new Smtp())
        {
            var settings = new Form(site.Get("EmailSettings.aspx")).Set("tbEmailAddress", "chris@example.com").Set("tbSMTPServer", "localhost")
                .Set("nudPort", smtp.Port.ToString()).Set("lbEmailType", "0").Set("lbEncryption", "0").Set("btnSave", "Save");
            Assert.Contains("alert('Saved.')", site.Get("EmailSettings.aspx", settings.Body));
            string log = Merge("MailMerge.aspx?Type=1", "txtTemplate", "Mail.a4tpl", "tbSubject", "Thanks", "tbCCAddress", "", "tbBCCAddress", "", "cbRecordHistory", "2")["log"];
            Assert.Equal(2, smtp.Messages.Count);
            Assert.Contains("To: ann@example.com", smtp.Messages[0]);
            Assert.Contains("Subject: Thanks", smtp.Messages[0]);
            string body = smtp.Messages[1].Substring(smtp.Messages[1].IndexOf("base64") + 6).Replace("\r", "").Replace("\n", "");
            Assert.Equal("<html><body><p>Dear Bob Stone, bob@example.com</p></body></html>", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(body)));
            Assert.Equal(2, Regex.Matches(log, "History recorded").Count);
            Assert.Contains("Contact does not have an email address. Skipping...", log);
        }
    }

    [Fact]
    public void SavesAndReloadsTheEmailSettingsInAFile()
    {
        var form = new Form(site.Get("EmailSettings.aspx")).Set("tbFullName", "Chris Admin").Set("tbEmailAddress", "chris@example.com").Set("tbSMTPServer", "mail.example.com")
            .Set("tbUsername", "chris").Set("tbPassword", "pw").Set("nudPort", "587").Set("lbEmailType", "0").Set("lbEncryption", "2").Set("btnSave", "Save");
        site.Get("EmailSettings.aspx", form.Body);
        string page = site.Get("EmailSettings.aspx");
        foreach (string value in new[] { "value=\"Chris Admin\"", "value=\"mail.example.com\"", "value=\"chris\"", "value=\"pw\"", "value=\"587\"", "value=\"2\" checked" })
            Assert.Contains(value, page);
    }

    [Fact]
    public void ConvertsLegacyTemplatesAndKeepsEarlierConversions()
    {
        string folder = Path.Combine(mm.Workgroup, "FormLetterTemplates", "Old");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "Letter.ADT"), "Dear {FULLNAME},\nthanks.");
        File.WriteAllText(Path.Combine(folder, "Kept.adt"), "Hello {FULLNAME}");
        File.WriteAllText(Path.Combine(folder, "Kept.a4tpl"), "converted earlier");
        var form = new Form(site.Get("TemplateConverter.aspx"));
        site.Get("TemplateConverter.aspx", form.Set("__CALLBACKID", "ctl00$Main$ASPxCallback1").Set("__CALLBACKPARAM", "").Body);
        string log = "";
        for (int i = 0; i < 120 && !log.Contains("False;"); i++, Thread.Sleep(250)) log += site.Get("TemplateConverter.aspx", form.Set("__CALLBACKID", "ctl00$Main$timerCallback").Body);
        Assert.Contains("Processed file: Letter.ADT", log);
        Assert.Equal("converted earlier", File.ReadAllText(Path.Combine(folder, "Kept.a4tpl")));
        using (var document = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(Path.Combine(folder, "Letter.a4tpl"), false))
            Assert.Equal("<w:fldSimple w:instr=\" MERGEFIELD &quot;FULLNAME&quot; \" xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:r><w:t xml:space=\"preserve\">«FULLNAME»</w:t></w:r></w:fldSimple>",
                document.MainDocumentPart.Document.Body.Descendants<DocumentFormat.OpenXml.Wordprocessing.SimpleField>().Single().OuterXml);
    }

    [Fact]
    public void KeepsAConversionsLogToTheSessionThatStartedIt()
    {
        // A conversion runs in a second user's session; this user's open page does not get its log.
        var uri = new Uri(site.Url);
        var open = new Form(site.Get("TemplateConverter.aspx")).Set("__CALLBACKID", "ctl00$Main$timerCallback").Set("__CALLBACKPARAM", "");
        string session = site.Cookies.GetCookieHeader(uri);
        foreach (System.Net.Cookie cookie in site.Cookies.GetCookies(uri)) cookie.Expired = true;
        var form = new Form(site.Get("TemplateConverter.aspx"));
        site.Get("TemplateConverter.aspx", form.Set("__CALLBACKID", "ctl00$Main$ASPxCallback1").Set("__CALLBACKPARAM", "").Body);
        string other = site.Cookies.GetCookieHeader(uri);
        site.Cookies.SetCookies(uri, session);
        Assert.Equal("False;0;;", site.Get("TemplateConverter.aspx", open.Body).Split(new[] { '|' }, 2)[1]);
        site.Cookies.SetCookies(uri, other);
        string log = "";
        for (int i = 0; i < 120 && !log.Contains("False;"); i++, Thread.Sleep(250)) log += site.Get("TemplateConverter.aspx", form.Set("__CALLBACKID", "ctl00$Main$timerCallback").Body);
        Assert.Contains("Beginning the conversion process", log);
    }

    [Fact]
    public void WritesALetterForTheCurrentContactInOneClick()
    {
        mm.Template("Template", "Letter.a4tpl");
        var form = new Form(site.Get("GenericMerge.aspx?type=0"));
        string page = site.Get("GenericMerge.aspx?type=0", form.Set("btnTriggerDownload", "Download").Body);
        string data = Regex.Match(page, "data:application/msword;base64,([^']*)'").Groups[1].Value;
        Assert.Equal("Dear Chris Admin, chris@example.com", MailMergeSite.Text(Convert.FromBase64String(data)));
        // No memo template: the page says why.
        Assert.Contains("<b>Error:</b> Could not find file", site.Get("GenericMerge.aspx?type=1", new Form(site.Get("GenericMerge.aspx?type=1")).Set("btnTriggerDownload", "Download").Body));
    }
}
