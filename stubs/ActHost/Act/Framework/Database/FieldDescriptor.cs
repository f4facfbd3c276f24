// Stand-in for the CRM SDK's definition of a field of a record type: name, alias, type, flags and properties.
using System.Collections.Generic;

namespace Act.Framework.Database
{
    public class FieldDescriptor
    {
        public FieldDescriptor(string name, string alias, RecordType recordType, FieldDataType type)
        {
            ColumnName = name;
            Alias = alias;
            RecordType = recordType;
            FieldType = type;
        }

        public string ColumnName { get; }
        public string Name => ColumnName;
        public FieldDataType FieldDataType => FieldType;
        public bool IsReadOnly { get; internal set; }
        public string Alias { get; }
        public RecordType RecordType { get; }
        public FieldDataType FieldType { get; }
        public bool AllowEmpty { get; set; } = true;
        public bool IsPrimary { get; set; }
        public bool IsTracked { get; set; }
        /// <summary>The address template the field belongs to, or 0.</summary>
        public int VirtualTypeID { get; internal set; }
        public FieldDescriptorAttributeCollection Attributes { get; } = new FieldDescriptorAttributeCollection();
    }
}
