using System;

namespace Act.Outlook.Sync.Common
{
    /// <summary>A scheduler's synchronization has ended.</summary>
    public class SynchronizationCompleteEventArgs : EventArgs
    {
        public SynchronizationCompleteEventArgs(BaseScheduler scheduler, SchedulerItemType schedulerItemType, SyncOperationResult syncOperationResult)
        {
            Scheduler = scheduler;
            SchedulerItemType = schedulerItemType;
            SyncOperationResult = syncOperationResult;
        }

        public BaseScheduler Scheduler { get; }

        public SchedulerItemType SchedulerItemType { get; }

        public SyncOperationResult SyncOperationResult { get; }
    }
}
