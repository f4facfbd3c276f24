using System;
using System.Collections.Generic;

namespace Act.Outlook.Sync.Common
{
    /// <summary>Keeps the synchronizations of this session in memory, each with its time.</summary>
    public class SyncHistorySession : ISyncHistorySession
    {
        private readonly List<string> entries = new List<string>();

        public IList<string> Entries
        {
            get { lock (entries) return entries.ToArray(); }
        }

        public void Add(string entry)
        {
            lock (entries) entries.Add(DateTime.Now.ToString("g") + "  " + entry);
        }
    }
}
