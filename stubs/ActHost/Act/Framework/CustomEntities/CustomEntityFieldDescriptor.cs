// Stand-in for the CRM SDK's field descriptor of a custom table's record.
using Act.Framework.MutableEntities;

namespace Act.Framework.CustomEntities
{
    public class CustomEntityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal CustomEntityFieldDescriptor(StoreColumn column) : base(column) { }

        /// <summary>A custom table's field is named by its column, as its alias is (the callers take the two as one).</summary>
        public override string Name => ColumnName;

        /// <summary>A text field's size (the stand-in's text columns hold 255 characters).</summary>
        public override System.ComponentModel.AttributeCollection Attributes => new System.ComponentModel.AttributeCollection(new ComponentModel.StringSizeAttribute(255));
    }
}
