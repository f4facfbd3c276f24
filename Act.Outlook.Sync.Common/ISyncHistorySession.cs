using System.Collections.Generic;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The synchronizations of this session, one line each.</summary>
    public interface ISyncHistorySession
    {
        IList<string> Entries { get; }

        void Add(string entry);
    }
}
