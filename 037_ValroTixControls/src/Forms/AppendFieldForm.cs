using Act.Framework.CustomEntities;
using ValroTix.Lang;

namespace ValroTix.Controls
{
    /// <summary>Adds a text at the end of a text field of each selected record (an empty field gets the text).</summary>
    public class AppendFieldForm : FieldOperationForm
    {
        public AppendFieldForm(CustomEntityList<CustomSubEntity> records, string tableName) : base(records, tableName)
        {
            Name = "AppendFieldForm";
            Text = Strings.AppendFieldForm_LoadStrings_Append_Field;
            lblFieldName.Text = Strings.AppendFieldForm_LoadStrings_Field_Name;
            lblValue.Text = Strings.AppendFieldForm_LoadStrings_Value;
            FillFields(cbFieldName, IsText);
        }

        protected override void Apply(CustomSubEntity record)
        {
            var field = Field(cbFieldName);
            SetFieldValue(field, record, (GetText(field, record) ?? "") + cbValue.Text);
        }
    }
}
