using Act.Framework.CustomEntities;
using ValroTix.Lang;

namespace ValroTix.Controls
{
    /// <summary>Replaces a field's value of each selected record with the value given (empty: no value).</summary>
    public class ReplaceFieldForm : FieldOperationForm
    {
        public ReplaceFieldForm(CustomEntityList<CustomSubEntity> records, string tableName) : base(records, tableName)
        {
            Name = "ReplaceFieldForm";
            Text = Strings.ReplaceFieldForm_LoadStrings_Replace_Field;
            lblFieldName.Text = Strings.ReplaceFieldForm_LoadStrings_Field_Name;
            lblValue.Text = Strings.ReplaceFieldForm_LoadStrings_Value;
            FillFields(cbFieldName, f => true);
        }

        protected override void Apply(CustomSubEntity record)
        {
            SetFieldValue(Field(cbFieldName), record, cbValue.Text);
        }
    }
}
