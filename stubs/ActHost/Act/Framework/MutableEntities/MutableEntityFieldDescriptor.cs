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

        /// <summary>The field's data type.</summary>
        public FieldDataType DataType => ACTFieldType;

        /// <summary>The id of a custom field: the stand-in's is its column name.</summary>
        public string CustomFieldID => ColumnName;

        // The field under the names 037's record form reads: its name in its table, its data type, and an ID made from
        // its table and column.
        public string FieldName => ColumnName;
        public FieldDataType FieldType => ACTFieldType;
        public FieldDataType Type => ACTFieldType;
        public System.Guid Guid
        {
            get
            {
                using (var md5 = System.Security.Cryptography.MD5.Create())
                    return new System.Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(TableName + "." + ColumnName)));
            }
        }
    }
}
