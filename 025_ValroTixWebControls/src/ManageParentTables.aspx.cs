/*
 * Runs a wizard page where an administrator links the table named in the TableName query value to
 * a parent table and picks the child field that holds parent record IDs. Page_Load calls
 * InitializeVariables on every request, and only on the first GET fills the combo boxes and
 * localized texts. The ASPxCallback1 callback then writes that choice into the session's
 * TableManager schema and saves it. The hidden hdnTableName field carries the child table name,
 * and the callback reads the parent and link field from the combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Database;
using Act.Web.Framework;
using DevExpress.Web;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Web.Shared;
using ActFramework = Act.Framework.ActFramework;

namespace ValroTix.Web.Controls
{
    public partial class ManageParentTables : Page
    {
        /// <summary>
        /// Taken from session state on each request; the list filling and the callback both read
        /// and change its schema through this instance.
        /// </summary>
        private TableManager _tableManager;

        private ActFramework _framework;

        /// <summary>
        /// True only when the Mode query value is exactly "Edit", which is a case-sensitive match.
        /// </summary>
        private bool _isRelationEditMode;

        protected void Page_PreInit(object a, EventArgs b)
        {
            // With no CurrentTheme in the session the null-conditional yields null for the global
            // theme.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["CurrentTheme"]?.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before the control setup below, which depends on _tableManager and
            // hdnTableName being set.
            InitializeVariables();

            // Postbacks and callbacks skip this block, so the combo boxes keep the items and
            // values posted back from the first render.
            if (Page.IsPostBack == false && Page.IsCallback == false)

            {
                InitializeControls();

                LoadStrings();

                // cbLinkField is filled from the current schema on the first GET only and keeps
                // its items and selection from the view state afterwards.
                LoadLinkFields();
            }
        }

        private void LoadStrings()
        {
            // lang

            var languageSelector = LanguageSelector.GetInstance();

            // The culture is set before any Strings resource is read, so every text below resolves
            // in that language.
            languageSelector.SetCurrentCulture();

            //pnlParentTableSettings

            pnlParentTableSettings.HeaderText = Strings.LinkEditorForm_LoadStrings_Parent_Table_Settings;

            spnSelectParentTbl.InnerText = Strings.ManageParentTables_LoadStrings_Select_Parent_Table;

            cbParentTable.ErrorText = Strings.ManageParentTables_LoadStrings_Parent_table_is_required;

            btnNextPersonal.Text = Strings.ManageParentTables_LoadStrings_Next;

            //pnlProgress

            pnlProgress.HeaderText = Strings.ManageTableForm_LoadStrings_Processing_Table_Changes;

            spnProgress.InnerText =
                Strings.ManageParentTables_LoadStrings_The_parent_table_link_is_being_created__Please_wait___;

            btnBackProgress.Text = Strings.ManageParentTables_LoadStrings_Back;

            btnNextProgress.Text = Strings.ManageParentTables_LoadStrings_Next;

            //pnlLinkField

            ASPxRoundPanel2.HeaderText = Strings.LinkEditorForm_LoadStrings_Table_Links;

            spnSelectLinkField.InnerText = Strings.ManageParentTables_LoadStrings_Select_Link_Field;

            pLink1.InnerText =
                Strings
                    .ManageParentTables_LoadStrings_The_Link_field_must_be_a_character_field_with_a_length_of_at_least_36_characters;

            pLink2.InnerText =
                Strings
                    .ManageParentTables_LoadStrings_The_Link_field_is_used_to_store_the_unique_IDs_of_records_from_the_parent_table_and_must_not_be_modified_manually_;

            btnBackLinkField.Text = Strings.ManageParentTables_LoadStrings_Back;

            btnNextPersonal2.Text = Strings.ManageParentTables_LoadStrings_Next;

            //panelConfirm

            ASPxRoundPanel1.HeaderText = Strings.InputBoxForm_InputBoxForm_Load_Confirmattion;

            spnConfirm.InnerText =
                Strings
                    .ManageParentTables_LoadStrings_All_necessary_information_about_the_parent_table_has_been_collected__Please_press_the__Next__button_to_edit_this_link_;

            btnBack2.Text = Strings.ManageParentTables_LoadStrings_Back;

            btnNextPersonalConfirm.Text = Strings.ManageParentTables_LoadStrings_Next;

            //pnlFinish

            pnlFinish.HeaderText = Strings.LinkEditorForm_LoadStrings_Table_Links;

            spnEditComplete.InnerText =
                Strings.ManageFieldForm_LoadStrings_The_field_was_updated_successfully__Your_database_is_now_unlocked_;

            spnFinish.InnerText = Strings.ManageParentTables_LoadStrings_To_close_this_wizard__click_Finish_;

            btnFinish.Text = Strings.ManageParentTables_LoadStrings_Finish;
        }

        private void LoadLinkFields()
        {
            cbLinkField.Items.Clear();

            // The table is matched case-insensitively against hdnTableName, so "Orders" and
            // "orders" are the same table.
            CustomTable customTable = _tableManager.CustomTables
                .FirstOrDefault(a => a.Table.Name.ToLower() == hdnTableName.Value.ToLower());

            // Only writable character fields of length 36 or more are offered; for example, a
            // character field of length 50 is listed and one of length 30 is skipped.
            foreach (FieldDescriptor fieldDescriptor in _tableManager.ActFwk.Fields.GetFields(customTable.Table))

            {
                if (fieldDescriptor.IsReadOnly)

                    continue;

                if (fieldDescriptor.FieldDataType != FieldDataType.Character)

                    continue;

                if (((LengthAttribute)fieldDescriptor.Attributes[FieldProperty.Length]).Length < 36) continue;



                var fd = fieldDescriptor;



                // The item text is the custom field's alias, not the column name, and the callback
                // later stores that alias as the link's FieldName.
                var mutableEntityFieldDescriptor = customTable.CustomFields.Where(x =>
                    x.ColumnName.ToLower() == fd.ColumnName.ToLower()).FirstOrDefault();

                cbLinkField.Items.Add(mutableEntityFieldDescriptor.Alias);
            }
        }

        private void InitializeVariables()
        {
            _framework = (ActFramework)ACTSessionManager.Framework;

            string selectedParentTable = Request["TableName"];
            // The hidden field is overwritten from the query string on every request, postbacks
            // included.
            hdnTableName.Value = selectedParentTable;

            // Non-admin users get an exception before any session or schema data is touched.
            if (!WebHelper.IsAdmin(_framework, _framework.LicenseManager))

            {
                throw new Exception(Strings.ManageParentTables_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_);
            }

            _isRelationEditMode = Request["Mode"] == "Edit";

            _tableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];
        }

        private void InitializeControls()

        {
            cbParentTable.Items.Clear();

            List<CustomTable> tables = _tableManager.CustomTables;

            // The ordinal sort puts uppercase before lowercase, so "Zeta" comes before "alpha".
            tables.Sort((a, b) => string.Compare(a.Table.Name, b.Table.Name, StringComparison.Ordinal));



            foreach (CustomTable tbl in _tableManager.CustomTables)

            {
                // A table cannot be offered as its own parent.
                if (tbl.Table.Name.ToLower() == hdnTableName.Value.ToLower())

                    continue;



                TableSchemaSettings tst =
                    (TableSchemaSettings)_tableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);

                // Tables already registered as parents of this table are left out, so a parent can
                // only be added once.
                if (tst != null && tst.GetParentSettingsByTableName(tbl.Table.Name) != null)

                    continue;



                cbParentTable.Items.Add(tbl.Table.Name);
            }



            if (_isRelationEditMode)

            {
                // Index picks the entry in ParentTables; a missing or non-numeric value makes
                // Int32.Parse throw.
                int ind = Int32.Parse(Request["Index"]);

                TableSchemaSettings parentTableSettings =
                    (TableSchemaSettings)_tableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);

                // The text is set directly because the loop above left existing parents out of the
                // items.
                cbParentTable.Text = parentTableSettings.ParentTables[ind].ParentTableName;

                cbLinkField.Text = parentTableSettings.ParentTables[ind].FieldName;

                // The parent cannot be changed while editing, so only the link field can differ.
                cbParentTable.Enabled = false;
            }
        }

        protected void ASPxCallback1_Callback(object source, CallbackEventArgs e)
        {
            // An empty result means success; any non-empty result carries exception text back to
            // the client.
            e.Result = "";

            try
            {
                // Any parameter other than "Save" returns at once with an empty result and changes nothing.
                if (e.Parameter != "Save")
                {
                    return;
                }

                TableSchemaSettings tableSettings =
                    (TableSchemaSettings)_tableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);

                // A child table with no settings yet gets new ones, with its display name set to
                // its table name.
                if (tableSettings == null)
                {
                    tableSettings = new TableSchemaSettings();

                    tableSettings.TableName = hdnTableName.Value;

                    tableSettings.TableDisplayName = hdnTableName.Value;

                    _tableManager.Schema.TableSchemaSettings.Add(tableSettings);
                }



                ParentTableLinkSettings parentSettings =
                    (ParentTableLinkSettings)tableSettings.GetParentSettingsByTableName(cbParentTable.Text);

                // Together with the lookup above this updates an existing link to the same parent
                // or appends a new one, so no duplicate parent entries arise.
                if (parentSettings == null)

                {
                    //add

                    parentSettings = new ParentTableLinkSettings();

                    parentSettings.ParentTableName = cbParentTable.Text;

                    tableSettings.ParentTables.Add(parentSettings);
                }



                // FieldName is overwritten in both the add and the edit case.
                parentSettings.FieldName = cbLinkField.Text;



                TableSchemaSettings parentTableSettings =
                    (TableSchemaSettings)_tableManager.Schema.GetSchemaSettingsByTableName(cbParentTable.Text);

                // Only a parent that already has settings and no child to display is changed, so
                // the first child linked to it stays its display child.
                if (parentTableSettings != null && string.IsNullOrEmpty(parentTableSettings.ChildTableToDisplay))

                {
                    parentTableSettings.ChildTableToDisplay = hdnTableName.Value;
                }



                // All changes were made in memory first; this single save persists them together.
                _tableManager.SaveSchema();

                e.Result = "";
            }

            catch (Exception ex)
            {
                // The full exception text, stack trace included, is returned as the callback
                // result.
                e.Result = ex.ToString();
            }
        }
    }
}
