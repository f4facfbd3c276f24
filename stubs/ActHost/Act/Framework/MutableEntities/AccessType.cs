// Stand-in for the CRM SDK's access of a record: public, private, or limited to its accessors.
namespace Act.Framework.MutableEntities
{
    public enum AccessType
    {
        Public, Private, Limited
    }
}
