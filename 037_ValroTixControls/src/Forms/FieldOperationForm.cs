using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Utilities;

namespace ValroTix.Controls
{
    using Logger = ValroTix.Utilities.Logger;

    /// <summary>
    /// The base of the grid's field operations over the selected records of a table: a field, a value (or a second
    /// field), Apply and Close. Apply asks before it changes the records, then changes and saves each in turn; a
    /// failure is reported per record and the user may stop there.
    /// </summary>
    public abstract class FieldOperationForm : XtraForm
    {
        protected readonly CustomEntityList<CustomSubEntity> Records;
        protected readonly string TableName;
        protected readonly List<MutableEntityFieldDescriptor> Fields;
        protected readonly LabelControl lblFieldName = new LabelControl { Location = new Point(12, 15) };
        protected readonly ComboBoxEdit cbFieldName = new ComboBoxEdit { Location = new Point(120, 12), Size = new Size(220, 20), Name = "cbFieldName" };
        protected readonly LabelControl lblValue = new LabelControl { Location = new Point(12, 45) };
        protected readonly ComboBoxEdit cbValue = new ComboBoxEdit { Location = new Point(120, 42), Size = new Size(220, 20), Name = "cbValue" };
        protected readonly SimpleButton btnApply = new SimpleButton { Location = new Point(184, 80), Size = new Size(75, 23), Name = "btnApply" };
        protected readonly SimpleButton btnClose = new SimpleButton { Location = new Point(265, 80), Size = new Size(75, 23), Name = "btnClose" };

        protected FieldOperationForm(CustomEntityList<CustomSubEntity> records, string tableName)
        {
            Records = records;
            TableName = tableName;
            Fields = ActHelper.GetCustomFieldDescriptors(tableName).Where(f => !f.IsReadOnly).OrderBy(f => f.DisplayName).ToList();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(352, 115);
            MaximizeBox = MinimizeBox = false;
            cbFieldName.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            btnApply.Text = Strings.CAPTION_Apply;
            btnClose.Text = Strings.CAPTION_Close;
            btnApply.Click += (s, e) => Apply();
            btnClose.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lblFieldName, cbFieldName, lblValue, cbValue, btnApply, btnClose });
        }

        protected void FillFields(ComboBoxEdit box, Func<MutableEntityFieldDescriptor, bool> offered)
        {
            foreach (MutableEntityFieldDescriptor field in Fields.Where(offered)) box.Properties.Items.Add(field.DisplayName);
            if (box.Properties.Items.Count > 0) box.SelectedIndex = 0;
        }

        protected MutableEntityFieldDescriptor Field(ComboBoxEdit box)
        {
            return Fields.FirstOrDefault(f => f.DisplayName == box.Text);
        }

        /// <summary>Text-like fields: the ones a text can be added to.</summary>
        protected static bool IsText(MutableEntityFieldDescriptor field)
        {
            switch (field.ACTFieldType)
            {
                case FieldDataType.Character:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Uppercase:
                case FieldDataType.Memo:
                case FieldDataType.Phone:
                case FieldDataType.Email:
                case FieldDataType.URL:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Changes one record (the record is saved afterwards).</summary>
        protected abstract void Apply(CustomSubEntity record);

        /// <summary>Whether the choices make sense; false stops Apply (the form says why).</summary>
        protected virtual bool CanApply() { return Field(cbFieldName) != null; }

        protected virtual string Caption { get { return Text; } }

        void Apply()
        {
            if (!CanApply()) return;
            if (MessageBox.Show(string.Format(Strings.AppendFieldForm_btnApply_Click_Do_you_really_wish_to_update__0__selected_records_, Records.Count), Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            foreach (CustomSubEntity record in Records)
            {
                try
                {
                    Apply(record);
                    record.Update();
                }
                catch (Exception ex)
                {
                    Logger.GetInstance.Log(Caption + ": " + ex.Message, LogLevel.Error);
                    if (MessageBox.Show(Strings.AppendFieldForm_btnApply_Click_Error_occured_during_field_update__Do_you_wish_to_cancel_the_current_operation_ + Environment.NewLine + ex.Message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                        return;
                }
            }
            MessageBox.Show(Strings.AppendFieldForm_btnApply_Click_Records_updated_successfully_, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }

        /// <summary>Writes a text into a field as the field's type wants it (empty: no value).</summary>
        protected static void SetFieldValue(MutableEntityFieldDescriptor field, MutableEntity record, string text)
        {
            switch (field.ACTFieldType)
            {
                case FieldDataType.YesNo:
                case FieldDataType.Boolean:
                    string upper = (text ?? "").ToUpper();
                    field.SetValue(record, upper == "TRUE" || upper == "YES" || upper == "1");
                    break;
                case FieldDataType.Number:
                    field.SetValue(record, string.IsNullOrEmpty(text) ? null : (object)Convert.ToInt32(text));
                    break;
                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                    field.SetValue(record, string.IsNullOrEmpty(text) ? null : (object)Convert.ToDecimal(text));
                    break;
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.Time:
                case FieldDataType.AnnualEvent:
                    field.SetValue(record, string.IsNullOrEmpty(text) ? null : (object)DateTime.Parse(text));
                    break;
                default:
                    field.SetValue(record, text);
                    break;
            }
        }

        protected static string GetText(MutableEntityFieldDescriptor field, MutableEntity record)
        {
            object value = field.GetValue(record);
            return value == null ? null : value.ToString();
        }
    }
}
