// Example: plays the CRM desktop program's part for a plug-in. It creates the program's window, loads the plug-in
// assembly named (OnLoad), logs on, loads the view named, prints the menu items, toolbar items and buttons the
// plug-in added (also the items of tool strips it put into a view, and its own controls), clicks the one named and
// prints the dialogs that open (answering them), under Xvfb.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Act.UI;
using Act.UI.Core;

static class PluginHost
{
    const string Usage = "Usage: PluginHost <plug-in assembly> <pad> <user> <password> [<view>] [<item or button to click>] [--answer Yes|No|OK|Cancel]\n" +
        "  the window stays up PLUGINHOST_WAIT seconds (default 0); dialogs are answered Cancel unless --answer says otherwise";

    static int failures;

    [STAThread]
    static int Main(string[] args)
    {
        var answer = DialogResult.Cancel;
        int at = Array.IndexOf(args, "--answer");
        if (at >= 0 && at + 1 < args.Length)
        {
            answer = (DialogResult)Enum.Parse(typeof(DialogResult), args[at + 1], true);
            args = args.Take(at).Concat(args.Skip(at + 2)).ToArray();
        }
        if (args.Length < 4)
        {
            Console.WriteLine(Usage);
            return 2;
        }
        failures = 0;
        var app = new ActApplication();
        var host = new HashSet<CommandBarControl>(Items(app).Select(i => i.Value));
        app.Show();
        var dialogs = AnswerDialogs(app, answer);
        Step("load " + args[0], () =>
        {
            foreach (IPlugin plugin in app.LoadPlugins(args[0])) Console.WriteLine("loaded " + plugin.GetType().FullName);
        });
        Step("log on", () => app.LogOn(args[1], args[2], args[3]));
        if (app.ActFramework.IsLoggedOn) Console.WriteLine("logged on to " + app.ActFramework.CurrentDatabase + " as " + app.ActFramework.CurrentUser.UserLogOn);
        if (args.Length > 4) Step("load view " + args[4], () => app.LoadView(args[4]));
        Application.DoEvents();
        var added = Items(app).Where(i => !host.Contains(i.Value)).ToList();
        foreach (var item in added)
            Console.WriteLine("item: " + item.Key + " \"" + item.Value.Text + "\" [" + item.Value.Command + "]" + (item.Value.Enabled ? "" : " (disabled)"));
        var buttons = Buttons(app).ToList();
        foreach (Button b in buttons)
            Console.WriteLine("button: " + b.Name + " on " + b.Parent.Name + " at " + b.Location.X + "," + b.Location.Y);
        // Tool strips a plug-in put into a view, and the plug-in's own controls (e.g. glyphs beside fields).
        var stripItems = StripItems(app).ToList();
        foreach (var item in stripItems)
            Console.WriteLine("strip item: " + item.Key + (item.Value.Enabled ? "" : " (disabled)") + (item.Value.Visible || item.Value.OwnerItem != null ? "" : " (hidden)"));
        var plugins = new HashSet<System.Reflection.Assembly>(app.Plugins.Select(p => p.GetType().Assembly));
        var controls = Descendants(app).Where(c => plugins.Contains(c.GetType().Assembly) && !(c is ToolStrip)).ToList();
        foreach (Control c in controls)
            Console.WriteLine("control: " + c.Name + " (" + c.GetType().Name + ") on " + c.Parent.Name + " at " + c.Location.X + "," + c.Location.Y + (c.Visible ? "" : " (hidden)"));
        if (!added.Any() && !buttons.Any() && !stripItems.Any() && !controls.Any()) Console.WriteLine("the plug-in added no menu item, toolbar item or button");
        if (args.Length > 5)
        {
            string name = args[5];
            CommandBarControl item = Items(app).Select(i => i.Value).FirstOrDefault(i => i.Command == name || i.Text == name);
            Button button = buttons.FirstOrDefault(b => b.Name == name || b.Text == name || b.Name.StartsWith(name));
            ToolStripItem stripItem = stripItems.Select(i => i.Value).FirstOrDefault(i => i.Name == name || i.Text == name);
            Control control = controls.FirstOrDefault(c => c.Name == name);
            if (item == null && button == null && stripItem == null && control == null) { Console.WriteLine("nothing to click named " + name); failures++; }
            else Step("click " + name, () =>
            {
                Console.WriteLine("click " + name);
                if (item != null) item.PerformClick();
                else if (button != null) button.PerformClick();
                else if (stripItem != null) stripItem.PerformClick();
                else ClickAtCentre(control);
            });
        }
        int wait = int.Parse(Environment.GetEnvironmentVariable("PLUGINHOST_WAIT") ?? "0");
        if (wait > 0)
        {
            var close = new Timer { Interval = wait * 1000 };
            close.Tick += (s, e) => app.Close();
            close.Start();
            Application.Run(app);
        }
        dialogs.Dispose();
        app.Dispose();
        return failures == 0 ? 0 : 1;
    }

