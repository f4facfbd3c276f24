// Stand-in for the CRM SDK's database maintenance manager: whether the logged-on database can be locked now.
using System.Collections.Generic;

namespace Act.Framework.Database
{
    public class DatabaseManager
    {
        private static readonly Dictionary<object, DatabaseLockType> Locks = new Dictionary<object, DatabaseLockType>();
        private readonly ActFramework framework;

        internal DatabaseManager(ActFramework framework)
        {
            this.framework = framework;
        }

        internal static DatabaseLockType LockOf(object store)
        {
            lock (Locks) return Locks.TryGetValue(store, out DatabaseLockType type) ? type : DatabaseLockType.Unlocked;
        }

        /// <summary>Locks the database for all its sessions.</summary>
        public void LockDatabase(DatabaseLockReason reason)
        {
            lock (Locks) Locks[framework.Store] = DatabaseLockType.Locked;
        }

        public void UnlockDatabase()
        {
            lock (Locks) Locks.Remove(framework.Store);
        }

        /// <summary>True when the database is unlocked and no other session of it is open.</summary>
        public bool CanILockImmediately() => LockOf(framework.Store) == DatabaseLockType.Unlocked && ActDatabase.ActDatabaseManager.Sessions(framework).Count <= 1;
    }
}
