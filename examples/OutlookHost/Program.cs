// The Office side of an add-in's life, on the in-memory stand-ins of stubs/Office: creates Outlook (or Word, Excel,
// PowerPoint), starts the add-in assembly named on the command line as Office does, puts the given mails in the Inbox
// or Outbox, then raises the events or clicks the ribbon controls named, and shuts down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public static class Program
    {
        private const string Usage = "usage: OutlookHost <add-in assembly> [<event or ribbon control id> ...] [--mail from,to,subject,body] [--outbox from,to,subject,body] [--user address] [--app outlook|word|excel|powerpoint]\n" +
            "  [--doc file] [--property name=value] [--variable name=value] (word: the open document, its custom properties and variables) [--answer ok|cancel] (the add-in's dialogs)\n" +
            "events: NewMail (deliver the --mail mails now), Send (send the Outbox), Open (open the first mail in an inspector)";

        private static readonly List<KeyValuePair<XElement, object>> Ribbons = new List<KeyValuePair<XElement, object>>();
        private static IRibbonExtensibility ribbon;
        private static object application;

        public static int Main(string[] args)
        {
            var actions = new List<string>();
            var inbox = new List<string[]>();
            var outbox = new List<string[]>();
            var properties = new List<string[]>();
            var variables = new List<string[]>();
            string user = "user@example.com", kind = "outlook", doc = null, answer = null;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--mail" && i + 1 < args.Length) inbox.Add(args[++i].Split(new[] { ',' }, 4));
                else if (args[i] == "--outbox" && i + 1 < args.Length) outbox.Add(args[++i].Split(new[] { ',' }, 4));
                else if (args[i] == "--user" && i + 1 < args.Length) user = args[++i];
                else if (args[i] == "--app" && i + 1 < args.Length) kind = args[++i];
                else if (args[i] == "--doc" && i + 1 < args.Length) doc = args[++i];
                else if (args[i] == "--property" && i + 1 < args.Length) properties.Add(args[++i].Split(new[] { '=' }, 2));
                else if (args[i] == "--variable" && i + 1 < args.Length) variables.Add(args[++i].Split(new[] { '=' }, 2));
                else if (args[i] == "--answer" && i + 1 < args.Length) answer = args[++i];
                else actions.Add(args[i]);
            }
            if (args.Length == 0 || inbox.Concat(outbox).Any(m => m.Length < 4) || properties.Concat(variables).Any(p => p.Length < 2))
            {
                Console.WriteLine(Usage);
                return 1;
            }

            var outlook = kind == "outlook" ? new Outlook.ApplicationClass(user) : null;
            application = outlook ?? (kind == "word" ? new Microsoft.Office.Interop.Word.ApplicationClass()
                : kind == "excel" ? new Microsoft.Office.Interop.Excel.ApplicationClass()
                : (object)new Microsoft.Office.Interop.PowerPoint.ApplicationClass());
            if (application is Microsoft.Office.Interop.Word._Application word)
            {
                // The document Word was started with, as whoever opened it left it.
                var document = word.ActiveDocument;
                if (doc != null) ((System.Runtime.InteropServices.ComTypes.IPersistFile)document).Load(Path.GetFullPath(doc), 0);
                foreach (string[] p in properties) ((IList)document.CustomDocumentProperties).Add(new DocumentProperty(p[0], p[1]));
                foreach (string[] v in variables)
                {
                    object value = v[1];
                    document.Variables.Add(v[0], ref value);
                }
                Console.WriteLine($"Word document '{document.Name}'");
            }
            System.Windows.Forms.Timer answering = answer != null ? AnswerDialogs(answer) : null;

            // The add-in's own references load from its folder, as Office loads them.
            string addInFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(addInFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Assembly assembly = Assembly.LoadFrom(args[0]);
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type vsto = types.FirstOrDefault(t => Is(typeof(OutlookAddInBase), t) && !t.IsAbstract);
            Type com = types.FirstOrDefault(t => Is(typeof(IDTExtensibility2), t) && !t.IsAbstract && !t.IsInterface);
            if (vsto == null && com == null)
            {
                Console.WriteLine("no add-in class (IDTExtensibility2 or OutlookAddInBase) in " + args[0]);
                return 1;
            }

            // Start-up, as Office does it.
            Array custom = new object[0];
            object addIn = null;
            if (vsto != null)
            {
                Console.WriteLine("VSTO add-in " + vsto.FullName);
                Step("new ThisAddIn", () => addIn = Activator.CreateInstance(vsto, new Factory(outlook), new Services(application)));
                var startup = addIn as IStartup;
                Step("Initialize", () => startup.Initialize());
                Step("FinishInitialization (Startup)", () => startup.FinishInitialization());
                Step("InitializeDataBindings", () => startup.InitializeDataBindings());
                Step("RequestService(IRibbonExtensibility)", () => ribbon = ((OutlookAddInBase)addIn).RequestService(typeof(IRibbonExtensibility).GUID) as IRibbonExtensibility);
            }
            else
            {
                Console.WriteLine("COM add-in " + com.FullName);
                Step("new " + com.Name, () => addIn = Activator.CreateInstance(com));
                var ext = (IDTExtensibility2)addIn;
                Step("OnConnection", () => ext.OnConnection(application, ext_ConnectMode.ext_cm_Startup, addIn, ref custom));
                Step("OnAddInsUpdate", () => ext.OnAddInsUpdate(ref custom));
                Step("OnStartupComplete", () => ext.OnStartupComplete(ref custom));
                ribbon = addIn as IRibbonExtensibility;
            }
            LoadRibbon(outlook != null ? "Microsoft.Outlook.Explorer" : kind == "word" ? "Microsoft.Word.Document"
                : kind == "excel" ? "Microsoft.Excel.Workbook" : "Microsoft.PowerPoint.Presentation");
            if (outlook != null) Step("Application Startup, MAPILogonComplete", () => outlook.Start());

            // The mails, then the events and clicks.
            var mails = new List<Outlook.MailItem>();
            Action deliver = () =>
            {
                var received = new List<Outlook.MailItem>();
                foreach (string[] m in inbox)
                    Step($"Inbox ItemAdd, NewMail, NewMailEx: '{m[2]}' from {m[0]}", () => received.Add(outlook.ReceiveMail(m[0], m[1], m[2], m[3])));
                inbox.Clear();
                mails.InsertRange(0, received);
                if (received.Count > 0) Step($"SelectionChange: {received.Count} selected in Inbox", () => outlook.Select(received.ToArray()));
            };
            if (outlook != null)
            {
                foreach (string[] m in outbox)
                    Step($"Outbox ItemAdd: '{m[2]}' to {m[1]}", () => mails.Add(outlook.QueueMail(m[0], m[1], m[2], m[3])));
                if (mails.Count > 0) Step($"SelectionChange: {mails.Count} selected in Outbox", () => outlook.Select(mails.ToArray()));
                if (!actions.Contains("NewMail")) deliver();
            }
            foreach (string action in actions)
            {
                if (action == "NewMail" && outlook != null) deliver();
                else if (action == "Send" && outlook != null)
                {
                    foreach (Outlook.MailItem m in outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderOutbox).Items)
                    {
                        Step($"Send, ItemSend: '{m.Subject}'", () => m.Send());
                        Console.WriteLine(m.Sent ? "  sent, Sent Items ItemAdd" : "  ItemSend cancelled it");
                    }
                }
                else if (action == "Open" && mails.Count > 0)
                {
                    Step($"Display, NewInspector: '{mails[0].Subject}'", () => mails[0].Display());
                    LoadRibbon(mails[0].Sent ? "Microsoft.Outlook.Mail.Read" : "Microsoft.Outlook.Mail.Compose");
                }
                else Click(action);
            }

            // Shut-down.
            if (outlook != null) Step("Explorer Close, Application Quit", () => outlook.Exit());
            if (vsto != null) Step("OnShutdown", () => ((IStartup)addIn).OnShutdown());
            else
            {
                var ext = (IDTExtensibility2)addIn;
                Step("OnBeginShutdown", () => ext.OnBeginShutdown(ref custom));
                Step("OnDisconnection", () => ext.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom));
            }
            answering?.Dispose();
            if (outlook != null)
                foreach (var f in new[] { Outlook.OlDefaultFolders.olFolderInbox, Outlook.OlDefaultFolders.olFolderOutbox, Outlook.OlDefaultFolders.olFolderSentMail })
                {
                    Outlook.MAPIFolder folder = outlook.Session.GetDefaultFolder(f);
                    Console.WriteLine($"{folder.Name}: {folder.Items.Count}");
                }
            return 0;
        }

        // Answers each dialog the add-in shows by pressing its OK (AcceptButton) or Cancel (CancelButton) button.
        private static System.Windows.Forms.Timer AnswerDialogs(string answer)
        {
            var seen = new HashSet<System.Windows.Forms.Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray())
                {
                    if (!f.Modal || !f.Visible || !seen.Add(f)) continue;
                    var button = answer == "cancel" ? f.CancelButton : f.AcceptButton;
                    Console.WriteLine($"  dialog '{f.Text}'" + (button != null ? ": " + answer : ""));
                    button?.PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        // Asks the add-in for the ribbon of one window kind and calls its onLoad callback.
        private static void LoadRibbon(string ribbonId)
        {
            if (ribbon == null) return;
            string xml = null;
            Step("GetCustomUI " + ribbonId, () => xml = ribbon.GetCustomUI(ribbonId));
            if (string.IsNullOrEmpty(xml)) return;
            XElement ui = XElement.Parse(xml);
            var outlook = application as Outlook.Application;
            object window = outlook == null ? (application as Microsoft.Office.Interop.Word._Application)?.ActiveDocument
                : ribbonId.EndsWith("Explorer") ? (object)outlook.ActiveExplorer() : outlook.ActiveInspector();
            Ribbons.Insert(0, new KeyValuePair<XElement, object>(ui, window));
            Console.WriteLine("  controls: " + string.Join(", ", ui.Descendants().Where(e => e.Attribute("onAction") != null).Select(e => Id(e))));
            string onLoad = (string)ui.Attribute("onLoad");
            if (onLoad != null) Step(onLoad, () => Callback(onLoad, new RibbonUI()));
        }

        // Clicks a ribbon control (or a repurposed built-in command) through its onAction callback.
        private static void Click(string id)
        {
            var found = Ribbons.SelectMany(r => r.Key.Descendants().Select(x => new { x, window = r.Value })).FirstOrDefault(c => Id(c.x) == id && c.x.Attribute("onAction") != null);
            XElement e = found?.x;
            if (e == null)
            {
                Console.WriteLine($"no event or ribbon control '{id}'");
                return;
            }
            var control = new RibbonControl(id, (string)e.Attribute("tag"), found.window);
            string getEnabled = (string)e.Attribute("getEnabled");
            if ((string)e.Attribute("enabled") == "false" || getEnabled != null && !(bool)Callback(getEnabled, control))
            {
                Console.WriteLine($"'{id}' is disabled");
                return;
            }
            string onAction = (string)e.Attribute("onAction");
            MethodInfo m = ribbon.GetType().GetMethod(onAction);
            ParameterInfo[] p = m?.GetParameters() ?? new ParameterInfo[0];
            object[] args = p.Length == 2 ? new object[] { control, p[1].ParameterType.IsByRef ? false : true } : new object[] { control };
            Step($"click '{id}' ({onAction})", () => m.Invoke(ribbon, args));
            if (p.Length == 2 && p[1].ParameterType.IsByRef) Console.WriteLine("  cancelDefault = " + args[1]);
        }

        private static object Callback(string name, params object[] args)
        {
            return ribbon.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public).Invoke(ribbon, args);
        }

        // A type whose fields name an assembly the runtime lacks (WPF on Mono) does not load: it is no add-in class.
        private static bool Is(Type kind, Type t)
        {
            try { return kind.IsAssignableFrom(t); }
            catch (TypeLoadException) { return false; }
        }

        private static string Id(XElement e) => (string)e.Attribute("id") ?? (string)e.Attribute("idMso");

        // Office goes on when an add-in's call throws; so does the host, after saying so.
        private static void Step(string what, Action call)
        {
            Console.WriteLine("> " + what);
            try { call(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine($"  {what} threw {e.GetType().Name}: {e.Message}");
            }
        }

        private sealed class Services : IServiceProvider
        {
            private readonly object app;

            public Services(object app) => this.app = app;

            public object GetService(Type serviceType) => serviceType.IsInstanceOfType(app) ? app : null;
        }

        private sealed class RibbonUI : IRibbonUI
        {
            public void Invalidate() => Console.WriteLine("  ribbon Invalidate");

            public void InvalidateControl(string ControlID) => Console.WriteLine("  ribbon InvalidateControl " + ControlID);
        }

        private sealed class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id, string tag, object context)
            {
                Id = id;
                Tag = tag;
                Context = context;
            }

            public string Id { get; }

            public string Tag { get; }

            // The window whose ribbon holds the control.
            public object Context { get; }
        }
    }
}
