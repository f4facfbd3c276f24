// Stand-in for the CRM SDK's kinds of group (043 names the type in an alias and uses no member).
namespace Act.Framework.Groups
{
    public enum GroupType
    {
    }
}
