using System.Collections.Generic;
using System.Windows.Forms;
using Act.Shared.Sync;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The Outlook sync's scheduler: its settings (OutlookSync.Contacts, .Activities, .Interval) and log-on.</summary>
    public class Scheduler : BaseScheduler
    {
        public Scheduler(List<string> arguments, ServiceProviderType serviceType)
            : base(null)
        {
            UseServiceType(serviceType);
        }

        protected override string SettingsPrefix => "OutlookSync";

        public SyncInfo GetSyncInfo() => new SyncInfo { IsActivitySyncEnabled = IsActivitySyncEnabled, IsContactSyncEnabled = IsContactSyncEnabled };

        public OutlookSyncInfo GetOutlookSyncInfo() => new OutlookSyncInfo
        {
            IsActivitySyncEnabled = IsActivitySyncEnabled,
            IsContactSyncEnabled = IsContactSyncEnabled,
            LastSynchronized = LastSynchronized,
            LastSyncSucceeded = LastResult?.Success == true,
        };

        /// <summary>Asks for the address book's user and password; OK stores them and logs on again.</summary>
        public void ShowAddressBook(IWin32Window owner)
        {
            using (var dialog = new SyncDialog(SyncResources.Get("AddressBook")))
            {
                dialog.AddText("user", SyncResources.Get("User"), new Act.WebAPI.ActDatabaseConfiguration(WebApplicationService.AddressBooks, 1).User);
                dialog.AddText("password", SyncResources.Get("Password"), "", true);
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                    Application?.SaveLogOn(dialog.Values["user"], dialog.Values["password"]);
            }
        }

        protected override void AddPreferences(SyncDialog dialog)
        {
            base.AddPreferences(dialog);
            dialog.AddText("Interval", SyncResources.Get("SyncInterval"), SyncInterval.ToString());
        }

        protected override void UseServiceType(ServiceProviderType serviceType)
        {
            ServiceProviderInstance = ServiceProvider.Initialize(serviceType);
            ServiceProviderInstance.Register(this);
        }
    }
}
