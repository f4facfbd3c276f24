// Stand-in for the CRM SDK's field descriptor of an editable record (contact, company, group, opportunity …).
using Act.Framework.ComponentModel;
using Act.Framework.Database;

namespace Act.Framework.MutableEntities
{
    public class MutableEntityFieldDescriptor : DBFieldDescriptor
    {
        internal MutableEntityFieldDescriptor(StoreColumn column) : base(column) { }

        internal MutableEntityFieldDescriptor(string tableName, string columnName, string displayName, FieldDataType type)
            : base(tableName, columnName, displayName, type, false) { }
    }
}
