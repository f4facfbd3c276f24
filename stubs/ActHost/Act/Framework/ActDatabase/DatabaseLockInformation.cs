// Stand-in for the CRM SDK's lock state of the database.
namespace Act.Framework.ActDatabase
{
    public class DatabaseLockInformation
    {
        internal DatabaseLockInformation(DatabaseLockType lockType)
        {
            LockType = lockType;
        }

        public DatabaseLockType LockType { get; }
    }
}
