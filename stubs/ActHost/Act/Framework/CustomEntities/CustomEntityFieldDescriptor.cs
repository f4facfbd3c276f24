// Stand-in for the CRM SDK's field descriptor of a custom table's record.
using Act.Framework.MutableEntities;

namespace Act.Framework.CustomEntities
{
    public class CustomEntityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal CustomEntityFieldDescriptor(StoreColumn column) : base(column) { }
    }
}
