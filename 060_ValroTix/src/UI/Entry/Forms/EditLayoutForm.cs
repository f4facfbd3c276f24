namespace ValroTix.UI.Entry.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.XtraDataLayout;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;

    using ValroTix.Controls;
    using ValroTix.Core;
    using ValroTix.Lang;
    using ValroTix.Shared;
    using ValroTix.Web.Interop;

    /// <summary>
    /// Creates or edits one layout of a custom table: the table's fields, and its links to contacts, companies,
    /// groups and opportunities, laid out in a preview; the field list says which of them the layout shows.
    /// OK checks the name and keeps the layout as LayoutXML.
    /// </summary>
    public class EditLayoutForm : XtraForm
    {
        #region member data
        public TableSchema _schema;

        private BRADEVIOWebTableProperties tableProperties;

        private LabelControl layoutNameLabel;

        private TextEdit layoutNameTextEdit;

        private LabelControl fieldsLabel;

        private CheckedListBox fieldsListBox;

        private LabelControl previewLabel;

        private DataLayoutControl dataLayoutControl1;

        private LabelControl linkFieldLabel;

        private SimpleButton simpleButton1;

        private SimpleButton cancelButton;
        #endregion

        public EditLayoutForm()
        {
            InitializeComponent();
        }

        public string TableName { get; set; }

        public List<BRADEVIOWebTableProperties> TableFieldProperties { get; set; }

        public string LayoutXML { get; set; }

        public string LayoutName { get; set; }

        public bool IsEditing { get; set; }

        private void LoadLanguageStrings()
        {
            this.Text = Strings.EditLayoutForm_LoadLanguageStrings_Design_Layout;
            layoutNameLabel.Text = Strings.DesignLayoutForm_ReloadLayouts_Layout_Name;
            fieldsLabel.Text = Strings.EditLayoutForm_ReloadTableFields_Act_Fields;
            previewLabel.Text = Strings.EditLayoutForm_LoadLanguageStrings___Data_entered_in_the_fields_below_is_for_preview_purposes_only__Data_on_this_screen_will_not_be_saved_;
            linkFieldLabel.Text = Strings.EditLayoutForm_LoadLanguageStrings___Please_include_at_least_1_link_field_in_the_layout__such_as_Contacts__Companies__etc_;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            this.LoadLanguageStrings();
            this.tableProperties = TableFieldProperties == null ? null : TableFieldProperties.FirstOrDefault(x => string.Equals(x.TableName, TableName, StringComparison.OrdinalIgnoreCase));
            if (this.tableProperties == null)
            {
                MessageBox.Show(string.Format(Strings.EditLayoutForm_ManageTablesForm_Load_The_table__0__could_not_be_loaded__The_layout_editor_will_now_exit_, TableName), Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            layoutNameTextEdit.Text = LayoutName;
            DataTable previewTable = new DataTable(TableName);
            foreach (BRADEVIOWebFieldProperties field in this.tableProperties.Fields)
            {
                previewTable.Columns.Add(field.DisplayName);
            }
            if (this.tableProperties.LinkedToContacts) previewTable.Columns.Add(Constants.STR_CONTACT_LINK);
            if (this.tableProperties.LinkedToCompanies) previewTable.Columns.Add(Constants.STR_COMPANY_LINK);
            if (this.tableProperties.LinkedToGroups) previewTable.Columns.Add(Constants.STR_GROUP_LINK);
            if (this.tableProperties.LinkedToOpportunities) previewTable.Columns.Add(Constants.STR_OPPORTUNITY_LINK);
            dataLayoutControl1.DataSource = previewTable;
            dataLayoutControl1.RetrieveFields();
            this.LoadLayout();
            this.ReloadTableFields();
        }

        // Links to contacts and companies get their link editors, progress fields the percentage bar; the rest the default editor.
        private void OnFieldRetrieving(object sender, FieldRetrievingEventArgs e)
        {
            TableSchemaSettings tableSchemaSettings = _schema.GetSchemaSettingsByTableName(TableName);
            if (e.FieldName == Constants.STR_CONTACT_LINK)
            {
                e.EditorType = typeof(ucLinkToContacts);
            }
            else if (e.FieldName == Constants.STR_COMPANY_LINK)
            {
                e.EditorType = typeof(ucLinkToCompanies);
            }
            else if (tableSchemaSettings != null && tableSchemaSettings.ProgressFields.ContainsKey(e.FieldName))
            {
                e.EditorType = typeof(ucPercentageEdit);
            }
            else
            {
                return;
            }
            e.Handled = true;
        }

        private void LoadLayout()
        {
            if (string.IsNullOrEmpty(LayoutXML))
            {
                return;
            }
            string layoutFile = Path.GetTempFileName();
            try
            {
                File.WriteAllText(layoutFile, LayoutXML);
                dataLayoutControl1.RestoreLayoutFromXml(layoutFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.EditLayoutForm_LoadLayout_Error_while_loading_saved_layout_settings__ + ex.Message, Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                File.Delete(layoutFile);
            }
        }

        private void ReloadTableFields()
        {
            fieldsListBox.ItemCheck -= this.OnFieldChecked;
            fieldsListBox.Items.Clear();
            foreach (BaseLayoutItem item in dataLayoutControl1.Items)
            {
                fieldsListBox.Items.Add(item.Text, item.Visibility != LayoutVisibility.Never);
            }
            fieldsListBox.ItemCheck += this.OnFieldChecked;
        }

        private void OnFieldChecked(object sender, ItemCheckEventArgs e)
        {
            dataLayoutControl1.Items[e.Index].Visibility = e.NewValue == CheckState.Checked ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            string layoutName = layoutNameTextEdit.Text.Trim();
            if (layoutName.Length == 0)
            {
                MessageBox.Show(Strings.EditLayoutForm_simpleButton1_Click_Please_enter_a_valid_Layout_name_, Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A new name may not be one of the table's other layouts.
            TableSchemaSettings tableSchemaSettings = _schema.GetSchemaSettingsByTableName(TableName);
            bool isNewName = !IsEditing || !string.Equals(layoutName, LayoutName, StringComparison.OrdinalIgnoreCase);
            if (isNewName && tableSchemaSettings != null && tableSchemaSettings.Layouts.Any(x => string.Equals(x.Name, layoutName, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(Strings.EditLayoutForm_simpleButton1_Click_A_layout_with_the_same_name_already_exists_for_this_table__Please_choose_another_name_, Strings.ActPlugin_OnActLogon_Custom_Tables, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string layoutFile = Path.GetTempFileName();
            try
            {
                dataLayoutControl1.SaveLayoutToXml(layoutFile);
                LayoutXML = File.ReadAllText(layoutFile);
            }
            finally
            {
                File.Delete(layoutFile);
            }
            LayoutName = layoutName;
            this.DialogResult = DialogResult.OK;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.layoutNameLabel = new LabelControl();
            this.layoutNameTextEdit = new TextEdit();
            this.fieldsLabel = new LabelControl();
            this.fieldsListBox = new CheckedListBox();
            this.previewLabel = new LabelControl();
            this.dataLayoutControl1 = new DataLayoutControl();
            this.linkFieldLabel = new LabelControl();
            this.simpleButton1 = new SimpleButton();
            this.cancelButton = new SimpleButton();
            this.SuspendLayout();
            // layoutNameLabel
            this.layoutNameLabel.Location = new Point(12, 12);
            this.layoutNameLabel.Name = "layoutNameLabel";
            // layoutNameTextEdit
            this.layoutNameTextEdit.Location = new Point(12, 30);
            this.layoutNameTextEdit.Name = "layoutNameTextEdit";
            this.layoutNameTextEdit.Size = new Size(200, 20);
            this.layoutNameTextEdit.TabIndex = 0;
            // fieldsLabel
            this.fieldsLabel.Location = new Point(12, 62);
            this.fieldsLabel.Name = "fieldsLabel";
            // fieldsListBox
            this.fieldsListBox.CheckOnClick = true;
            this.fieldsListBox.Location = new Point(12, 80);
            this.fieldsListBox.Name = "fieldsListBox";
            this.fieldsListBox.Size = new Size(200, 300);
            this.fieldsListBox.TabIndex = 1;
            // previewLabel
            this.previewLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.previewLabel.Location = new Point(224, 12);
            this.previewLabel.Name = "previewLabel";
            this.previewLabel.Size = new Size(404, 40);
            // dataLayoutControl1
            this.dataLayoutControl1.BorderStyle = BorderStyle.FixedSingle;
            this.dataLayoutControl1.Location = new Point(224, 62);
            this.dataLayoutControl1.Name = "dataLayoutControl1";
            this.dataLayoutControl1.Size = new Size(404, 318);
            this.dataLayoutControl1.TabIndex = 2;
            this.dataLayoutControl1.FieldRetrieving += new FieldRetrievingEventHandler(this.OnFieldRetrieving);
            // linkFieldLabel
            this.linkFieldLabel.Location = new Point(12, 392);
            this.linkFieldLabel.Name = "linkFieldLabel";
            // simpleButton1
            this.simpleButton1.Location = new Point(472, 420);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(75, 23);
            this.simpleButton1.TabIndex = 3;
            this.simpleButton1.Text = "OK";
            this.simpleButton1.Click += new EventHandler(this.OnOkClick);
            // cancelButton
            this.cancelButton.Location = new Point(553, 420);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.OnCancelClick);
            // EditLayoutForm
            this.AcceptButton = this.simpleButton1;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(640, 455);
            this.Controls.Add(this.layoutNameLabel);
            this.Controls.Add(this.layoutNameTextEdit);
            this.Controls.Add(this.fieldsLabel);
            this.Controls.Add(this.fieldsListBox);
            this.Controls.Add(this.previewLabel);
            this.Controls.Add(this.dataLayoutControl1);
            this.Controls.Add(this.linkFieldLabel);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditLayoutForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
        }
    }
}
