using System.Windows.Forms;
using Act.Framework.CustomEntities;
using DevExpress.XtraEditors.Controls;
using ValroTix.Lang;

namespace ValroTix.Controls
{
    /// <summary>Copies one field's value into another field of each selected record.</summary>
    public class CopyFieldForm : FieldOperationForm
    {
        public CopyFieldForm(CustomEntityList<CustomSubEntity> records, string tableName) : base(records, tableName)
        {
            Name = "CopyFieldForm";
            Text = Strings.CopyFieldForm_LoadStrings_Copy_Field;
            lblFieldName.Text = Strings.CopyFieldForm_LoadStrings_Copy_From;
            lblValue.Text = Strings.CopyFieldForm_LoadStrings_Copy_To;
            cbValue.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            FillFields(cbFieldName, f => true);
            FillFields(cbValue, f => true);
        }

        protected override bool CanApply()
        {
            if (Field(cbFieldName) != null && Field(cbValue) != null && Field(cbFieldName) != Field(cbValue)) return true;
            MessageBox.Show(Strings.CopyFieldForm_btnApply_Click_Please_pick_valid_source_and_destination_fields_, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        protected override void Apply(CustomSubEntity record)
        {
            SetFieldValue(Field(cbValue), record, GetText(Field(cbFieldName), record));
        }
    }
}
