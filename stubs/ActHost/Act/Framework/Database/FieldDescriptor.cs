// Stand-in for the CRM SDK's definition of a field of a record type: name, alias, type, flags and properties.
using System.Collections.Generic;

namespace Act.Framework.Database
{
    public class FieldDescriptor : DescriptorBase
    {
        public FieldDescriptor(string name, string alias, RecordType recordType, FieldDataType type)
        {
            ColumnName = name;
            Alias = alias;
            RecordType = recordType;
            FieldType = type;
        }

        /// <summary>A new field of a custom table.</summary>
        public FieldDescriptor(string name, string alias, CustomEntities.CustomEntityDescriptor table, FieldDataType type)
            : this(name, alias, RecordType.CustomEntity, type)
        {
            Table = table;
        }

        private string name;

        public string ColumnName { get; }
        /// <summary>The field's name; setting it renames the field when it is saved.</summary>
        public override string Name { get { return name ?? ColumnName; } set { name = value; } }
        /// <summary>The custom table the field belongs to, or null for a main record type's field.</summary>
        public CustomEntities.CustomEntityDescriptor Table { get; internal set; }
        /// <summary>A calculated field: its formula, the fields the formula shows, and whether it is calculated.</summary>
        public string ColumnCalDefinition { get; set; }
        public string ColumnCalDisplay { get; set; }
        public bool IsCalculated { get; set; }
        public FieldDataType FieldDataType => FieldType;
        public FieldDataType DataType => FieldType;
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
