using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Tests;
using ValroTix.Web.LayoutDesigner;
using Xunit;

// The bridge for the layout designer (060). Both pages start the table manager, which opens the CRM's OLE DB
// connection: Mono has none, so each answers that error (and the connection's finalizer later ends the web host,
// hence a site per class).
public class LayoutUploadTests : IClassFixture<ValroTixSite>
{
    readonly ValroTixSite vt;
    public LayoutUploadTests(ValroTixSite vt) { this.vt = vt; }

    string Upload(string file)
    {
        string b = "----vt" + Guid.NewGuid().ToString("N"), body = "";
        foreach (var field in new[] { "username=Chris", "pw=secret", "domain=" + vt.Name, "tablename=Projects", "server=localhost" })
            body += "--" + b + "\r\nContent-Disposition: form-data; name=\"" + field.Split('=')[0] + "\"\r\n\r\n" + field.Split('=')[1] + "\r\n";
        body += "--" + b + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"layout.json\"\r\n\r\n" + file + "\r\n--" + b + "--\r\n";
        return WebUtility.HtmlDecode(AdminPagesTests.Get(vt, AdminPagesTests.Pages + "LayoutUpload.aspx", null, body, "multipart/form-data; boundary=" + b));
    }

    [Fact]
    public void ReadsAnUploadedLayoutThenStopsAtTheTableManager()
    {
        // The designer's upload: its layout encrypted with its cipher (it posts it to a service the project lacks).
        Type cipher = typeof(Form1).Assembly.GetType("ValroTix.Security.StringCipher");
        string encrypted = (string)cipher.GetMethod("Encrypt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Activator.CreateInstance(cipher, true), new object[] { "{\"Name\":\"Main\"}" });
        Assert.Contains("\"ErrorDetails\":\"Newtonsoft.Json.JsonReaderException", Upload(encrypted));
        // A layout file as the page reads it: comments and trailing commas are stripped; the layout is read, then the
        // table manager is started.
        Assert.Contains("\"HasError\":true,\"ErrorDetails\":\"System.NotImplementedException: OleDb is not implemented.\"",
            Upload("{ // the main layout\n\"Name\": \"Main\", /* shown first */ \"LayoutXML\": \"<Layout />\",\n}"));
    }
}

public class DesignerLogOnTests : IClassFixture<ValroTixSite>
{
    readonly ValroTixSite vt;
    public DesignerLogOnTests(ValroTixSite vt) { this.vt = vt; }

    static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

    [Fact]
    public void TheDesignerLogsOnThroughTheSchemaPageAndShowsItsAnswer()
    {
        vt.Get("Debug.aspx"); // the site's first session opens the database
        // The designer keeps the last connection in the user's application data folder: kept as it was (the test
        // process's folder and environment are the web hosts' too, so they stay as they are).
        string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "T4Act Web Connection.txt");
        string[] before = File.Exists(saved) ? File.ReadAllLines(saved) : null;
        var messages = new List<string>();
        int page = -1;
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Application.Idle -= idle;
            Form1 form = Application.OpenForms.OfType<Form1>().Single();
            var wizard = Field<WizardControl>(form, "wizardControl1");
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (_, __) =>
            {
                foreach (System.Windows.Forms.Form box in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            // The server address setting: the site's Schema page with its log-on values (the designer's own query format is hidden).
            Field<TextEdit>(form, "serviceUrlTextEdit").Text = vt.Site.Url + AdminPagesTests.Pages + "Schema.aspx?dbHost=localhost&masterDatabase=" + vt.Name + "&companyDatabase=Chris&tableId=secret&";
            Field<TextEdit>(form, "databaseTextEdit").Text = vt.Name;
            Field<TextEdit>(form, "userNameTextEdit").Text = "Chris";
            ((Button)wizard.Controls["btnNext"]).PerformClick();
            for (DateTime end = DateTime.Now.AddSeconds(60); messages.Count == 0 && DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
            page = wizard.SelectedPageIndex;
            timer.Dispose();
            form.Close();
        };
        Application.Idle += idle;
        try { Run.Main("TableLayoutDesigner"); }
        finally { if (before != null) File.WriteAllLines(saved, before); else File.Delete(saved); }
        // The page logged Chris on and started the table manager; its answer, decrypted by the designer, is that error.
        Assert.Equal(new[] { "System.NotImplementedException : OleDb is not implemented." }, messages);
        Assert.Equal(1, page);
    }
}
