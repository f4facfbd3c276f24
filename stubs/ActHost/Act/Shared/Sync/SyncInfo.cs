// Stand-in for the CRM host's sync settings as the sync program reports them.
using System.Runtime.Serialization;

namespace Act.Shared.Sync
{
    [DataContract]
    public class SyncInfo
    {
        [DataMember]
        public bool IsActivitySyncEnabled { get; set; }

        [DataMember]
        public bool IsContactSyncEnabled { get; set; }
    }
}