    // Runs one step of the host's part; an exception the plug-in throws is printed with its causes.
    static void Step(string name, Action action)
    {
        try { action(); }
        catch (Exception e)
        {
            failures++;
            Console.Write("error in " + name + ":");
            for (Exception x = e; x != null; x = x.InnerException) Console.Write(" " + x.GetType().Name + ": " + x.Message);
            Console.WriteLine();
        }
    }

    // Every item of every command bar (menus and the view's toolbar), with its path.
    static IEnumerable<KeyValuePair<string, CommandBarControl>> Items(ActApplication app)
    {
        foreach (CommandBar bar in app.Explorer.CommandBarCollection)
            foreach (CommandBarControl item in bar.ControlCollection)
                foreach (var i in WithSubItems(bar.Name, item)) yield return i;
    }

    static IEnumerable<KeyValuePair<string, CommandBarControl>> WithSubItems(string path, CommandBarControl item)
    {
        path += " > " + item.Text;
        yield return new KeyValuePair<string, CommandBarControl>(path, item);
        foreach (CommandBarControl sub in item.SubItems)
            foreach (var i in WithSubItems(path, sub)) yield return i;
    }

    // The program's window holds no buttons of its own: every button in it was added by a plug-in.
    static IEnumerable<Button> Buttons(Control root) =>
        root.Controls.Cast<Control>().SelectMany(c => (c is Button ? new[] { (Button)c } : new Button[0]).Concat(Buttons(c)));

    static IEnumerable<Control> Descendants(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

    // The items (and drop-down items) of the tool strips inside the views; the window's own menu and toolbar are the host's.
    static IEnumerable<KeyValuePair<string, ToolStripItem>> StripItems(ActApplication app) =>
        Descendants(app).OfType<ToolStrip>().Where(s => s.Parent != app)
            .SelectMany(s => s.Items.Cast<ToolStripItem>().SelectMany(i => WithDropDown(s.Name, i)));

    static IEnumerable<KeyValuePair<string, ToolStripItem>> WithDropDown(string path, ToolStripItem item)
    {
        path += " > " + item.Text;
        yield return new KeyValuePair<string, ToolStripItem>(path, item);
        if (item is ToolStripDropDownItem)
            foreach (ToolStripItem sub in ((ToolStripDropDownItem)item).DropDownItems)
                foreach (var i in WithDropDown(path, sub)) yield return i;
    }

    // A mouse click lands on the innermost child under the control's centre.
    static void ClickAtCentre(Control control)
    {
        Control hit = control;
        var at = new System.Drawing.Point(control.Width / 2, control.Height / 2);
        for (Control child; (child = hit.Controls.Cast<Control>().FirstOrDefault(c => c.Bounds.Contains(at))) != null; hit = child)
            at.Offset(-child.Left, -child.Top);
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(hit, new object[] { EventArgs.Empty });
    }

    // Prints each dialog the plug-in shows (a message box with its text) and closes it with the answer.
    static Timer AnswerDialogs(Form main, DialogResult answer)
    {
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main && f.Modal && f.Visible).ToArray())
            {
                object text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
                Console.WriteLine("dialog " + (text != null ? "message" : f.GetType().FullName) + " \"" + f.Text + "\"" + (text != null ? ": " + text : "") + " -> " + answer);
                f.DialogResult = answer;
            }
        };
        timer.Start();
        return timer;
    }
}
