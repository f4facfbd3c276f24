using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraWizard;
using Newtonsoft.Json;
using Tests;
using ValroTix.Controls;
using ValroTix.Core;
using ValroTix.UI.Entry.Forms;
using ValroTix.Web.Interop;
using ValroTix.Web.LayoutDesigner;
using Xunit;

// Drives the layout designer from its start (Main) as its user would, against a local listener that answers as the
// add-on's Schema page and layout upload service do; the dialogs it opens are answered by a timer.
public class LayoutDesignerTests : IDisposable
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static readonly Assembly Designer = typeof(Form1).Assembly;
    readonly string folder = Path.Combine(Path.GetTempPath(), "designer-" + Guid.NewGuid().ToString("N"));
    readonly string oldDirectory = Environment.CurrentDirectory;
    readonly List<string> messages = new List<string>();
    Action<EditLayoutForm> editLayout;
    string exportFile;

    public LayoutDesignerTests()
    {
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        Environment.CurrentDirectory = folder;
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = oldDirectory;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        try { Directory.Delete(folder, true); } catch { }
    }

    // Table Loans (fields Amount, Progress (a progress field), Status; linked to contacts) with layout Main, which hides Amount.
    static BRADEVIOWebResult Schema()
    {
        var table = new BRADEVIOWebTableProperties { TableName = "Loans", LinkedToContacts = true };
        foreach (var name in new[] { "Amount", "Progress", "Status" })
            table.Fields.Add(new BRADEVIOWebFieldProperties { DisplayName = name, ColumnName = name.ToUpper(), Alias = name.ToUpper() });
        var settings = new TableSchemaSettings { TableName = "Loans" };
        settings.Layouts.Add(new CustomTableLayout { Name = "Main", IsDefault = true, LayoutXML = "<Layout><Item Name=\"Amount\" Text=\"Amount\" Visibility=\"Never\" /></Layout>" });
        settings.ProgressFields.Add("Progress", new ProgressFieldProperties());
        var schema = new TableSchema();
        schema.TableSchemaSettings.Add(settings);
        return new BRADEVIOWebResult { TableProperties = JsonConvert.SerializeObject(new[] { table }), SchemaData = JsonConvert.SerializeObject(schema) };
    }

    // The Schema page: the result, encrypted with the designer's cipher, on its own line between the reply's markers.
    static string Page(BRADEVIOWebResult result) =>
        "<html><body><form id=\"form1\"><div id=\"data\">\r\n" + Hidden(1328) + Cipher("Encrypt", JsonConvert.SerializeObject(result)) + Hidden(1362) + "\r\n</div></form></body></html>";

    static string Hidden(int number) => (string)Designer.GetType("j.ResourceLookup").GetMethod("aut", Private).Invoke(null, new object[] { number });

    static string Cipher(string method, string text)
    {
        Type cipher = Designer.GetType("ValroTix.Security.StringCipher");
        return (string)cipher.GetMethod(method, Private).Invoke(Activator.CreateInstance(cipher, true), new object[] { text });
    }

    static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);

    static void Click(Control control) => typeof(Control).GetMethod("OnClick", Private).Invoke(control, new object[] { EventArgs.Empty });

    static void WaitUntil(Func<bool> done)
    {
        for (DateTime end = DateTime.Now.AddSeconds(30); !done(); Thread.Sleep(10))
        {
            if (DateTime.Now > end) throw new TimeoutException();
            Application.DoEvents();
        }
    }

    // Runs the designer from Main; the steps drive its form once it shows, then it is closed.
    void Drive(Action<Form1> steps)
    {
        Exception failure = null;
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Application.Idle -= idle;
            Form1 form = Application.OpenForms.OfType<Form1>().Single();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                var answered = new HashSet<Form>();
                timer.Tick += (_, __) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != form && answered.Add(f)).ToList())
                        Answer(dialog);
                };
                timer.Start();
                try { steps(form); } catch (Exception ex) { failure = ex; }
            }
            form.Close();
        };
        Application.Idle += idle;
        Run.Main("TableLayoutDesigner");
        if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
    }

    void Answer(Form dialog)
    {
        switch (dialog.GetType().Name)
        {
            case "MessageBoxForm":
                messages.Add((string)dialog.GetType().GetField("msgbox_text", Private).GetValue(dialog));
                dialog.Close();
                break;
            case "DialogForm": // the save dialog: type the file's path, then Save
                dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = exportFile;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                break;
            case "EditLayoutForm": // from the dialog's own loop, so that the message boxes it opens are answered too
                dialog.BeginInvoke((Action)(() => editLayout((EditLayoutForm)dialog)));
                break;
        }
    }

    static WizardControl Wizard(Form1 form) => Field<WizardControl>(form, "wizardControl1");

    static void LogOn(Form1 form, string url)
    {
        Field<TextEdit>(form, "serviceUrlTextEdit").Text = url;
        Field<TextEdit>(form, "databaseTextEdit").Text = "ActDemo";
        Field<TextEdit>(form, "userNameTextEdit").Text = "Chris";
        Field<TextEdit>(form, "passwordTextEdit").Text = "secret";
        ((Button)Wizard(form).Controls["btnNext"]).PerformClick();
        WaitUntil(() => Wizard(form).SelectedPageIndex != 2);
    }

    static void OpenLayouts(Form1 form, string url)
    {
        LogOn(form, url);
        Field<ComboBoxEdit>(form, "tableComboBox").Text = "Loans";
        ((Button)Wizard(form).Controls["btnNext"]).PerformClick();
    }

    static DataGridView Grid(Form1 form) => (DataGridView)Field<GridControl>(form, "dataGridView1").Controls[0];

    static string[] Layouts(Form1 form) => Grid(form).Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[0].Value).ToArray();

    static void Select(Form1 form, string layout)
    {
        DataGridView grid = Grid(form);
        grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[0].Value == layout).Cells[0];
    }

    static CustomTableLayout Layout(Form1 form, string name) =>
        Field<TableSchema>(form, "schema").GetSchemaSettingsByTableName("Loans").Layouts.Single(layout => layout.Name == name);

    static string[] Hides(CustomTableLayout layout) =>
        XDocument.Parse(layout.LayoutXML).Root.Elements().Where(item => (string)item.Attribute("Visibility") == "Never").Select(item => (string)item.Attribute("Name")).ToArray();

    [Fact]
    public void LogsOnAndListsTheTablesOfTheDownloadedSchema()
    {
        using (var service = new Listener(ctx => Listener.Reply(ctx, Page(Schema()), "text/html")))
        {
            Drive(form =>
            {
                LogOn(form, service.Url);
                Assert.Equal(3, Wizard(form).SelectedPageIndex);
                Assert.Equal(new object[] { "Loans" }, Field<ComboBoxEdit>(form, "tableComboBox").Properties.Items);
            });
            // The query's format is a hidden string ("#990"): it reaches the server as a URL fragment, so only "/" is asked for.
            Assert.Equal(new[] { "GET /" }, service.Requests);
            Assert.Equal(new[] { service.Url, "ActDemo", "Chris" }, File.ReadAllLines(Path.Combine(folder, "T4Act Web Connection.txt")));
        }
        Assert.Empty(messages);
    }

    [Fact]
    public void LogOnProblemsSendTheWizardBackWithTheirMessage()
    {
        string reply = null;
        using (var service = new Listener(ctx => Listener.Reply(ctx, reply, "text/html")))
            Drive(form =>
            {
                ((Button)Wizard(form).Controls["btnNext"]).PerformClick();
                reply = Page(new BRADEVIOWebResult { HasError = true, ErrorDetails = "System.Exception : no database ActDemo" });
                LogOn(form, service.Url);
                Assert.Equal(1, Wizard(form).SelectedPageIndex);
                reply = "<html><body>Server Error</body></html>";
                LogOn(form, service.Url);
                Assert.Equal(1, Wizard(form).SelectedPageIndex);
            });
        // No address; the server's error; a reply without the result's line (its message is a hidden string).
        Assert.Equal(new[] { "Service Url cannot be empty.", "System.Exception : no database ActDemo", Hidden(1378) }, messages);
    }

    [Fact]
    public void CreatesALayoutOfTheTickedFields()
    {
        string[] fields = null, editors = null;
        editLayout = dialog =>
        {
            var list = (CheckedListBox)dialog.Controls["fieldsListBox"];
            fields = list.Items.Cast<string>().ToArray();
            editors = fields.Select(field => dialog.Controls.Find(field, true).Single().GetType().Name).ToArray();
            list.SetItemChecked(2, false);
            dialog.Controls["layoutNameTextEdit"].Text = "main";
            ((Button)dialog.Controls["simpleButton1"]).PerformClick();
            dialog.Controls["layoutNameTextEdit"].Text = "Compact";
            ((Button)dialog.Controls["simpleButton1"]).PerformClick();
        };
        using (var service = new Listener(ctx => Listener.Reply(ctx, Page(Schema()), "text/html")))
            Drive(form =>
            {
                OpenLayouts(form, service.Url);
                Assert.Equal(new[] { "Main" }, Layouts(form));
                Click(Field<HyperlinkLabelControl>(form, "createLayoutLink"));
                Assert.Equal(new[] { "Compact", "Main" }, Layouts(form));
                Assert.Equal(new[] { "Status" }, Hides(Layout(form, "Compact")));
            });
        Assert.Equal(new[] { "Amount", "Progress", "Status", "@ContactLink" }, fields);
        Assert.Equal(new[] { nameof(TextEdit), nameof(ucPercentageEdit), nameof(TextEdit), nameof(ucLinkToContacts) }, editors);
        Assert.Equal(new[] { "A layout with the same name already exists for this table. Please choose another name." }, messages);
    }

    [Fact]
    public void EditsALayoutFromItsSavedSettings()
    {
        bool? amountShown = null;
        editLayout = dialog =>
        {
            var list = (CheckedListBox)dialog.Controls["fieldsListBox"];
            amountShown = list.GetItemChecked(0);
            list.SetItemChecked(0, true);
            dialog.Controls["layoutNameTextEdit"].Text = "Main (all fields)";
            ((Button)dialog.Controls["simpleButton1"]).PerformClick();
        };
        using (var service = new Listener(ctx => Listener.Reply(ctx, Page(Schema()), "text/html")))
            Drive(form =>
            {
                OpenLayouts(form, service.Url);
                Select(form, "Main");
                Click(Field<HyperlinkLabelControl>(form, "editLayoutLink"));
                Assert.Equal(new[] { "Main (all fields)" }, Layouts(form));
                Assert.Empty(Hides(Layout(form, "Main (all fields)")));
            });
        Assert.False(amountShown);
    }

    [Fact]
    public void DuplicatesALayout()
    {
        using (var service = new Listener(ctx => Listener.Reply(ctx, Page(Schema()), "text/html")))
            Drive(form =>
            {
                OpenLayouts(form, service.Url);
                Select(form, "Main");
                Click(Field<HyperlinkLabelControl>(form, "duplicateLayoutLink"));
                Assert.Equal(new[] { "Copy of Main", "Main" }, Layouts(form));
                Assert.Equal(Layout(form, "Main").LayoutXML, Layout(form, "Copy of Main").LayoutXML);
                Assert.False(Layout(form, "Copy of Main").IsDefault);
            });
    }

    [Fact]
    public void ExportsALayoutAsAnEncryptedFileThatReadsBack()
    {
        exportFile = Path.Combine(folder, "Main.j4a");
        using (var service = new Listener(ctx => Listener.Reply(ctx, Page(Schema()), "text/html")))
            Drive(form =>
            {
                OpenLayouts(form, service.Url);
                Select(form, "Main");
                // Nothing in the form calls the export handler: it is called as a link's click would.
                typeof(Form1).GetMethod("OnSaveLayout", Private).Invoke(form, new object[] { form, EventArgs.Empty });
            });
        string text = File.ReadAllText(exportFile);
        Assert.DoesNotContain("Main", text);
        CustomTableLayout layout = JsonConvert.DeserializeObject<CustomTableLayout>(Cipher("Decrypt", text));
        Assert.Equal("Main", layout.Name);
        Assert.Equal(new[] { "Amount" }, Hides(layout));
    }

    [Fact]
    public void UploadsALayoutToTheService()
    {
        string upload = null;
        using (var service = new Listener(ctx =>
        {
            if (ctx.Request.HttpMethod == "GET") Listener.Reply(ctx, Page(Schema()), "text/html");
            else using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) upload = reader.ReadToEnd();
        }))
        {
            Drive(form =>
            {
                OpenLayouts(form, service.Url);
                Select(form, "Main");
                Click(Field<HyperlinkLabelControl>(form, "saveLayoutLink"));
            });
            Assert.Equal("POST /ValroTixEngine.svc/uploadlayout/ActDemo/Chris/Loans/secret", service.Requests.Last());
        }
        Assert.Equal(new[] { "Layout uploaded to server" }, messages);
        // The posted file (multipart) holds the encrypted layout.
        string file = upload.Substring(upload.IndexOf("\r\n\r\n") + 4);
        file = file.Substring(0, file.IndexOf("\r\n--"));
        Assert.Equal("Main", JsonConvert.DeserializeObject<CustomTableLayout>(Cipher("Decrypt", file)).Name);
    }

    // The typed values go escaped into the upload URL's path segments (RawUrl: Mono's Request.Url unescapes them).
    [Fact]
    public void UploadSendsAPasswordWithAHashWhole()
    {
        string path = null;
        using (var service = new Listener(ctx => { if (ctx.Request.HttpMethod == "GET") Listener.Reply(ctx, Page(Schema()), "text/html"); else path = ctx.Request.RawUrl; }))
        {
            Drive(form =>
            {
                OpenLayouts(form, service.Url);
                Select(form, "Main");
                Field<TextEdit>(form, "passwordTextEdit").Text = "se#cret";
                Click(Field<HyperlinkLabelControl>(form, "saveLayoutLink"));
            });
            Assert.Equal("/ValroTixEngine.svc/uploadlayout/ActDemo/Chris/Loans/se%23cret", path);
        }
    }
}
