// Stand-in for the CRM SDK's user status: whether a user may log on.
namespace Act.Framework.Users
{
    public enum Status
    {
        Active, Inactive
    }
}
