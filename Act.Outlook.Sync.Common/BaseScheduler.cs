using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Act.Shared.Sync;
using Trace = Act.Shared.Diagnostics.Trace;
using TraceCategory = Act.Shared.Diagnostics.TraceCategory;

namespace Act.Outlook.Sync.Common
{
    /// <summary>
    /// Runs one kind of sync on a schedule: the first time a second after Run, then every SyncInterval minutes, it raises
    /// SyncAllHandler. Its settings are the current user's preferences "&lt;user id&gt;_&lt;prefix&gt;.&lt;name&gt;" on the CRM.
    /// </summary>
    public abstract class BaseScheduler : IDisposable
    {
        private readonly Timer timer = new Timer();
        private SyncDialog preferences;
        private Form progress;

        protected BaseScheduler(BaseServiceProvider serviceProvider)
        {
            ServiceProviderInstance = serviceProvider;
            timer.Tick += OnTimer;
        }

        public event EventHandler SyncAllHandler;

        public event EventHandler ReloadSettingsHandler;

        public event EventHandler<SynchronizationCompleteEventArgs> SynchronizationComplete;

        public BaseServiceProvider ServiceProviderInstance { get; protected set; }

        /// <summary>The CRM user whose settings these are (the web service keeps them per user).</summary>
        public string CurrentUser { get; set; }

        public bool ShowBalloonTip { get; set; }

        public bool IsContactSyncEnabled => Setting("Contacts");

        public bool IsActivitySyncEnabled => Setting("Activities");

        /// <summary>Minutes between synchronizations (30 unless set).</summary>
        public int SyncInterval
        {
            get
            {
                int minutes;
                return int.TryParse(Preference("Interval"), out minutes) && minutes > 0 ? minutes : 30;
            }
        }

        public bool IsLoggedOn => Application?.IsLoggedOn == true;

        public DateTime? LastSynchronized { get; private set; }

        public SyncOperationResult LastResult { get; private set; }

        /// <summary>The first part of the settings' names.</summary>
        protected abstract string SettingsPrefix { get; }

        protected WebApplicationService Application => BaseServiceProvider.GetBaseService<IApplicationService>(ServiceProviderInstance) as WebApplicationService;

        public void Run()
        {
            timer.Interval = 1000;
            timer.Start();
        }

        /// <summary>The CRM answers (a log-on reaches it); it fails with the exception's type when it cannot be reached.</summary>
        public ServiceOperationResult IsValidVersion(IApplicationService applicationService)
        {
            var web = applicationService as WebApplicationService;
            if (web == null) return new ServiceOperationResult { Message = "No CRM application service." };
            ServiceOperationResult logOn = web.LogOn();
            return new ServiceOperationResult { Success = logOn.ExceptionType == null, ExceptionType = logOn.ExceptionType, Message = logOn.Message };
        }

        /// <summary>The address book's user logs on with its password.</summary>
        public bool IsValidUser() => Application != null && Application.LogOn().Success;

        /// <summary>Shows the preferences; OK saves them for the current user and raises ReloadSettingsHandler.</summary>
        public bool ShowPreferences(ServiceProviderType serviceType)
        {
            if (preferences != null)
            {
                preferences.Activate();
                return false;
            }
            UseServiceType(serviceType);
            using (preferences = new SyncDialog(SyncResources.Get(SettingsPrefix + "Preferences")))
            {
                AddPreferences(preferences);
                bool saved = preferences.ShowDialog() == DialogResult.OK;
                if (saved)
                {
                    foreach (KeyValuePair<string, string> value in preferences.Values)
                        Application?.SetPreference(CurrentUser, SettingsPrefix + "." + value.Key, value.Value);
                    Trace.WriteLine(SettingsPrefix + " preferences saved", TraceCategory.Debug, TraceLevel.Verbose);
                    ReloadSettingsHandler?.Invoke(this, EventArgs.Empty);
                }
                preferences = null;
                return saved;
            }
        }

        public void ClosePreferences()
        {
            preferences?.Close();
        }

        public void ShowProgress(IWin32Window owner, bool show)
        {
            if (show && progress == null)
            {
                progress = new SyncProgressForm();
                progress.Show(owner);
            }
            else if (!show && progress != null)
            {
                progress.Close();
                progress = null;
            }
        }

        public virtual void Dispose()
        {
            timer.Dispose();
        }

        /// <summary>Records the end of a synchronization and raises SynchronizationComplete.</summary>
        public void Completed(SchedulerItemType items, SyncOperationResult result)
        {
            LastSynchronized = DateTime.Now;
            LastResult = result;
            SynchronizationComplete?.Invoke(this, new SynchronizationCompleteEventArgs(this, items, result));
        }

        protected virtual void AddPreferences(SyncDialog dialog)
        {
            dialog.AddCheck("Contacts", SyncResources.Get("SyncContacts"), IsContactSyncEnabled);
            dialog.AddCheck("Activities", SyncResources.Get("SyncActivities"), IsActivitySyncEnabled);
        }

        /// <summary>Works with the services for that kind of CRM service from now on.</summary>
        protected abstract void UseServiceType(ServiceProviderType serviceType);

        protected string Preference(string name) => Application?.GetPreference(CurrentUser, SettingsPrefix + "." + name);

        protected bool Setting(string name)
        {
            bool on;
            return bool.TryParse(Preference(name), out on) && on;
        }

        private void OnTimer(object sender, EventArgs e)
        {
            timer.Interval = SyncInterval * 60000;
            SyncAllHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
