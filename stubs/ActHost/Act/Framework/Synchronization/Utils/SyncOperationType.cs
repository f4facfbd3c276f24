// Stand-in for the CRM SDK's kinds of change a synchronising database is told about.
namespace Act.Framework.Synchronization.Utils
{
    public enum SyncOperationType
    {
        Add, Update, Delete
    }
}
