// Stand-in for the CRM SDK's reasons a database is locked.
namespace Act.Framework
{
    public enum DatabaseLockReason
    {
        SystemMaintenance, InternalMaintenance, CreateCustomTable, FieldDefinition
    }
}
