using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests;
using Xunit;

public class LogViewerTests
{
    // The host's log lives under the user's application data (XDG_CONFIG_HOME on Mono).
    static readonly string AppData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    static readonly string Log = Path.Combine(AppData, "ActHost", "ApplicationLog.xml");

    static LogViewerTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
        Directory.CreateDirectory(Path.GetDirectoryName(Log));
    }

    const string Entries = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<L:LOG xmlns:L=\"urn:log\">\n<Session>\n"
        + "<Message Type=\"Startup\" Timestamp=\"2024-05-01T09:00:01\" Severity=\"Info\" Category=\"Application\">\n<ErrorType />\n<Message>Program started</Message>\n<StackTrace />\n</Message>\n"
        + "<Message Type=\"Exception\" Timestamp=\"2024-05-01T09:07:30\" Severity=\"Error\" Category=\"Framework\">\n<ErrorType>System.IO.IOException</ErrorType>\n<Message>Disk full</Message>\n<StackTrace>at Demo.Save()</StackTrace>\n</Message>\n";
    const string Closed = Entries + "</Session></L:LOG>";

    // Starts the viewer through its Main, runs the step on its window once it is idle, then closes it.
    static void View(Action<Form> step, params string[] args)
    {
        Exception failure = null;
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Application.Idle -= idle;
            Form form = Application.OpenForms[0];
            try { step(form); } catch (Exception ex) { failure = ex; }
            form.Close();
        };
        Application.Idle += idle;
        Run.Main("LogViewer", args);
        if (failure != null) throw new Exception("step failed", failure);
    }

    // Runs an action that opens modal windows; once they stay the same for a while, lists and closes them.
    static List<Form> Dialogs(Action open, Form owner = null)
    {
        var seen = new List<Form>();
        var timer = new Timer { Interval = 500 };
        int count = 0, stable = 0;
        timer.Tick += (s, e) =>
        {
            var shown = Application.OpenForms.Cast<Form>().Where(f => f != owner).ToList();
            stable = shown.Count == count ? stable + 1 : 0;
            count = shown.Count;
            if (count == 0 || stable < 3) return;
            shown.Reverse();
            foreach (Form f in shown) { seen.Insert(0, f); f.Close(); }
        };
        timer.Start();
        try { open(); } finally { timer.Stop(); }
        return seen;
    }

    static ListView List(Form form) => (ListView)form.Controls["lstview"];
    static ToolBar Bar(Form form) => (ToolBar)form.Controls["toolBar"];

    static string[] Row(ListViewItem item) => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray();

    [Fact]
    public void OpensTheLogAndSelectsTheLastEntry()
    {
        File.WriteAllText(Log, Closed);
        View(form =>
        {
            var list = List(form);
            var start = new DateTime(2024, 5, 1, 9, 0, 1);
            Assert.Equal(new[] { "Info", "Startup", start.ToString("d"), start.ToString("T"), "Application", "Program started", "" }, Row(list.Items[0]));
            Assert.Equal(new[] { "Error", "Exception", "Framework", "Disk full", "at Demo.Save()" }, Row(list.Items[1]).Where((c, i) => i != 2 && i != 3));
            Assert.Equal(new[] { 1, 3 }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
            Assert.True(list.Items[1].Selected);
            Assert.Equal("Error - Exception: Disk full\nat Demo.Save()", form.Controls["panelsub"].Controls["panel1"].Controls["txtMsg"].Text);
            Assert.Equal("2 log messages", form.Controls["statbar"].Text);
        }, "-x");
    }

    [Fact]
    public void ReadsALogWrittenWithoutLineBreaks()
    {
        File.WriteAllText(Log, Closed.Replace("\n", ""));
        View(form =>
        {
            Assert.Equal(new[] { "Program started", "Disk full" }, List(form).Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text));
            Assert.Equal("at Demo.Save()", List(form).Items[1].SubItems[6].Text);
        });
    }

    [Fact]
    public void RepairsACutOffLogAndShowsItsWholeEntries()
    {
        // The host stopped in the middle of writing an entry.
        File.WriteAllText(Log, Entries + "<Message Type=\"Shutdown\" Timestamp=\"2024-05-01T10:00:00\" Sev");
        View(form =>
        {
            Assert.Equal(new[] { "Program started", "Disk full" }, List(form).Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text));
            Assert.Empty(List(form).SelectedItems);
            Assert.Equal("2 log messages", form.Controls["statbar"].Text);
        });
        Assert.EndsWith("Sev</Session></L:LOG>" + Environment.NewLine, File.ReadAllText(Log));
    }

    [Fact]
    public void ExportsTheLogToHtml()
    {
        File.WriteAllText(Log, Closed);
        string html = Path.Combine(AppData, "ActHost", "ApplicationLog.html");
        List<Form> shown = null;
        View(form =>
        {
            var button = Bar(form).Buttons.Cast<ToolBarButton>().Single(b => b.Text == "HTML");
            var click = typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
            shown = Dialogs(() => click.Invoke(Bar(form), new object[] { new ToolBarButtonClickEventArgs(button) }), form);
        });
        string page = File.ReadAllText(html);
        Assert.Contains("<td>Error</td><td>Exception</td><td>2024-05-01T09:07:30</td><td>Framework</td><td>System.IO.IOException</td><td>Disk full</td><td>at Demo.Save()</td>", page);
        Assert.Contains("<td>Program started</td>", page);
        // Opening the page with the desktop's browser fails on Linux: the viewer shows that error.
        Assert.Equal(new[] { "System.Windows.Forms.MessageBox+MessageBoxForm" }, shown.Select(f => f.GetType().FullName));
    }

    [Fact]
    public void PrintPreviewShowsTheLogDocument()
    {
        File.WriteAllText(Log, Closed);
        List<Form> shown = null;
        View(form =>
        {
            MenuItem preview = Bar(form).Buttons.Cast<ToolBarButton>().Single(b => b.Text == "Print").DropDownMenu.MenuItems[0].MenuItems[0];
            Assert.Equal("Print Preview", preview.Text);
            shown = Dialogs(preview.PerformClick, form);
        });
        var dialog = Assert.IsType<Act.Shared.Windows.Forms.PrintPreviewDialog>(shown[0]);
        Assert.Equal("Log", dialog.Document.DocumentName);
    }

    [Fact]
    public void ALogInUseIsReportedAndNotShown()
    {
        File.WriteAllText(Log, Closed);
        List<Form> shown;
        using (new FileStream(Log, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            shown = Dialogs(() => Run.Main("LogViewer"));
        Assert.Equal(new[] { "LogViewer" }, shown.Select(f => f.Text));
    }
}
