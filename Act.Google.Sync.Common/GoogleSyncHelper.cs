using Act.Outlook.Sync.Common;
using Act.Shared.Sync;

namespace Act.Google.Sync.Common
{
    /// <summary>Hands the Google sync's work to the external sync tool (QUAREVAN), with the same verbs the sync program takes.</summary>
    public class GoogleSyncHelper : BaseSyncHelper
    {
        /// <summary>Asks the sync tool to synchronize Google contacts and calendar ("GALL", with the Google account).</summary>
        public static void SynchronizeAll(ServiceProviderType serviceType)
        {
            GoogleServiceProvider.Initialize(serviceType);
            Send(GoogleServiceProvider.GetService<GoogleScheduler>(), "GALL", SchedulerItemType.Both);
        }

        /// <summary>Asks the sync tool to read its Google settings again ("GP").</summary>
        public static void ReloadSettings(ServiceProviderType serviceType) => LaunchAndSendCommand(serviceType, "GP", string.Empty);

        public static void ViewSyncHistory(ServiceProviderType serviceType) =>
            ShowSyncHistory(GoogleServiceProvider.Initialize(serviceType).Get<ISyncHistorySession>());

        /// <summary>Asks the sync tool to record the Google account's Gmail as history ("GHR").</summary>
        internal static void RecordHistory(GoogleScheduler scheduler) => Send(scheduler, "GHR", SchedulerItemType.Activity);

        private static void Send(GoogleScheduler scheduler, string command, SchedulerItemType items)
        {
            BaseServiceProvider provider = GoogleServiceProvider.Instance;
            bool sent = LaunchAndSendCommand(provider.ServiceType, command, scheduler?.Account ?? string.Empty);
            var result = new SyncOperationResult { Success = sent, Summary = string.Format(SyncResources.Get(sent ? "SentToSyncTool" : "SyncToolNotFound"), command) };
            provider.Get<ISyncHistorySession>().Add(result.Summary);
            scheduler?.Completed(items, result);
        }
    }
}
