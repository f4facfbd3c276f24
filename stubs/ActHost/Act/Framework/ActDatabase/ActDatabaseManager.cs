// Stand-in for the CRM SDK's manager of the logged-on database: its file, schema version, the sessions logged on to it and its lock.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Act.Framework.ActDatabase
{
    public class ActDatabaseManager
    {
        private static readonly List<WeakReference> All = new List<WeakReference>();
        private readonly ActFramework framework;

        internal ActDatabaseManager(ActFramework framework)
        {
            this.framework = framework;
            lock (All) All.Add(new WeakReference(framework));
        }

        /// <summary>The database's file: the .pad that names it.</summary>
        public string DatabasePath => framework.Store.Pad.FileName;
        public Version SchemaVersion => framework.Store.Pad != null ? framework.SessionManager.SchemaVersionFromDb : null;
        /// <summary>Whether the database is a remote (subscriber) copy, as its .pad's type says.</summary>
        public bool IsSubscriber => string.Equals(framework.Store.Pad.Type, "Subscriber", StringComparison.OrdinalIgnoreCase);

        /// <summary>The frameworks of this process logged on to the same database.</summary>
        internal static List<ActFramework> Sessions(ActFramework framework)
        {
            DataStore store = framework.Store;
            lock (All)
                return All.Select(w => w.Target as ActFramework).Where(f => f != null && f.IsLoggedOn && f.Store == store).ToList();
        }

        public int GetActiveUsersCount() => Sessions(framework).Select(f => f.CurrentUser.ID).Distinct().Count();

        public SessionUser[] GetSessionUsers() => Sessions(framework).Select(f => new SessionUser(f.CurrentUser.UserLogOn, f.CurrentUser.ID)).ToArray();

        public DatabaseLockInformation RetrieveDatabaseLockInfo() => new DatabaseLockInformation(Database.DatabaseManager.LockOf(framework.Store));
    }
}
