// Stand-in for the CRM SDK's kinds of accessor (callers match them by their lower-case names).
namespace Act.Framework.MutableEntities
{
    public enum AccessorType
    {
        user, team
    }
}
