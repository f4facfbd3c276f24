// Stand-in for the CRM SDK's field descriptor of a group record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Groups
{
    public class GroupFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal GroupFieldDescriptor(StoreColumn column) : base(column) { }
    }
}
