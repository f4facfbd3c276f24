// Stand-in for the CRM desktop program: its main window (menus, toolbar, current view), its framework, the events plug-ins hook and their commands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI.Core;

namespace Act.UI
{
    /// <summary>
    /// The host's own part, driven by a start such as examples/PluginHost: LoadPlugins(assembly file) creates each IPlugin
    /// and calls OnLoad; LogOn(pad, user, password) logs the framework on and raises AfterLogon and AfterLogonFinalized;
    /// LoadView(name) shows a view (e.g. "Act.UI.IContactDetailView") and raises ViewLoaded; a view once loaded is kept
    /// (hidden while another is current) and shown again, until LogOff or the window's end disposes it; a menu or toolbar
    /// item is clicked with its PerformClick (or in the window); LogOff raises BeforeLogoff.
    /// </summary>
    public class ActApplication : Form
    {
        private readonly Dictionary<string, CommandHandler> commands = new Dictionary<string, CommandHandler>();
        private readonly List<IPlugin> plugins = new List<IPlugin>();
        private readonly MenuStrip menuStrip = new MenuStrip();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly Panel viewPanel = new Panel { Dock = DockStyle.Fill };

        public ActApplication()
        {
            Instance = this;
            Text = "ActHost";
            Size = new Size(900, 600);
            ActFramework = new ActFramework();
            Explorer = new Explorer(this);
            ApplicationState = new ApplicationState(this);
            Controls.Add(viewPanel);
            Controls.Add(toolStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            Explorer.CommandBarCollection.Changed += (s, e) => RebuildBars();
            RebuildBars();
        }

        /// <summary>The program's one main window.</summary>
        public static ActApplication Instance { get; private set; }

        public ActFramework ActFramework { get; }
        public Explorer Explorer { get; }
        public ApplicationState ApplicationState { get; }
        public IView CurrentView { get; private set; }
        public Act.UI.Help.UIHelpManager UIHelpManager { get; } = new Act.UI.Help.UIHelpManager();
        public Act.UI.Contacts.UIContactManager UIContactManager => new Act.UI.Contacts.UIContactManager(this);
        public Act.UI.Companies.UICompanyManager UICompanyManager => new Act.UI.Companies.UICompanyManager(this);
        public Act.UI.Opportunities.UIOpportunityManager UIOpportunityManager => new Act.UI.Opportunities.UIOpportunityManager(this);
        public Act.UI.Groups.UIGroupManager UIGroupManager => new Act.UI.Groups.UIGroupManager(this);
        public Act.UI.Lookups.UILookupManager UILookupManager => new Act.UI.Lookups.UILookupManager(this);
        /// <summary>The name of the current view, e.g. Act.UI.IContactDetailView; null when none is loaded.</summary>
        public string CurrentViewName => (CurrentView as Control)?.Name;
        /// <summary>False: views show in the window's view panel (Controls[0]), not as MDI children.</summary>
        public bool isMDI => false;
        public IReadOnlyList<IPlugin> Plugins => plugins;

        public event EventHandler AfterLogon;
        public event EventHandler AfterLogonFinalized;
        public event EventHandler BeforeLogoff;
        public event ViewEventHandler ViewLoaded;
        public event ViewEventHandler ViewUnloaded;
        public event EventHandler CurrentViewLoaded;
        public event EventHandler CurrentViewChanged;
        public event EventHandler CurrentContactChanged;
        public event EventHandler CurrentCompanyChanged;

        public void RegisterCommand(string command, CommandHandler handler) => RegisterCommand(command, handler, RegisterType.Default);

        public void RegisterCommand(string command, CommandHandler handler, RegisterType type)
        {
            commands[command] = handler;
        }

        public void RevokeCommand(string command)
        {
            commands.Remove(command);
        }

        /// <summary>Runs the command registered under that URN, if any.</summary>
        public void ExecuteCommand(string command)
        {
            CommandHandler handler;
            if (command != null && commands.TryGetValue(command, out handler)) handler(command);
        }

        /// <summary>Creates every public IPlugin of the assembly file and calls its OnLoad with this program.</summary>
        public IPlugin[] LoadPlugins(string assemblyFile)
        {
            Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(assemblyFile));
            var loaded = new List<IPlugin>();
            foreach (Type type in PluginTypes(assembly))
            {
                IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                plugin.OnLoad(this);
                plugins.Add(plugin);
                loaded.Add(plugin);
            }
            return loaded.ToArray();
        }

        /// <summary>The assembly's public IPlugin classes. On Mono a type whose fields are of WPF types cannot load (Mono has no WPF): it is passed over.</summary>
        private static IEnumerable<Type> PluginTypes(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type type in types)
            {
                bool plugin;
                try { plugin = type.IsPublic && typeof(IPlugin).IsAssignableFrom(type) && !type.IsAbstract; }
                catch (TypeLoadException) { plugin = false; }
                if (plugin) yield return type;
            }
        }

