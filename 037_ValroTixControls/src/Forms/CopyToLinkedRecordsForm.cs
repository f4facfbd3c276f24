using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValroTix.Lang;
using ValroTix.Shared;

namespace ValroTix.Controls
{
    /// <summary>
    /// Copies a field of each selected record into a field of the records it is linked to (its contacts, companies,
    /// groups or opportunities), which are saved.
    /// </summary>
    public class CopyToLinkedRecordsForm : FieldOperationForm
    {
        static readonly string[] Kinds = { "Contacts", "Companies", "Groups", "Opportunities" };
        readonly LabelControl lblTable = new LabelControl { Location = new Point(12, 75) };
        readonly ComboBoxEdit cbTable = new ComboBoxEdit { Location = new Point(120, 72), Size = new Size(220, 20), Name = "cbTable" };
        List<MutableEntityFieldDescriptor> targetFields = new List<MutableEntityFieldDescriptor>();

        public CopyToLinkedRecordsForm(CustomEntityList<CustomSubEntity> records, string tableName) : base(records, tableName)
        {
            Name = "CopyToLinkedRecordsForm";
            Text = Strings.CopyToLinkedRecordsForm_LoadStrings_Copy_to_Linked_Records;
            lblFieldName.Text = Strings.CopyToLinkedRecordsForm_LoadStrings_Custom_Table_Fields;
            lblTable.Text = Strings.CopyToLinkedRecordsForm_LoadStrings_Custom_Table_Selection;
            lblValue.Text = Strings.CopyToLinkedRecordsForm_LoadStrings_Act__Field;
            ClientSize = new Size(352, 145);
            btnApply.Top = btnClose.Top = 110;
            cbValue.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cbTable.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            Controls.Add(lblTable);
            Controls.Add(cbTable);
            cbTable.SelectedIndexChanged += (s, e) => FillTargetFields();
            FillFields(cbFieldName, f => true);
            foreach (string kind in Kinds) cbTable.Properties.Items.Add(kind);
            cbTable.SelectedIndex = 0;
        }

        void FillTargetFields()
        {
            switch (cbTable.SelectedIndex)
            {
                case 1: targetFields = ActHelper.GetCompanyFieldDescriptors(); break;
                case 2: targetFields = ActHelper.GetGroupFieldDescriptors(); break;
                case 3: targetFields = ActHelper.GetOpportunityFieldDescriptors(); break;
                default: targetFields = ActHelper.GetContactFieldDescriptors(); break;
            }
            targetFields = targetFields.Where(f => !f.IsReadOnly).OrderBy(f => f.DisplayName).ToList();
            cbValue.Properties.Items.Clear();
            foreach (MutableEntityFieldDescriptor field in targetFields) cbValue.Properties.Items.Add(field.DisplayName);
            if (cbValue.Properties.Items.Count > 0) cbValue.SelectedIndex = 0;
        }

        protected override bool CanApply()
        {
            if (Field(cbFieldName) != null && targetFields.Any(f => f.DisplayName == cbValue.Text)) return true;
            MessageBox.Show(Strings.CopyFieldForm_btnApply_Click_Please_pick_valid_source_and_destination_fields_, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        protected override void Apply(CustomSubEntity record)
        {
            string value = GetText(Field(cbFieldName), record);
            MutableEntityFieldDescriptor target = targetFields.First(f => f.DisplayName == cbValue.Text);
            Act.Framework.Entities.EntityList linked;
            switch (cbTable.SelectedIndex)
            {
                case 1: linked = record.GetCompanies(); break;
                case 2: linked = record.GetGroups(); break;
                case 3: linked = record.GetOpportunities(); break;
                default: linked = record.GetContacts(); break;
            }
            foreach (MutableEntity other in linked)
            {
                SetFieldValue(target, other, value);
                other.Update();
            }
        }
    }
}
