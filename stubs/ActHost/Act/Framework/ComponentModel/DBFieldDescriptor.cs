// Stand-in for the CRM SDK's database field descriptor: a PropertyDescriptor that gets and sets one column of a record.
using System;
using System.ComponentModel;
using Act.Framework.Database;
using Act.Framework.Entities;

namespace Act.Framework.ComponentModel
{
    public class DBFieldDescriptor : PropertyDescriptor
    {
        private readonly string displayName;
        private readonly bool readOnly;

        internal DBFieldDescriptor(string tableName, string columnName, string displayName, FieldDataType type, bool readOnly)
            : base(tableName + "." + columnName, null)
        {
            TableName = tableName;
            ColumnName = columnName;
            this.displayName = displayName ?? columnName;
            ACTFieldType = type;
            this.readOnly = readOnly;
        }

        internal DBFieldDescriptor(StoreColumn column)
            : this(column.Table.Name, column.Name, column.DisplayName, column.Type, column.ReadOnly)
        {
        }

        public string TableName { get; }
        public string ColumnName { get; }
        /// <summary>The name queries know the field by; the stand-in's is its column name.</summary>
        public string Alias => ColumnName;
        public FieldDataType ACTFieldType { get; }
        public override string DisplayName => displayName;
        public override bool IsReadOnly => readOnly;
        public override Type ComponentType => typeof(Entity);

        public override Type PropertyType
        {
            get
            {
                switch (ACTFieldType)
                {
                    case FieldDataType.Date:
                    case FieldDataType.DateTime:
                    case FieldDataType.Time:
                    case FieldDataType.AnnualEvent:
                        return typeof(DateTime);
                    case FieldDataType.Number:
                    case FieldDataType.Decimal:
                    case FieldDataType.Currency:
                        return typeof(decimal);
                    case FieldDataType.YesNo:
                        return typeof(bool);
                    default:
                        return typeof(string);
                }
            }
        }

        public override object GetValue(object component)
        {
            return ((Entity)component).Get(ColumnName);
        }

        public override void SetValue(object component, object value)
        {
            ((Entity)component).Set(ColumnName, value);
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) => false;
    }
}
