/*
 * Runs an invisible tray form that hosts two sync schedulers, one for Outlook and one for Google,
 * and serves as the single instance behind a per-user named-pipe service. The constructor builds
 * the tray menu and the schedulers and hooks their events. OnLoad starts whichever scheduler has
 * sync enabled, acts on the command-line arguments, opens the pipe endpoint and may close the form
 * again. The event handlers and menu items then route user and scheduler requests to helpers such
 * as OutlookSyncHelper, GoogleSyncHelper and AddinQUAREVANHelper. The credential paths write
 * database, user and password through WebApiOrganiser and then push the combined bundle onward
 * with UpdateQUAREVANCreds.
 */
using Act.Google.Sync.Common;
using Act.Outlook.Sync.Common;
using Act.Shared.Diagnostics;
using Act.Shared.Encryption;
using Act.Shared.Sync;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceModel;
using System.Windows.Forms;
using System.Linq;
using act.web.api.contracts;
using DalviDor;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Act.Outlook.Sync
{
    /// <summary>
    /// One form instance serves every pipe call (InstanceContextMode.Single), and Reentrant
    /// concurrency lets a call in progress accept further calls while it waits on an outgoing one.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant, InstanceContextMode = InstanceContextMode.Single)]
    public class SystemTray : Form, IRemoteAccessService
    {
        #region Member Variables

        /// <summary>
        /// Disposed in Dispose only when disposing is true and the field is not null.
        /// </summary>
        IContainer components;

        /// <summary>
        /// The visible part of the app; its Tag holds the scheduler whose balloon was shown last,
        /// which OnBalloonTipClicked reads.
        /// </summary>
        NotifyIcon notifyIcon;
        /// <summary>
        /// Outlook scheduler, created in the constructor and started in OnLoad only when activity
        /// or contact sync is enabled.
        /// </summary>
        Scheduler scheduler;
        /// <summary>
        /// Google scheduler, also published through GoogleScheduler.GlobalGoogleScheduler so other
        /// code can reach the same instance.
        /// </summary>
        GoogleScheduler googleScheduler;

        /// <summary>
        /// Computed once in OnLoad from the scheduler's sync flags and used afterwards to gate
        /// reload and remove requests.
        /// </summary>
        bool IsOutlookConfigured;
        /// <summary>
        /// Computed once in OnLoad; unlike the Outlook flag it also counts record history being
        /// enabled.
        /// </summary>
        bool IsGoogleConfigured;

        /// <summary>
        /// Menu items are kept as fields so later code can change them, for example re-enabling
        /// Exit after a sync completes.
        /// </summary>
        MenuItem outlookMainMenu;
        MenuItem googleMainMenu;
        MenuItem outlookPreferencesMenuItem;
        MenuItem googlePreferencesMenuItem;
        MenuItem selectDatabaseMenuItem;
        MenuItem viewOutlookHistoryMenuItem;
        MenuItem viewGoogleHistoryMenuItem;
        MenuItem exitMenuItem;

        /// <summary>
        /// Both images are loaded from embedded resources when the form is constructed, so the
        /// resource names must match the assembly's manifest names exactly.
        /// </summary>
        Icon syncIcon = new Icon(typeof(SystemTray).Assembly.GetManifestResourceStream("Act.Outlook.Sync.outlook_copy.ico"));
        Image exitSyncIco = Image.FromStream(typeof(SystemTray).Assembly.GetManifestResourceStream("Act.Outlook.Sync.exit.ico"));
        
        /// <summary>
        /// Opened at the end of OnLoad and closed in Dispose.
        /// </summary>
        private ServiceHost serviceHost;
        /// <summary>
        /// True from the start of OnLoad until OnClosed, and exposed through Running.
        /// </summary>
        private bool running = false;

        /// <summary>
        /// Used as the source tag for WebApiOrganiser._log entries.
        /// </summary>
        const string LOG_SOURCE = "SystemTray";
        List<string> arguments;
        /// <summary>
        /// Defaults to WebService but is always overwritten by the constructor argument.
        /// </summary>
        ServiceProviderType serviceType = ServiceProviderType.WebService;
        #endregion

        #region Constructors & Cleanup
        /// <summary>
        /// Creates the tray form and its schedulers.
        /// </summary>
        public SystemTray(List<string> arguments, ServiceProviderType spType)
        {
            // Set first because the Scheduler constructor and the CurrentUser checks below depend
            // on it.
            serviceType = spType;

            // The designer setup gives the form zero opacity, a minimized state and no taskbar
            // entry, so it never shows as a window.
            this.InitializeComponent();

            // modal windows cannot be dismissed when they are open of the SysTray is not displaying.
            // this happens on the first run of the program after everything is installed.
            // just hide the Tray Window.
            this.Hide();

            // The tray icon must exist before any scheduler event can fire, because
            // OnSynchronizationCompleted writes to notifyIcon.
            InitializeNotifyIcon();

            // The raw arguments go to the scheduler here and are also kept in this.arguments for
            // OnLoad.
            scheduler = new Scheduler(arguments, serviceType);

            // Act Webservice requires user for saving settings
            if (serviceType == ServiceProviderType.WebService)
                scheduler.CurrentUser = WebApiOrganiser.userID;

            // These handlers are attached before OnLoad calls Run, so requests raised at startup
            // are not lost.
            scheduler.SyncAllHandler += this.OnSyncAll;
            scheduler.ReloadSettingsHandler += this.OnReloadSettings;
            scheduler.SynchronizationComplete += this.OnSynchronizationCompleted;

            googleScheduler = new GoogleScheduler();
            googleScheduler.bff = LOG_SOURCE;

            // Act Webservice requires user for saving settings
            if (serviceType == ServiceProviderType.WebService)
                googleScheduler.CurrentUser = WebApiOrganiser.userID;

            //we need this delegate to be hooked before the scheduler.Run.
            googleScheduler.SyncAllHandler += this.OnGoogleSyncAll;
            // Both schedulers report completion to the same handler, which tells them apart
            // through e.Scheduler.
            googleScheduler.ReloadSettingsHandler += this.OnGoogleReloadSettings;
            googleScheduler.SynchronizationComplete += this.OnSynchronizationCompleted;
            // Set once per form; a second SystemTray would replace this static reference.
            GoogleScheduler.GlobalGoogleScheduler = googleScheduler;

            // Only read in OnLoad, which parses them after the schedulers have started.
            this.arguments = arguments;
        }

        /// <summary>
        /// Handles completion from either scheduler: it may show a balloon naming the synchronized
        /// item type, then always hides the progress dialog, refreshes the Act view if that service
        /// exists and re-enables Exit.
        /// </summary>
        private void OnSynchronizationCompleted(object sender, SynchronizationCompleteEventArgs e)
        {
            // The balloon appears only when the caller set ShowBalloonTip, as the sync and
            // record-history handlers do; completion still hides progress and re-enables Exit
            // either way.
            if (e.Scheduler.ShowBalloonTip)
            {
                string resource = string.Empty;
                // Maps the item type to a key in this assembly's Strings resources, for example
                // Activity gives "Activities"; the localized text is fetched through
                // GetResourceString.
                switch (e.SchedulerItemType)
                {
                    case SchedulerItemType.Both:
                        resource = "ContactsAndActivities";
                        break;
                    case SchedulerItemType.Activity:
                        resource = "Activities";
                        break;
                    case SchedulerItemType.Contact:
                        resource = "Contacts";
                        break;
                }

                // The success and failure format strings come from the completing scheduler's own
                // service provider, so Outlook and Google can word them differently.
                IResourceManager iResourceManager = BaseServiceProvider.GetBaseService<IResourceManager>(e.Scheduler.ServiceProviderInstance);
                string synchronized = iResourceManager.ResourceManager.GetString("SuccessfullySynchronized");
                string sysIntegFailed = iResourceManager.ResourceManager.GetString("SynchronizationFailed");

                // Example: on a successful contact sync the "SuccessfullySynchronized" format gets
                // the localized "Contacts" text as its {0}.
                string message = (e.SyncOperationResult.Success) ?
                    string.Format(synchronized, GetResourceString(resource)) :
                    string.Format(sysIntegFailed, GetResourceString(resource));

                // Cancellation replaces the success or failure text entirely, even though Success
                // may be false.
                if (e.SyncOperationResult.Canceled)
                {
                    message = Strings.SynchronizationCanceled;
                }

                // A canceled run is shown with the Info icon, not as an error.
                ToolTipIcon icon = (e.SyncOperationResult.Success || e.SyncOperationResult.Canceled) ?
                    ToolTipIcon.Info : ToolTipIcon.Error;

                // Remembered so a later balloon click can tell which scheduler produced it.
                notifyIcon.Tag = e.Scheduler;
                message = string.Format("{0} {1}", message, Strings.ClickBalloon);
                // The balloon is given a 2000 ms timeout and has the click hint appended to its
                // message.
                notifyIcon.ShowBalloonTip(2000, Strings.Caption, message, icon);
            }

            // Runs whether or not a balloon was shown, closing the dialog opened by
            // ShowProgressDialog(..., true).
            ShowProgressDialog(e.Scheduler, false);
            
            // The Act access service is optional here; when it is not registered, the refresh is
            // skipped.
            IActAccess iActAccess = ServiceProvider.GetService<IActAccess>();
            if (iActAccess != null)
            {
                iActAccess.RefreshView();
            }

            this.exitMenuItem.Enabled = true;
        }

        /// <summary>
        /// Starts the configured schedulers, handles startup arguments, opens the named-pipe
        /// service, logs off the application service, and closes the form when a command ran and
        /// the config asks for exit.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad so Running already reports true while Load handlers run.
            this.running = true;

            base.OnLoad(e);

            // The Outlook scheduler is not started when neither activity nor contact sync is
            // enabled; its event handlers stay attached regardless.
            this.IsOutlookConfigured = scheduler.IsActivitySyncEnabled || scheduler.IsContactSyncEnabled;
            if (this.IsOutlookConfigured)
            {
                scheduler.Run();
            }

            // Record history alone is enough to start the Google scheduler.
            this.IsGoogleConfigured = googleScheduler.IsActivitySyncEnabled
                                    || googleScheduler.IsContactSyncEnabled
                                    || googleScheduler.IsRecordHistoryEnabled;
            if (this.IsGoogleConfigured)
            {
                // Unlike the Outlook scheduler, the Google one receives the service type only when
                // it is run.
                googleScheduler.Run(this.serviceType);
            }

            // Only the cupc and relog branches store a returned command here; the generic branches
            // discard it, leaving Do_Nothing.
            SyncCommand syncCommand = SyncCommand.Do_Nothing;
            if (this.arguments != null)
            {
                // Example: arguments ["cupc", "x"] store "x" as the new password, push the
                // credentials, then run the "w" command; the keyword is matched
                // case-insensitively.
                if (this.arguments.Count == 2
                && string.Compare(this.arguments[0], "cupc", true) == 0)
                {
                    this.Cupcake(this.arguments[1]);
                    // "w" matches none of the letters in ExecuteCommand(string) and has no .aoi
                    // extension, so this returns Do_Nothing and dispatches nothing.
                    syncCommand = ExecuteCommand("w");
                }
                else if (this.arguments.Count > 0
                    && string.Compare(this.arguments[0], "relog", true) == 0)
                { 
                    this.Relog();
                    syncCommand = ExecuteCommand("w");
                }
                else
                {
                    // With one argument, that argument is the command; with two, the second is
                    // used, for example ["x", "all"] runs a full Outlook sync. Three or more
                    // arguments run nothing.
                    switch (this.arguments.Count)
                    {
                        case (0):
                            break;
                        case (1):
                            this.ExecuteCommand(this.arguments[0].ToLower());
                            break;
                        case (2):
                            this.ExecuteCommand(this.arguments[1].ToLower());
                            break;
                    }
                }
            }

            // True only when a stored command is not Do_Nothing; the pipe setup below runs in all
            // cases.
            bool exitAfterSyncCommand = syncCommand != SyncCommand.Do_Nothing;
            {
                // Minutes from SyncAppSettings, 10 when the setting is absent or unparsable.
                int sendReceiveTimeoutInMinute = this.GetSendReceiveTimeoutMinutes();

                // The form itself is the service object, so pipe calls reach the same scheduler
                // the tray uses.
                this.serviceHost = new ServiceHost(this);
                NetNamedPipeBinding binding = new NetNamedPipeBinding();
                binding.CloseTimeout = new TimeSpan(0, 1, 0);
                binding.OpenTimeout = new TimeSpan(0, 1, 0);
                binding.ReceiveTimeout = new TimeSpan(0, sendReceiveTimeoutInMinute, 0);
                binding.SendTimeout = new TimeSpan(0, sendReceiveTimeoutInMinute, 0);

                // The current user's SID is appended to the base pipe address, so each Windows
                // user on the machine gets a separate endpoint.
                string address = string.Format("{0}/{1}", "net.pipe://localhost/ActOutlookSyncRemoteAccessService", WindowsIdentity.GetCurrent().User.Value);
                this.serviceHost.AddServiceEndpoint(typeof(IRemoteAccessService), binding, address);
                // Opened after the argument commands run, so those commands cannot be served
                // through the pipe during startup.
                this.serviceHost.Open();
            }

            // The application service is logged off after startup whether or not any command ran;
            // a missing service is skipped.
            IApplicationService asrvc = ServiceProvider.GetService<IApplicationService>();
            if (asrvc != null)
                asrvc.Logoff();
            
            // Both the startup command and the ExitAfterExecuteCommand setting must hold for the
            // form to close here.
            if (exitAfterSyncCommand && this.ExitAfterExecuteCommand)
            {
                // Closing inside this lock waits until no other thread holds GOOGLE_SYNC_LOCK.
                lock(GoogleScheduler.GOOGLE_SYNC_LOCK)
                {
                    this.Close();
                }
            }

        }

        protected override void OnClosed(EventArgs e)
        {
            this.running = false;
        }

        /// <summary>
        /// Lets callers check whether the form is between load and close.
        /// </summary>
        public bool Running
        {
            get { return this.running; }
        }

        /// <summary>
        /// Turns one command word, or the path of an existing .aoi file, into a SyncCommand, runs
        /// it and returns it; errors from parsing or running are shown in a message box and do not
        /// propagate.
        /// </summary>
        internal SyncCommand ExecuteCommand(string command)
        {
            SyncCommand syncCommand = SyncCommand.Do_Nothing;
            try
            {
                // FileInfo is built from the raw text first, so an existing .aoi file takes
                // priority over every letter command.
                FileInfo fileInfo = new FileInfo(command);

                // The extension check ignores case, so ".AOI" is also processed.
                if (fileInfo.Exists && string.Compare(fileInfo.Extension, ".aoi", true) == 0)
                {
                    // The file processor decides which command the file stands for.
                    syncCommand = AOIFileProcessor.Process(fileInfo.FullName);
                }
                else if (string.Compare(command, "p", true) == 0)
                {
                    syncCommand = SyncCommand.Preference;
                }
                else if (string.Compare(command, "all", true) == 0)
                {
                    syncCommand = SyncCommand.Synchronize;
                }
                else if (string.Compare(command, "r", true) == 0)
                {
                    syncCommand = SyncCommand.Remove_Activities;
                }
                else if (string.Compare(command, "e", true) == 0)
                {
                    syncCommand = SyncCommand.Exit;
                }
                else if (string.Compare(command, "cp", true) == 0)
                {
                    syncCommand = SyncCommand.ClosePreferences;
                }
                else if (string.Compare(command, "vsh", true) == 0)
                {
                    syncCommand = SyncCommand.ViewOutlookSyncHistory;
                }
                else if (string.Compare(command, "GP", true) == 0)
                {
                    syncCommand = SyncCommand.GooglePreference;
                }
                else if (string.Compare(command, "GALL", true) == 0)
                {
                    syncCommand = SyncCommand.GoogleSynchronize;
                }
                else if (string.Compare(command, "GHR", true) == 0)
                {
                    syncCommand = SyncCommand.GMailRecordHistory;
                }
                else if (string.Compare(command, "VGSH", true) == 0)
                {
                    syncCommand = SyncCommand.ViewGoogleSyncHistory;
                }
                Trace.WriteLine(string.Format("===ExecuteCommand_argument={0}_{1}===", command, syncCommand), TraceCategory.Debug, TraceLevel.Verbose);
                // Dispatch happens inside the try, so a failing command is reported by the message
                // box below, and the parsed command is still returned.
                this.ExecuteCommand(syncCommand);
            }
            catch (Exception ex)
            {
                // When AOIFileProcessor throws, syncCommand is still Do_Nothing; when the dispatch
                // throws, the parsed command is returned.
                MessageBox.Show("ExecuteCommand error: " + ex.Message, Strings.Caption, MessageBoxButtons.OK);
            }
            return syncCommand;
        }

        /// <summary>
        /// Maps each command to its handler; Do_Nothing and any command not listed fall through and
        /// do nothing.
        /// </summary>
        private void ExecuteCommand(SyncCommand syncCommand)
        {
            switch (syncCommand)
            {
                case SyncCommand.Preference:
                    this.MenuItemPreferences(null, EventArgs.Empty);
                    break;
                case SyncCommand.Synchronize:
                    // A full sync goes through the helper with the service type, not straight
                    // through this form's scheduler.
                    OutlookSyncHelper.SynchronizeAll(this.serviceType);
                    break;
                case SyncCommand.Remove_Activities:
                    this.OnRemoveActivities(null, EventArgs.Empty);
                    break;
                case SyncCommand.Exit:
                    // Closing the form ends the tray app's UI; Dispose then stops the scheduler
                    // and the pipe host.
                    this.Close();
                    break;
                case SyncCommand.ClosePreferences:
                    this.ClosePreferences();
                    break;
                case SyncCommand.ViewOutlookSyncHistory:
                    OutlookSyncHelper.ViewSyncHistory(this.serviceType);
                    break;
                case SyncCommand.GoogleSynchronize:
                    GoogleSyncHelper.SynchronizeAll(this.serviceType);
                    break;
                case SyncCommand.GooglePreference:
                    this.MenuItemGooglePreferences(null, EventArgs.Empty);
                    break;
                case SyncCommand.GMailRecordHistory:
                    this.OnGMailRecordHistory(null, EventArgs.Empty);
                    break;
                case SyncCommand.ViewGoogleSyncHistory:
                    GoogleSyncHelper.ViewSyncHistory(this.serviceType);
                    break;
            }

        }

        /// <summary>
        /// Created on first use by the ResourceManager property and shared by all instances.
        /// </summary>
        static ResourceManager resourceManager;

        /// <summary>
        /// Builds the manager over the "Act.Outlook.Sync.Strings" resources of this assembly on
        /// first access and makes lookups ignore case.
        /// </summary>
        static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("Act.Outlook.Sync.Strings", typeof(SystemTray).Module.Assembly);
                    resourceManager.IgnoreCase = true;
                }

                return resourceManager;
            }
        }

        /// <summary>
        /// ResourceManager.GetString returns null for a name that is not in the resources.
        /// </summary>
        internal static string GetResourceString(string name)
        {
            return ResourceManager.GetString(name);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The Outlook scheduler is disposed on both the disposing and the finalizer path.
            if (this.scheduler != null)
            {
                this.scheduler.Dispose();
            }

            if (disposing)
            {
                // Removing the tray icon only on the disposing path keeps the finalizer from
                // touching UI objects.
                this.HideNotifyIcon();
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The pipe host is closed on both paths, ending any further remote calls.
            if (this.serviceHost != null)
            {
                this.serviceHost.Close();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Hiding before disposing removes the icon from the tray at once rather than leaving it
        /// until the mouse passes over it.
        /// </summary>
        internal void HideNotifyIcon()
        {
            if (this.notifyIcon != null)
            {
                this.notifyIcon.Visible = false;
                this.notifyIcon.Dispose();
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemTray));
            this.SuspendLayout();
            // 
            // SystemTray
            // 
            this.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemTray";
            this.Opacity = 0;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.WindowState = FormWindowState.Minimized;
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        #region Event Handlers

        /// <summary>
        /// Builds the tray icon and its context menu: an Outlook submenu and a Google submenu, each
        /// with Preferences and View History, then Select Database and, after a separator, Exit.
        /// </summary>
        private void InitializeNotifyIcon()
        {
            this.notifyIcon = new NotifyIcon();
            this.notifyIcon.Icon = this.syncIcon;
            this.notifyIcon.Text = Strings.NotifyIconDescription;
            this.notifyIcon.Visible = true;
            List<MenuItem> menuList = new List<MenuItem>();
            
            // The main menu entries are kept in fields because their items are added below.
            this.outlookMainMenu = new MenuItem(Strings.SynchronizeWithOutlookMainMenu);
            menuList.Add(outlookMainMenu);
            // A caption of "-" makes a MenuItem a separator.
            menuList.Add(new MenuItem("-"));

            this.googleMainMenu = new MenuItem(Strings.SynchronizeWithGoogleMainMenu);
            menuList.Add(googleMainMenu);
            
            this.outlookPreferencesMenuItem = new ImageMenuItem(Strings.MenuItemPreferences, new System.EventHandler(this.MenuItemPreferences));
            // DefaultItem marks Preferences as the bold default entry of its submenu.
            this.outlookPreferencesMenuItem.DefaultItem = true;
            this.viewOutlookHistoryMenuItem = new ImageMenuItem(Strings.MenuItemViewHistory, new System.EventHandler(this.MenuItemViewOutlookHistory));
            this.outlookMainMenu.MenuItems.Add(this.outlookPreferencesMenuItem);
            this.outlookMainMenu.MenuItems.Add(new MenuItem("-"));
            this.outlookMainMenu.MenuItems.Add(this.viewOutlookHistoryMenuItem);
            
            this.googlePreferencesMenuItem = new ImageMenuItem(Strings.MenuItemPreferences, new System.EventHandler(this.MenuItemGooglePreferences));
            this.googlePreferencesMenuItem.DefaultItem = true;
            this.viewGoogleHistoryMenuItem = new ImageMenuItem(Strings.MenuItemViewHistory, new System.EventHandler(this.MenuItemViewGoogleHistory));
            this.googleMainMenu.MenuItems.Add(this.googlePreferencesMenuItem);
            this.googleMainMenu.MenuItems.Add(new MenuItem("-"));
            this.googleMainMenu.MenuItems.Add(this.viewGoogleHistoryMenuItem);

            this.selectDatabaseMenuItem = new ImageMenuItem(Strings.SelectDatabase, new System.EventHandler(this.MenuItemSelectDatabase));
            menuList.Add(this.selectDatabaseMenuItem);
            menuList.Add(new MenuItem("-"));
            
            // Only the Exit item carries an image.
            this.exitMenuItem = new ImageMenuItem(Strings.MenuItemExit, new System.EventHandler(this.MenuItemExit), this.exitSyncIco);
            menuList.Add(this.exitMenuItem);            

            // The context menu is built from the list in the order the items were added.
            this.notifyIcon.ContextMenu = new ContextMenu(menuList.ToArray());
            // Hooked here so clicks on any balloon shown later, by either scheduler, reach
            // OnBalloonTipClicked.
            this.notifyIcon.BalloonTipClicked += this.OnBalloonTipClicked;
        }

        /// <summary>
        /// Lets the user choose a database and credentials from the tray menu; on OK the three
        /// values are stored and then pushed onward through UpdateQUAREVANCreds.
        /// </summary>
        private void MenuItemSelectDatabase(object sender, EventArgs e)
        {
            Tuple<string, string, string> databaseUserPass = null;
            string currentDatabase = string.Empty;
            // currentDatabase comes back as the stored database name and is preselected in the
            // dialog.
            List<string> databaseList = GetDatabaseList(out currentDatabase);


            var authBundle = WebApiOrganiser.GetAuthBundle();
            SelectDatabase selectDatabase = new SelectDatabase(databaseList, currentDatabase, authBundle.User);

            // ShowDialog returns a nullable bool; null or false means the user cancelled and
            // nothing is written.
            bool? dialogResult = selectDatabase.ShowDialog();

            if (dialogResult.HasValue && dialogResult.Value)
            {
                // Creds holds the database in Item1, the user in Item2 and the password in Item3.
                databaseUserPass = selectDatabase.Creds;

                Trace.WriteLine("SystemTray_Updating_Registry_Database", TraceCategory.Debug, TraceLevel.Verbose);
                // All three items are written before UpdateQUAREVANCreds runs, because that method
                // reads them back from the auth bundle.
                WebApiOrganiser.SetAuthBundleItem("database", databaseUserPass.Item1);
                Trace.WriteLine("SystemTray_Updating_Registry_User", TraceCategory.Debug, TraceLevel.Verbose);
                WebApiOrganiser.SetAuthBundleItem("user", databaseUserPass.Item2);
                Trace.WriteLine("SystemTray_Updating_Registry_PasswordUser", TraceCategory.Debug, TraceLevel.Verbose);
                WebApiOrganiser.SetAuthBundleItem("password", databaseUserPass.Item3);

                Trace.WriteLine("SystemTray_BeginUpdatePasswordQUAREVAN", TraceCategory.Debug, TraceLevel.Verbose);
                UpdateQUAREVANCreds();
                Trace.WriteLine("SystemTray_EndUpdatePasswordQUAREVAN", TraceCategory.Debug, TraceLevel.Verbose);

            }

        }

        /// <summary>
        /// Returns true when any preference key starts with the current user ID, ignoring case; for
        /// user "abc" a key "ABC_Contacts" matches. An empty user ID gives false, and null keys are
        /// skipped.
        /// </summary>
        private bool UserHasPrefs()
        {
            bool rslt = false;
            var usr = WebApiOrganiser.userID;
            if (!string.IsNullOrEmpty(usr))
            {
                foreach (string key in WebApiOrganiser.Preferences.Keys)
                {
                    if (key == null) continue;
                    if (key.StartsWith(usr, StringComparison.OrdinalIgnoreCase))
                    {
                        rslt = true;
                        break;
                    }
                }
            }
            return rslt;
        }

        /// <summary>
        /// Reads the stored auth bundle, encrypts its password and sends a "Database=" command
        /// carrying database, user, encrypted password and host; returns the send result, or false
        /// when there is no bundle.
        /// </summary>
        internal static bool UpdateQUAREVANCreds()
        {
            Trace.WriteLine("SystemTray_UpdatQUAREVANCreds", TraceCategory.Debug, TraceLevel.Verbose);

            bool result = false;
            
            var authBundle = WebApiOrganiser.GetAuthBundle();
            
            if (authBundle != null)
            {
                // The trace lines here carry step names only, not the credential values.
                Trace.WriteLine("SystemTray_UpdatQUAREVANCreds_EncryptPwd", TraceCategory.Debug, TraceLevel.Verbose);
                BlowFish blowfish = new BlowFish("BLOWFISH_KEY_PLACEHOLDER");
                // The password is encrypted with Blowfish in ECB mode before it is placed in the
                // command.
                string pwd = ((string)blowfish.Encrypt_ECB(authBundle.Password));
                // Fields go in the order database, user, encrypted password, host, separated by
                // commas.
                string quarevanCommand = "Database={0},{1},{2},{3}";
                string command = string.Format(quarevanCommand, 
                    authBundle.Database,
                    authBundle.User,
                    pwd, 
                    authBundle.Host);

                Trace.WriteLine("SystemTray_UpdatQUAREVANCreds_Command", TraceCategory.Debug, TraceLevel.Verbose);
                Trace.WriteLine("SystemTray_UpdatQUAREVANCreds_Sending_Command", TraceCategory.Debug, TraceLevel.Verbose);

                // The command is sent with the "GP" argument; the boolean result is traced and
                // returned to the caller.
                result = BaseSyncHelper.LaunchAndSendCommand(ServiceProviderType.WebService, "GP", command);

                Trace.WriteLine(string.Format("SystemTray_UpdatQUAREVANCreds_SendCommand_Result{0}", result.ToString()), TraceCategory.Debug, TraceLevel.Verbose);
            }
            return result;
        }

        /// <summary>
        /// Stores a new password and passes the credentials on.
        /// </summary>
        /// <param name="pwd">The new password.</param>
        internal void Cupcake(String pwd)
        {
            Trace.WriteLine("SystemTray_BeginUpdatePasswordRegistry", TraceCategory.Debug, TraceLevel.Verbose);
            WebApiOrganiser.SetAuthBundleItem("password", pwd);

            Trace.WriteLine("SystemTray_EndUpdatePasswordRegistry", TraceCategory.Debug, TraceLevel.Verbose);
            Trace.WriteLine("SystemTray_BeginUpdatePasswordQUAREVAN", TraceCategory.Debug, TraceLevel.Verbose);
            // Runs after the password is stored so the command sent carries the new value.
            UpdateQUAREVANCreds();
            Trace.WriteLine("SystemTray_EndUpdatePasswordQUAREVAN", TraceCategory.Debug, TraceLevel.Verbose);
        }

        /// <summary>
        /// Asks again for database and credentials.
        /// </summary>
        internal void Relog()
        {
            Trace.WriteLine("SystemTray_BeginRelog", TraceCategory.Debug, TraceLevel.Verbose);
            string database = string.Empty;
            string user = string.Empty;

            string currentDatabase = string.Empty;
            List<string> databaseList = GetDatabaseList(out currentDatabase);
            
            var authBundle = WebApiOrganiser.GetAuthBundle();
            
            if (authBundle != null)
            {
                database = authBundle.Host;
                user = authBundle.User;
            }
            SelectDatabase selectDatabase = new SelectDatabase(databaseList, currentDatabase, user);
            // Topmost keeps the dialog above other windows, since the tray form itself is never
            // shown.
            selectDatabase.Topmost = true;

            bool? dialogResult = selectDatabase.ShowDialog();

            // On cancel nothing is stored and no restart message appears.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                string db = selectDatabase.Creds.Item1;
                string usr = selectDatabase.Creds.Item2;
                string passsword = selectDatabase.Creds.Item3;

                // Database, user and password are stored in that order, all before
                // UpdateQUAREVANCreds reads them back.
                WebApiOrganiser.SetAuthBundleItem("database", db);
                Trace.WriteLine("SystemTray_Updating_Registry_Database", TraceCategory.Debug, TraceLevel.Verbose);
                Trace.WriteLine(string.Format("SystemTray_Updating_Registry_Database_{0}", db), TraceCategory.Debug, TraceLevel.Verbose);
                WebApiOrganiser.SetAuthBundleItem("user", usr);
                Trace.WriteLine("SystemTray_Updating_Registry_User", TraceCategory.Debug, TraceLevel.Verbose);
                Trace.WriteLine(string.Format("SystemTray_Updating_Registry_User_{0}", usr), TraceCategory.Debug, TraceLevel.Verbose);
                WebApiOrganiser.SetAuthBundleItem("password", passsword);
                Trace.WriteLine("SystemTray_Updating_Registry_Password", TraceCategory.Debug, TraceLevel.Verbose);
                Trace.WriteLine("SystemTray_EndUpdatePasswordRegistry", TraceCategory.Debug, TraceLevel.Verbose);
                Trace.WriteLine("SystemTray_BeginUpdateQUAREVAN", TraceCategory.Debug, TraceLevel.Verbose);
                UpdateQUAREVANCreds();
                Trace.WriteLine("SystemTray_EndUpdateQUAREVAN", TraceCategory.Debug, TraceLevel.Verbose);

                string restartPrefs = Strings.RestartOutlook;

                string caption = Strings.Caption;

                // The restart message is shown only after the credentials have been sent.
                MessageBox.Show(restartPrefs, caption);
            }

        }

        /// <summary>
        /// Asks the Web API for the database names; when that request fails it tries to read the
        /// names from a fixed note instead. It also returns the stored database through
        /// currentDatabase.
        /// </summary>
        private List<string> GetDatabaseList(out string currentDatabase)
        {
            Trace.WriteLine("SystemTray_GetDatabaseList", TraceCategory.Debug, TraceLevel.Verbose);
            
            // With no auth bundle, the method returns an empty list and an empty currentDatabase.
            currentDatabase = string.Empty;
            List<string> databaseList = new List<string>();
            bool useWebAPI = true;
            
            var authBundle = WebApiOrganiser.GetAuthBundle();
            
            if (authBundle != null)
            {
                if (useWebAPI)
                {
                    string webApiURL = authBundle.WebAPIUrl;
                    string dblistUrl = webApiURL + "/authorize/databases";

                    // The primary request goes out on an authorized client
                    // (CreateHttpClient(true)); the fallback below uses CreateHttpClient(false).
                    var client = WebApiOrganiser.CreateHttpClient(true);
                    Trace.WriteLine("SystemTray_Calling_WebAPI_GetDatabaseList", TraceCategory.Debug, TraceLevel.Verbose);
                    // The call blocks on .Result; a failed request surfaces as AggregateException,
                    // which leaves reached false so the fallback runs.
                    var httpResponse = client.GetAsync(dblistUrl);
                    bool reached = false;
                    try { reached = null != httpResponse.Result; } catch (AggregateException) { }
                    Trace.WriteLine(string.Format("SystemTray_Calling_WebAPI_GetDatabaseList_StatusCode_is_{0}", reached ? httpResponse.Result.StatusCode.ToString() : "unreachable"), TraceCategory.Debug, TraceLevel.Verbose);
                    
                    // A non-success status also sends control to the fallback branch.
                    if (reached && httpResponse.Result.IsSuccessStatusCode)
                    {
                        Trace.WriteLine("SystemTray_Calling_WebAPI_GetDatabaseList_Succeeded", TraceCategory.Debug, TraceLevel.Verbose);
                        var httpRslt = httpResponse.Result;
                        JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
                        if (null != httpRslt.Content)
                        {
                            Trace.WriteLine("SystemTray_Calling_WebAPI_GetDatabaseList_RetrievedContent", TraceCategory.Debug, TraceLevel.Verbose);
                            var headers = httpRslt.Content.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                            if (null != httpRslt.Content && null != httpRslt.Content.Headers)
                            {
                                foreach (var contentHeader in httpRslt.Content.Headers)
                                    headers[contentHeader.Key] = contentHeader.Value;
                            }
                            // The body is read as a JSON array of strings; null or empty names are
                            // skipped.
                            var rsltList = JsonConvert.DeserializeObject<ICollection<string>>(httpRslt.Content.ReadAsStringAsync().Result, jsonSerializerSettings);
                            foreach (string one in rsltList)
                            {
                                if (!string.IsNullOrEmpty(one))
                                {
                                    databaseList.Add(one);
                                    Trace.WriteLine (string.Format("SystemTray_Calling_WebAPI_GetDatabaseList_Got_{0}", one), TraceCategory.Debug, TraceLevel.Verbose);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any exception in the fallback is swallowed, so the list may come back
                        // empty.
                        try
                        {
                            var client_2 = WebApiOrganiser.CreateHttpClient(false);
                            // Fixed note id that the fallback reads; the returned note must carry
                            // the same id.
                            string noteID = "05E0E27D-6445-48CD-ACE9-67DA815400C3";  //as in the WebAPI
                            string noteUrl = webApiURL + "/api/notes/" + noteID;
                            var noteResult = client_2.GetAsync(noteUrl);
                            if (null != noteResult && null != noteResult.Result && noteResult.Result.IsSuccessStatusCode)
                            {
                                JsonSerializerSettings jsonSerializerSettings2 = new JsonSerializerSettings();
                                if (null != noteResult.Result.Content)
                                {
                                    var headers2 = noteResult.Result.Content.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

                                    if (null != noteResult.Result.Content && null != noteResult.Result.Content.Headers)
                                    {
                                        foreach (var contentHeader in noteResult.Result.Content.Headers)
                                            headers2[contentHeader.Key] = contentHeader.Value;
                                    }

                                    var str = noteResult.Result.Content.ReadAsStringAsync();
                                   {
                                        Note result = null;
                                            result = JsonConvert.DeserializeObject<Note>(str.Result, jsonSerializerSettings2);
                                        {
                                            var rslt2 = new notesResponse<Note>((int)httpResponse.Result.StatusCode, headers2, result);
                                            if (null != rslt2)
                                            {
                                                var n = rslt2.Result;
                                                // The note's id must match noteID ignoring case
                                                // before its text is used.
                                                if (null != n &&
                                                        0 == string.Compare(n.Id, noteID, true))
                                                {
                                                    // The note text is split on commas with no trimming
                                                    // or empty filtering; "Sales, Support" yields
                                                    // "Sales" and " Support".
                                                    foreach (var one in new List<string>(from db in n.NoteText.Split(new char[] { ',' }) select db))
                                                    {
                                                        databaseList.Add(one);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            //ignore the error and move along
                        }

                        Trace.WriteLine("SystemTray_Calling_WebAPI_GetDatabaseList_Failed", TraceCategory.Debug, TraceLevel.Verbose);
                    }
                }
                else
                {
                    databaseList.Add((string)authBundle.Database);
                }
                // Set from the bundle whether or not any list request succeeded.
                currentDatabase = authBundle.Database;
            }
            // The count traced here is the final number of names, from either path.
            Trace.WriteLine(string.Format("SystemTray_Calling_WebAPI_GetDatabaseList_Retrieved_{0}_databases", databaseList.Count), TraceCategory.Debug, TraceLevel.Verbose);
            return databaseList;
        }

        /// <summary>
        /// Tag holds the scheduler set by OnSynchronizationCompleted; its type chooses between the
        /// Outlook and the Google service provider for the history session.
        /// </summary>
        void OnBalloonTipClicked(object sender, EventArgs e)
        {
            if (this.notifyIcon.Tag != null && this.notifyIcon.Tag is Act.Outlook.Sync.Common.Scheduler)
            {
                ServiceProvider.GetService<ISyncHistorySession>();
            }
            else if (this.notifyIcon.Tag != null && this.notifyIcon.Tag is Act.Google.Sync.Common.GoogleScheduler)
            {
                Act.Google.Sync.Common.GoogleServiceProvider.GetService<ISyncHistorySession>();
            }
        }

        /// <summary>
        /// Same path as the "e" command: closing the form leads to disposal of the scheduler and
        /// the pipe host.
        /// </summary>
        private void MenuItemExit(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Internal so the "p" command can reach it with a null sender.
        /// </summary>
        internal void MenuItemPreferences(object sender, EventArgs e)
        {
            scheduler.ShowPreferences(this.serviceType);
        }

        private void MenuItemViewOutlookHistory(object sender, EventArgs e)
        {
            // The Outlook history view is given a session from the Outlook service provider; the
            // Google one below uses the Google provider.
            OutlookSyncHelper.ShowSyncHistory(ServiceProvider.GetService<ISyncHistorySession>());
        }

        private void MenuItemViewGoogleHistory(object sender, EventArgs e)
        {
            GoogleSyncHelper.ShowSyncHistory(GoogleServiceProvider.GetService<ISyncHistorySession>());
        }

        /// <summary>
        /// Handles the Outlook scheduler's sync-all request by running a full sync with a
        /// completion balloon.
        /// </summary>
        private void OnSyncAll(object sender, EventArgs e)
        {
            Trace.WriteLine("SystemTray_OnSyncAll", TraceCategory.Debug, TraceLevel.Verbose);

            Trace.WriteLine(string.Format("SystemTray_OnSyncAll_OutlookConfigured_{0}", this.IsOutlookConfigured.ToString()), TraceCategory.Debug, TraceLevel.Verbose);
            // The property shows version and logon prompts as a side effect; its result is only
            // traced, and the sync below runs either way.
            bool loginVerfied = this.LoginVerified;
            Trace.WriteLine(string.Format("SystemTray_OnSyncAll_LoginVerified_{0}", loginVerfied.ToString()), TraceCategory.Debug, TraceLevel.Verbose);

            // Set before syncing so OnSynchronizationCompleted shows a balloon for this run.
            this.scheduler.ShowBalloonTip = true;
            OutlookSyncHelper.SynchronizeAll(this.serviceType);
        }

        /// <summary>
        /// Handles a settings reload from the Outlook scheduler by starting an Outlook sync.
        /// </summary>
        private void OnReloadSettings(object sender, EventArgs e)
        {
            // && short-circuits, so the logon prompts in LoginVerified appear only when Outlook is
            // configured.
            if (this.IsOutlookConfigured && this.LoginVerified)
            {
                this.SynchronizeNow(AddinQUAREVANHelper.SyncRequestType.Outlook);
            }
        }

        /// <summary>
        /// Handles the "r" command: shows progress, then hides it again at once unless Outlook is
        /// configured and the login checks pass.
        /// </summary>
        private void OnRemoveActivities(object sender, EventArgs e)
        {
            this.ShowProgressDialog(this.scheduler, true);

            if (this.IsOutlookConfigured && this.LoginVerified)
            {
                // In this branch progress stays visible until OnSynchronizationCompleted hides it.
                this.scheduler.ShowBalloonTip = true;
            }
            else
            {
                this.ShowProgressDialog(this.scheduler, false);
            }
        }

        private void ClosePreferences()
        {
            this.scheduler.ClosePreferences();
        }

        /// <summary>
        /// Reached from the tray menu and from the "GP" command.
        /// </summary>
        private void MenuItemGooglePreferences(object sender, EventArgs e)
        {
            this.googleScheduler.ShowPreferences(this.serviceType);
        }

        /// <summary>
        /// Handles the Google scheduler's sync-all request; the configuration and login state are
        /// only logged, and a Google sync starts regardless.
        /// </summary>
        private void OnGoogleSyncAll(object sender, EventArgs e)
        {
            WebApiOrganiser._log.WriteDebug(LOG_SOURCE, ">>SystemTray_OnGoogleSyncAll");
            // Reading GoogleLoginVerified can show dialogs and can throw; the catch logs the error
            // so the sync below still runs.
            try
            {
                WebApiOrganiser._log.WriteDebug(LOG_SOURCE, string.Format("IsGoogleConfigured_{0}", this.IsGoogleConfigured));
                WebApiOrganiser._log.WriteDebug(LOG_SOURCE, string.Format("GoogleLoginVerified_{0}", this.GoogleLoginVerified));
            }
            catch (Exception e_)
            {
                WebApiOrganiser._log.WriteDebug(LOG_SOURCE, string.Format("Configured_Verified_Error_{0}",  e_.Message));

            }

            this.SynchronizeNow(AddinQUAREVANHelper.SyncRequestType.Google);
        }

        /// <summary>
        /// Starts a sync of the given type through a new AddinQUAREVANHelper; for Google it also
        /// starts record history. Errors are logged, not rethrown.
        /// </summary>
        private void SynchronizeNow(AddinQUAREVANHelper.SyncRequestType syncType)
        {
            try
            {
                WebApiOrganiser._log.WriteDebug(LOG_SOURCE, ">>System Tray SynchronizeNow");
                AddinQUAREVANHelper addinQUAREVANHelper = new AddinQUAREVANHelper(AddinQUAREVANHelper.ServiceProviderType.QUAREVAN);
                addinQUAREVANHelper.StartSync(syncType);
                // Only Google requests also trigger the asynchronous record-history run.
                if (syncType == AddinQUAREVANHelper.SyncRequestType.Google)
                {
                    WebApiOrganiser._log.WriteDebug(LOG_SOURCE, "SynchronizeNow - SyncType is Google");
                    if (null != this.googleScheduler)
                    {
                        this.googleScheduler.GMailRecordHistoryAsynchronously();
                    }
                }

                WebApiOrganiser._log.WriteDebug(LOG_SOURCE, "<<System Tray SynchronizeNow");
            }
            catch (COMException comEx)
            {
                WebApiOrganiser._log.WriteDebug(LOG_SOURCE, string.Format("System Tray SynchronizeNow * COMException: {0} {1}", comEx.ErrorCode, comEx.Message));
            }
            catch (Exception ex)
            {
                WebApiOrganiser._log.WriteDebug(LOG_SOURCE, string.Format("System Tray SynchronizeNow @ failed: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Handles the Google scheduler's reload request; &amp;&amp; keeps the login prompts from
        /// appearing when Google is not configured.
        /// </summary>
        private void OnGoogleReloadSettings(object sender, EventArgs e)
        {
            if (this.IsGoogleConfigured && this.GoogleLoginVerified)
            {
                GoogleSyncHelper.ReloadSettings(serviceType);
            }
        }

        /// <summary>
        /// Handles the "GHR" command: traces the Google scheduler's flags and login state, then
        /// starts record history with a completion balloon.
        /// </summary>
        private void OnGMailRecordHistory(object sender, EventArgs e)
        {
            Trace.WriteLine("OnGMailRecordHistory_Begins", TraceCategory.Debug, TraceLevel.Verbose);
            
            bool oIsActivitySyncEnabled = googleScheduler.IsActivitySyncEnabled;
            bool oIsContactSyncEnabled = googleScheduler.IsContactSyncEnabled;
            bool oIsRecordHistoryEnabled = googleScheduler.IsRecordHistoryEnabled;
            // Evaluated here for tracing; the record-history call below does not depend on it.
            bool oVerifyEmailHistoryRecording = this.googleScheduler.VerifyEmailHistoryRecording();
            
            Trace.WriteLine(string.Format("OnGMailRecordHistory_ActivitySyncEnabled_{0}", oIsActivitySyncEnabled.ToString())
                            , TraceCategory.Debug, TraceLevel.Verbose);
            Trace.WriteLine(string.Format("OnGMailRecordHistory_ContactSyncEnabled_{0}", oIsContactSyncEnabled.ToString())
                            , TraceCategory.Debug, TraceLevel.Verbose);
            Trace.WriteLine(string.Format("OnGMailRecordHistory_GoogleRecordHistoryEnabled_{0}", oIsRecordHistoryEnabled.ToString())
                            , TraceCategory.Debug, TraceLevel.Verbose);
            Trace.WriteLine(string.Format("OnGMailRecordHistory_VerifyEmailHistoryRecording_{0}", oVerifyEmailHistoryRecording.ToString())
                            , TraceCategory.Debug, TraceLevel.Verbose);
            
            bool oIsGoogleConfigured = this.IsGoogleConfigured;
            // Reading this property can show dialogs; its value is only traced, not used to gate
            // record history.
            bool oGoogleLoginVerified = this.GoogleLoginVerified;
            Trace.WriteLine(string.Format("OnGMailRecordHistory_GoogleConfigured_{0}", oIsGoogleConfigured.ToString())
                            , TraceCategory.Debug, TraceLevel.Verbose);
            Trace.WriteLine(string.Format("OnGMailRecordHistory_GoogleLoginVerified_{0}", oGoogleLoginVerified.ToString())
                            , TraceCategory.Debug, TraceLevel.Verbose);

            Trace.WriteLine("OnGMailRecordHistory_Google_is_configured_Login_is_Verified"
                            , TraceCategory.Debug, TraceLevel.Verbose);

            Trace.WriteLine(string.Format("OnGMailRecordHistory_GoogleRecordHistoryEnabled_{0}", oIsRecordHistoryEnabled.ToString())
                            , TraceCategory.Debug, TraceLevel.Verbose);

            // Set before starting so OnSynchronizationCompleted shows a balloon when record
            // history ends.
            this.googleScheduler.ShowBalloonTip = true;
            Trace.WriteLine("OnGMailRecordHistory_Calling_GoogleScheduler_GMailRecordHistoryAsynchronously"
                            , TraceCategory.Debug, TraceLevel.Verbose);
            this.googleScheduler.GMailRecordHistoryAsynchronously();
            Trace.WriteLine("OnGMailRecordHistory_Called_GoogleScheduler_GMailRecordHistoryAsynchronously"
                            , TraceCategory.Debug, TraceLevel.Verbose);

        }

        /// <summary>
        /// Shows or hides the scheduler's progress UI with this form as owner, then pumps pending
        /// messages so the change appears before the caller goes on.
        /// </summary>
        private void ShowProgressDialog(BaseScheduler baseScheduler, bool bShow)
        {
            baseScheduler.ShowProgress(this, bShow);
            Application.DoEvents();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Performs the Outlook checks, with UI, each time it is read: version first, then logon,
        /// offering the address book once; returns true only when the version is valid and the user
        /// is valid at the end.
        /// </summary>
        private bool LoginVerified
        {
            get
            {
                IApplicationService iApplicationService = ServiceProvider.GetService<IApplicationService>();

                // The validation UI is enabled before the version check, which may need to show
                // dialogs.
                if (iApplicationService.ValidationService != null)
                {
                    iApplicationService.ValidationService.EnableUI(true);
                }

                ServiceOperationResult operationResult = this.scheduler.IsValidVersion(iApplicationService);
                if (!operationResult.Success)
                {
                    // An exception type from System.ServiceModel is reported as a server
                    // connection problem; every other failure as a required update.
                    if (!string.IsNullOrEmpty(operationResult.ExceptionType) && operationResult.ExceptionType.Contains("System.ServiceModel"))
                    {
                        MessageBox.Show(Strings.UnableToConnectServer, Strings.Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show(String.Format(StringResource.InvalidVersionUpdateRequired, StringResource.Outlook), Strings.Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return false;
                }

                // When the user is not logged on or not valid, the address book is offered once;
                // declining goes straight to the final check.
                if (!this.scheduler.IsLoggedOn || !this.scheduler.IsValidUser())
                {
                    if (MessageBox.Show(Strings.ActLogonQuestion, Strings.Caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.scheduler.ShowAddressBook(this);
                    }
                }

                // Re-checked after the optional address book, so a successful logon there yields
                // true.
                if (!this.scheduler.IsValidUser())
                {
                    MessageBox.Show(Strings.LogonFailure, Strings.Caption, MessageBoxButtons.OK);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Performs the checks for Google, with UI: version through the Google application service,
        /// then Act logon, offering Google preferences once; Google sign-in is checked only on that
        /// retry path.
        /// </summary>
        private bool GoogleLoginVerified
        {
            get
            {
                IApplicationService iApplicationService = GoogleServiceProvider.GetService<IApplicationService>();

                if (iApplicationService.ValidationService != null)
                {
                    iApplicationService.ValidationService.EnableUI(true);
                }

                // The version check runs on the Outlook scheduler object, given the Google
                // application service.
                ServiceOperationResult operationResult = this.scheduler.IsValidVersion(iApplicationService);
                if (!operationResult.Success)
                {
                    if (!string.IsNullOrEmpty(operationResult.ExceptionType) && operationResult.ExceptionType.Contains("System.ServiceModel"))
                    {
                        MessageBox.Show(Strings.UnableToConnectServer, Strings.Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show(String.Format(StringResource.InvalidVersionUpdateRequired, StringResource.Google), Strings.Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return false;
                }

                bool result = true;
                string message = string.Empty;

                // The logon test reads the Outlook scheduler's state.
                if (!this.scheduler.IsLoggedOn || !this.scheduler.IsValidUser())
                {
                    message = Strings.UnableToConnectToTheSageACT;
                    result = false;
                }

                if (!result)
                {
                    // Progress is hidden before the question so the dialog is not covered.
                    this.ShowProgressDialog(this.googleScheduler, false);
                    if (MessageBox.Show(message, Strings.Caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.googleScheduler.ShowPreferences(this.serviceType);
                    }
                    // After the preferences dialog, success also requires IsLoggedInToGoogle to be
                    // true.
                    result = this.scheduler.IsLoggedOn && this.scheduler.IsValidUser() && this.googleScheduler.IsLoggedInToGoogle;
                }
                return result;
            }
        }

        /// <summary>
        /// Forwards to the Outlook scheduler with this form's service type and returns its result.
        /// </summary>
        public bool ShowPreferences()
        {
            return this.scheduler.ShowPreferences(this.serviceType);
        }

        /// <summary>
        /// Returns whatever the Outlook scheduler reports; no state is kept here.
        /// </summary>
        public SyncInfo GetSyncInfo()
        {
            return this.scheduler.GetSyncInfo();
        }

        public OutlookSyncInfo GetOutlookSyncInfo()
        {
            return this.scheduler.GetOutlookSyncInfo();
        }

        /// <summary>
        /// Reads RemoteAccessServiceSendReceiveTimeoutMinutes from the SyncAppSettings section; a
        /// missing section, missing key or non-number gives 10, while "15" gives 15.
        /// </summary>
        public int GetSendReceiveTimeoutMinutes()
        {
            int sendReceiveTimeoutMin = 10;
            NameValueCollection col = ConfigurationManager.GetSection("SyncAppSettings") as NameValueCollection;

            if (col != null)
            {
                // A failed TryParse sets the out value to 0, so 10 is restored explicitly.
                if (!int.TryParse(col["RemoteAccessServiceSendReceiveTimeoutMinutes"], out sendReceiveTimeoutMin))
                {
                    sendReceiveTimeoutMin = 10;
                }
            }
            return sendReceiveTimeoutMin;
        }

        /// <summary>
        /// True only when SyncAppSettings has ExitAfterExecuteCommand set to a value bool.TryParse
        /// accepts as true, such as "true" or "True"; a missing or invalid value gives false.
        /// </summary>
        bool ExitAfterExecuteCommand
        {
            get
            {
                bool exitFlag = false;
                NameValueCollection col = ConfigurationManager.GetSection("SyncAppSettings") as NameValueCollection;

                if (col != null)
                {
                    bool.TryParse(col["ExitAfterExecuteCommand"], out exitFlag);
                }
                return exitFlag;
            }
        }
        #endregion
    }
}
