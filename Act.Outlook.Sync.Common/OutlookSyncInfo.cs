using System;
using System.Runtime.Serialization;
using Act.Shared.Sync;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The Outlook sync settings and how its last synchronization went.</summary>
    [DataContract]
    public class OutlookSyncInfo : SyncInfo
    {
        [DataMember]
        public DateTime? LastSynchronized { get; set; }

        [DataMember]
        public bool LastSyncSucceeded { get; set; }
    }
}
