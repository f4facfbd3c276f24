using System.Threading;
using Act.Outlook.Sync.Common;
using Act.Shared.Sync;

namespace Act.Google.Sync.Common
{
    /// <summary>
    /// The Google sync's scheduler: its settings (GoogleSync.Contacts, .Activities, .RecordHistory and .Account, the
    /// Google account the user linked). Google itself is reached by the external sync tool, which GoogleSyncHelper commands.
    /// </summary>
    public class GoogleScheduler : BaseScheduler
    {
        /// <summary>Held while Gmail history is recorded; the program takes it before it exits.</summary>
        public static readonly object GOOGLE_SYNC_LOCK = new object();

        public static GoogleScheduler GlobalGoogleScheduler;

        /// <summary>The log source of the program that runs the scheduler.</summary>
        public string bff;

        public GoogleScheduler()
            : base(null)
        {
            UseServiceType(ServiceProviderType.WebService);
        }

        public bool IsRecordHistoryEnabled => Setting("RecordHistory");

        /// <summary>A Google account is linked.</summary>
        public bool IsLoggedInToGoogle => !string.IsNullOrEmpty(Account);

        internal string Account => Preference("Account");

        protected override string SettingsPrefix => "GoogleSync";

        public void Run(ServiceProviderType serviceType)
        {
            UseServiceType(serviceType);
            Run();
        }

        /// <summary>Gmail is recorded as history only when that is on and a Google account is linked.</summary>
        public bool VerifyEmailHistoryRecording() => IsRecordHistoryEnabled && IsLoggedInToGoogle;

        public void GMailRecordHistoryAsynchronously()
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                lock (GOOGLE_SYNC_LOCK)
                {
                    if (VerifyEmailHistoryRecording())
                        GoogleSyncHelper.RecordHistory(this);
                }
            });
        }

        protected override void AddPreferences(SyncDialog dialog)
        {
            base.AddPreferences(dialog);
            dialog.AddCheck("RecordHistory", SyncResources.Get("RecordHistory"), IsRecordHistoryEnabled);
            dialog.AddText("Account", SyncResources.Get("GoogleAccount"), Account);
        }

        protected override void UseServiceType(ServiceProviderType serviceType)
        {
            ServiceProviderInstance = GoogleServiceProvider.Initialize(serviceType);
            ServiceProviderInstance.Register(this);
        }
    }
}
