/*
 * Wraps an Act! framework connection to report on the open database: whether it is a subscriber
 * copy, which users have sessions, and its lock state. Each property reads live through the
 * ActFramework given to the constructor, casting its ActDatabase or Database to concrete manager
 * types. Nothing is cached, so every property read queries the framework again. The three
 * lock-state checks each go through GetDBLockInfo and so fetch lock information separately.
 */
using System;
using System.Reflection;
using System.Text;

using Act.Framework;

namespace IxviVex
{
    public class ActDatabase
    {
        /// <summary>
        /// Wraps the assembly that called the constructor, not this assembly.
        /// </summary>
        public Assembly Version { get; private set; }
        /// <summary>
        /// Gives the same value as IsRemoteDB; both read IsSubscriber from the manager.
        /// </summary>
        public bool isRemoteDatabase { get { return ((Act.Framework.ActDatabase.ActDatabaseManager)this.actfwk.ActDatabase).IsSubscriber; } }

        private ActFramework actfwk;
        /// <summary>
        /// A fresh 1 January 1900 value on each read, available without any framework instance.
        /// </summary>
        public static DateTime actMinDate
        {
            get { return new DateTime(1900, 1, 1); }
        }

        public ActDatabase(ActFramework actFwk)
        {
            try
            {
                Version = new Assembly(System.Reflection.Assembly.GetCallingAssembly());	//Record the caller (CheckPoint or Tools)
                this.actfwk = actFwk;

                var v = this.actfwk.ActDatabase.SchemaVersion;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsRemoteDB
        {
            get
            {
                return ((Act.Framework.ActDatabase.ActDatabaseManager)this.actfwk.ActDatabase).IsSubscriber;
            }
        }

        public bool CanLockImmediately
        {
            get
            {
                return ((Act.Framework.Database.DatabaseManager)this.actfwk.Database).CanILockImmediately();
            }
        }

        public int NumberOfLoggedInUsers
        {
            get
            {
                return ((Act.Framework.ActDatabase.ActDatabaseManager)this.actfwk.ActDatabase).GetActiveUsersCount();
            }
        }
        /// <summary>
        /// Each name is added with AppendLine, so users A and B give "A", newline, "B", newline. A
        /// null or empty session list gives an empty string.
        /// </summary>
        public string LoggedInUserNames
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                Act.Framework.ActDatabase.SessionUser[] users = this.GetLoggedInUsers;
                if (users != null)
                {
                    for (int i = 0; i < users.Length; i++)
                    {
                        Act.Framework.ActDatabase.SessionUser su = users[i];
                        sb.AppendLine(su.UserName);
                    }
                }
                string retStr = sb.ToString();
                return retStr;
            }
        }
        /// <summary>
        /// Keeps only users whose UserId differs from the current user's ID, so it returns an empty
        /// string if every session belongs to the current user.
        /// </summary>
        public string OtherLoggedInUserNames
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                Act.Framework.ActDatabase.SessionUser[] users = this.GetLoggedInUsers;
                if (users != null)
                {
                    for (int i = 0; i < users.Length; i++)
                    {
                        Act.Framework.ActDatabase.SessionUser su = users[i];
                        bool IamUser = ((su.UserId != this.actfwk.CurrentUser.ID));
                        if (IamUser) sb.AppendLine(su.UserName);
                    }
                }
                string retStr = sb.ToString();
                return retStr;
            }
        }

        /// <summary>
        /// Despite its name, this is a property; each read asks the manager for a fresh array.
        /// </summary>
        public Act.Framework.ActDatabase.SessionUser[] GetLoggedInUsers
        {
            get
            {
                return (Act.Framework.ActDatabase.SessionUser[])((Act.Framework.ActDatabase.ActDatabaseManager)this.actfwk.ActDatabase).GetSessionUsers();
            }
        }

        public Act.Framework.ActDatabase.DatabaseLockInformation GetDBLockInfo
        {
            get
            {
                return this.actfwk.ActDatabase.RetrieveDatabaseLockInfo();
            }
        }
        /// <summary>
        /// Each read calls RetrieveDatabaseLockInfo again, so two successive checks can see
        /// different states.
        /// </summary>
        public DatabaseLockType GetDBLockStatus
        {
            get
            {
                return this.GetDBLockInfo.LockType;
            }
        }

        /// <summary>
        /// If LockType holds any value other than these three, this check and the two below all
        /// return false.
        /// </summary>
        public bool isDBLocked
        {
            get
            {
                return (this.GetDBLockStatus == DatabaseLockType.Locked);
            }
        }
        public bool isDBUnlocked
        {
            get
            {
                return (this.GetDBLockStatus == DatabaseLockType.Unlocked);
            }
        }
        public bool isDBLockPending
        {
            get
            {
                return (this.GetDBLockStatus == DatabaseLockType.Pending);
            }
        }
    }
}