        /// <summary>Logs on to the database the .pad names, fills the current record lists and raises the log-on events.</summary>
        public void LogOn(string padFile, string userName, string password)
        {
            ActFramework.LogOn(padFile, userName, password);
            ApplicationState.Load();
            Text = "ActHost - " + ActFramework.CurrentDatabase + " - " + ActFramework.CurrentUser.UserLogOn;
            // The menus of the connected database are rebuilt first; plug-ins then add their items on AfterLogon.
            Explorer.OnBarsReset();
            AfterLogon?.Invoke(this, EventArgs.Empty);
            AfterLogonFinalized?.Invoke(this, EventArgs.Empty);
        }

        public void LogOff()
        {
            BeforeLogoff?.Invoke(this, EventArgs.Empty);
            UnloadView();
            while (viewPanel.Controls.Count > 0) viewPanel.Controls[0].Dispose();
            ApplicationState.Clear();
            ActFramework.LogOff();
            Text = "ActHost";
        }

        /// <summary>Unloads the current view and shows the named one (the one loaded before, if any), with the records of its kind in a grid.</summary>
        public IView LoadView(string name)
        {
            UnloadView();
            ViewForm view = viewPanel.Controls[name] as ViewForm;
            if (view == null)
            {
                view = new ViewForm(name);
                view.Grid.SelectionChanged += (s, e) => SelectRecord(view);
                DetailFields fields = DetailFields.For(this, name);
                if (fields != null)
                {
                    // The splitter between the fields and the rest of the view; the fields are docked above it.
                    view.Controls.Add(new Act.UI.Widgets.ThemedSplitter { Name = "split", Dock = DockStyle.Top });
                    view.Controls.Add(fields);
                }
                viewPanel.Controls.Add(view);
            }
            view.Grid.DataSource = RecordsFor(name);
            Explorer.CommandBarCollection.Add(view.CommandBar);
            view.Show();
            CurrentView = view;
            ViewLoaded?.Invoke(this, new ViewEventArgs(view));
            CurrentViewLoaded?.Invoke(this, EventArgs.Empty);
            CurrentViewChanged?.Invoke(this, EventArgs.Empty);
            return view;
        }

        /// <summary>Hides the current view; it stays loaded.</summary>
        public void UnloadView()
        {
            ViewForm view = CurrentView as ViewForm;
            if (view == null) return;
            ViewUnloaded?.Invoke(this, new ViewEventArgs(view));
            CurrentView = null;
            Explorer.CommandBarCollection.Remove(view.CommandBar);
            view.Hide();
        }

        /// <summary>Redraws the current view (a hidden one is redrawn when it is shown again).</summary>
        public void RefreshLoadedViews()
        {
            CurrentView?.RefreshView();
        }

        /// <summary>Redraws the view of that name when it is the loaded one.</summary>
        public void RefreshView(string name)
        {
            if (CurrentViewName == name) RefreshLoadedViews();
        }

        internal void OnCurrentContactChanged() => CurrentContactChanged?.Invoke(this, EventArgs.Empty);
        internal void OnCurrentCompanyChanged() => CurrentCompanyChanged?.Invoke(this, EventArgs.Empty);

        private object RecordsFor(string viewName)
        {
            if (viewName.Contains("Company")) return ApplicationState.CurrentCompanyList;
            if (viewName.Contains("Group")) return ApplicationState.CurrentGroupList;
            if (viewName.Contains("Opportunit")) return ApplicationState.CurrentOpportunities;
            if (viewName.Contains("Contact")) return ApplicationState.CurrentContactList;
            return null;
        }

        private void SelectRecord(ViewForm view)
        {
            object record = view.Grid.CurrentRow?.DataBoundItem;
            if (record is Contact) ApplicationState.CurrentContact = (Contact)record;
            else if (record is Act.Framework.Companies.Company) ApplicationState.CurrentCompany = (Act.Framework.Companies.Company)record;
        }

        /// <summary>Shows the main menu bar as the window's menu and the current view's bar as its toolbar.</summary>
        private void RebuildBars()
        {
            menuStrip.Items.Clear();
            toolStrip.Items.Clear();
            CommandBars bars = Explorer.CommandBarCollection;
            foreach (CommandBarControl item in bars[0].ControlCollection)
                menuStrip.Items.Add(MenuItem(item));
            foreach (CommandBar bar in bars.Cast<CommandBar>().Skip(1).Where(b => b.IsVisible))
                foreach (CommandBarControl item in bar.ControlCollection)
                    toolStrip.Items.Add(new ToolStripButton(item.Text, item.Icon?.ToBitmap() ?? item.Image, (s, e) => item.PerformClick()) { Enabled = item.Enabled, Visible = item.Visible });
        }

        private static ToolStripMenuItem MenuItem(CommandBarControl item)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(item.Text, item.Icon?.ToBitmap() ?? item.Image) { Enabled = item.Enabled, Visible = item.Visible, Name = item.Command };
            foreach (CommandBarControl sub in item.SubItems)
            {
                if (sub.HasSeparator) menu.DropDownItems.Add(new ToolStripSeparator());
                menu.DropDownItems.Add(MenuItem(sub));
            }
            if (item.SubItems.Length == 0) menu.Click += (s, e) => item.PerformClick();
            return menu;
        }
    }
}
