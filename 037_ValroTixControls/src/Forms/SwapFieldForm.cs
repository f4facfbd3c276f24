using Act.Framework.CustomEntities;
using DevExpress.XtraEditors.Controls;
using ValroTix.Lang;

namespace ValroTix.Controls
{
    /// <summary>Swaps the values of two fields of each selected record.</summary>
    public class SwapFieldForm : FieldOperationForm
    {
        public SwapFieldForm(CustomEntityList<CustomSubEntity> records, string tableName) : base(records, tableName)
        {
            Name = "SwapFieldForm";
            Text = Strings.SwapFieldForm_LoadStrings_Swap_Fields;
            lblFieldName.Text = Strings.SwapFieldForm_LoadStrings_Field_A;
            lblValue.Text = Strings.SwapFieldForm_LoadStrings_Field_B;
            cbValue.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            FillFields(cbFieldName, f => true);
            FillFields(cbValue, f => true);
        }

        protected override bool CanApply() { return Field(cbFieldName) != null && Field(cbValue) != null; }

        protected override void Apply(CustomSubEntity record)
        {
            var fieldA = Field(cbFieldName);
            var fieldB = Field(cbValue);
            string a = GetText(fieldA, record), b = GetText(fieldB, record);
            SetFieldValue(fieldB, record, a);
            SetFieldValue(fieldA, record, b);
        }
    }
}
