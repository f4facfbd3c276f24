// Stand-in for the CRM SDK's lock states of a database.
namespace Act.Framework
{
    public enum DatabaseLockType
    {
        Unlocked, Pending, Locked
    }
}
