using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValroTix.Common;
using ValroTix.Core;
using ValroTix.Lang;

namespace ValroTix.Controls
{
    /// <summary>
    /// Chooses a grid's columns: the fields of the custom table or of its linked contacts, companies, groups or
    /// opportunities are added to (and removed from, moved up and down in) the list of columns; whether rows grow to
    /// show memo fields whole. OK keeps the list in lstColumns and RowAutoHeight.
    /// </summary>
    public class CustomizeColumnsForm : XtraForm
    {
        static readonly CRecordType[] Kinds = { CRecordType.CustomTable, CRecordType.Contact, CRecordType.Company, CRecordType.Group, CRecordType.Opporunity };
        readonly LabelControl lblRecordType = new LabelControl { Location = new Point(12, 12) };
        readonly ComboBoxEdit cbRecordType = new ComboBoxEdit { Location = new Point(12, 30), Size = new Size(200, 20), Name = "cbRecordType" };
        readonly LabelControl lblAvailable = new LabelControl { Location = new Point(12, 58) };
        readonly ListBox lstAvailable = new ListBox { Location = new Point(12, 76), Size = new Size(200, 220), Name = "lstAvailable", IntegralHeight = false };
        readonly SimpleButton btnAdd = new SimpleButton { Location = new Point(220, 110), Size = new Size(60, 23), Name = "btnAdd", Text = ">" };
        readonly SimpleButton btnRemove = new SimpleButton { Location = new Point(220, 140), Size = new Size(60, 23), Name = "btnRemove", Text = "<" };
        readonly SimpleButton btnUp = new SimpleButton { Location = new Point(220, 180), Size = new Size(60, 23), Name = "btnUp" };
        readonly SimpleButton btnDown = new SimpleButton { Location = new Point(220, 210), Size = new Size(60, 23), Name = "btnDown" };
        readonly LabelControl lblColumns = new LabelControl { Location = new Point(288, 58) };
        readonly ListBox lstSelected = new ListBox { Location = new Point(288, 76), Size = new Size(220, 220), Name = "lstSelected", IntegralHeight = false };
        readonly CheckEdit chkRowAutoHeight = new CheckEdit { Location = new Point(12, 305), Size = new Size(400, 20), Name = "chkRowAutoHeight" };
        readonly SimpleButton btnOK = new SimpleButton { Location = new Point(352, 335), Size = new Size(75, 23), Name = "btnOK" };
        readonly SimpleButton btnCancel = new SimpleButton { Location = new Point(433, 335), Size = new Size(75, 23), Name = "btnCancel", DialogResult = DialogResult.Cancel };

        public CustomizeColumnsForm()
        {
            Name = "CustomizeColumnsForm";
            Text = Strings.CustomizeColumnsForm_LoadStrings_Customize_Columns;
            lblRecordType.Text = Strings.CustomizeColumnsForm_LoadStrings_Record_Type_;
            lblAvailable.Text = Strings.CustomizeColumnsForm_LoadStrings_Available_Fields;
            lblColumns.Text = Strings.CustomizeColumnsForm_LoadStrings_Fields;
            chkRowAutoHeight.Text = Strings.CustomizeColumnsForm_LoadStrings_Automatically_resize_row_height_to_fit_data_of_memo_fields;
            btnUp.Text = Strings.CAPTION_MoveUp;
            btnDown.Text = Strings.CAPTION_MoveDown;
            btnOK.Text = Strings.CAPTION_OK;
            btnCancel.Text = Strings.CAPTION_CANCEL;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 370);
            CancelButton = btnCancel;
            cbRecordType.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            Controls.AddRange(new Control[] { lblRecordType, cbRecordType, lblAvailable, lstAvailable, btnAdd, btnRemove, btnUp, btnDown, lblColumns, lstSelected, chkRowAutoHeight, btnOK, btnCancel });
            cbRecordType.SelectedIndexChanged += (s, e) => ShowAvailable();
            btnAdd.Click += (s, e) => AddColumn(lstAvailable.SelectedItem as string);
            btnRemove.Click += (s, e) => { if (lstSelected.SelectedIndex >= 0) lstSelected.Items.RemoveAt(lstSelected.SelectedIndex); };
            btnUp.Click += (s, e) => Move(-1);
            btnDown.Click += (s, e) => Move(1);
            btnOK.Click += (s, e) => {
                lstColumns = lstSelected.Items.Cast<CustomizeColumnsObject>().ToList();
                RowAutoHeight = chkRowAutoHeight.Checked;
                DialogResult = DialogResult.OK;
            };
        }

        public string TableName { get; set; }
        /// <summary>The record manager of the grid's table (its fields are the custom table's).</summary>
        public CustomEntityManager<CustomSubEntity> _customTable { get; set; }
        public List<CustomizeColumnsObject> lstColumns { get; set; }
        public bool RowAutoHeight { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (CustomizeColumnsObject column in lstColumns ?? new List<CustomizeColumnsObject>()) lstSelected.Items.Add(column);
            chkRowAutoHeight.Checked = RowAutoHeight;
            cbRecordType.Properties.Items.AddRange(new object[] { Strings.CustomizeColumnsForm_ManageTablesForm_Load_Custom_Table, Strings.CustomizeColumnsForm_ManageTablesForm_Load_Contact,
                Strings.CustomizeColumnsForm_ManageTablesForm_Load_Company, Strings.CustomizeColumnsForm_ManageTablesForm_Load_Group, Strings.CustomizeColumnsForm_ManageTablesForm_Load_Opportunity });
            cbRecordType.SelectedIndex = 0;
        }

        CRecordType Kind { get { return Kinds[Math.Max(0, cbRecordType.SelectedIndex)]; } }

        // The fields of the kind chosen, by display name.
        void ShowAvailable()
        {
            IEnumerable<MutableEntityFieldDescriptor> fields;
            TableManager tables = Launcher.tableManager;
            switch (Kind)
            {
                case CRecordType.Contact: fields = tables.ContactFields; break;
                case CRecordType.Company: fields = tables.CompanyFields; break;
                case CRecordType.Group: fields = tables.GroupFields; break;
                case CRecordType.Opporunity: fields = tables.OpportunityFields; break;
                default: fields = _customTable == null ? null : _customTable.GetMutableEntityFieldDescriptors(); break;
            }
            lstAvailable.Items.Clear();
            foreach (string name in (fields ?? new MutableEntityFieldDescriptor[0]).Select(f => f.DisplayName).OrderBy(n => n)) lstAvailable.Items.Add(name);
        }

        /// <summary>Adds a field of the kind chosen as a column (once).</summary>
        void AddColumn(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return;
            CustomizeColumnsObject column = new CustomizeColumnsObject(Kind, fieldName);
            if (!lstSelected.Items.Cast<CustomizeColumnsObject>().Any(c => c.RecordType == column.RecordType && c.FieldName == column.FieldName)) lstSelected.Items.Add(column);
        }

        void Move(int step)
        {
            int index = lstSelected.SelectedIndex, target = index + step;
            if (index < 0 || target < 0 || target >= lstSelected.Items.Count) return;
            object item = lstSelected.Items[index];
            lstSelected.Items.RemoveAt(index);
            lstSelected.Items.Insert(target, item);
            lstSelected.SelectedIndex = target;
        }
    }
}
