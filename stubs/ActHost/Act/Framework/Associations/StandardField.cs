// Stand-in for the CRM SDK's standard fields of an association.
namespace Act.Framework.Associations
{
    public enum StandardField
    {
        RoleX
    }
}
