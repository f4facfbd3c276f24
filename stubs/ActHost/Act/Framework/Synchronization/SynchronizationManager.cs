// Stand-in for the CRM SDK's synchronisation manager: the log of supplemental files remote databases must pick up.
using System.Collections.Generic;
using Act.Framework.SupplementalFiles;
using Act.Framework.Synchronization.Utils;

namespace Act.Framework.Synchronization
{
    public class SynchronizationManager
    {
        internal readonly List<KeyValuePair<string, SyncOperationType>> FileLog = new List<KeyValuePair<string, SyncOperationType>>();

        internal SynchronizationManager() { }

        /// <summary>The id of the database this one is a remote copy of; the stand-in's databases are no copies, so it is empty.</summary>
        public System.Guid PubDBGuid { get; internal set; }

        /// <summary>Logs the file (by its path) as added, changed or deleted for the next synchronisation.</summary>
        public void AddFileToSyncLogs(string path, SupplementalFileType type, SyncOperationType operation)
        {
            FileLog.Add(new KeyValuePair<string, SyncOperationType>(path, operation));
        }
    }
}
