// Stand-in for the CRM SDK's field descriptor of a contact record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Contacts
{
    public class ContactFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal ContactFieldDescriptor(StoreColumn column) : base(column) { }
    }
}
