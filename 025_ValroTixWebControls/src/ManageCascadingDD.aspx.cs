/*
 * Edits one cascading-dropdown rule for a custom table: a source picklist field, a target picklist
 * field, and, for each source value, which target values to show. Page_Load checks logon and admin
 * rights, reads the table name, mode and rule index from the request, and on a first load fills
 * both field combo boxes and seeds a session list of per-value settings. The list is empty for a
 * new rule and copied from the schema in edit mode. Each later request reloads that list,
 * cklbTargetValues_PreRender shows the stored choices for the selected source value, and
 * ASPxCallback1_Callback either records edits into the list or writes the rule into the schema and
 * saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Shared.Licensing;
using DevExpress.Web;
using Newtonsoft.Json;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Web.Shared;
using Act.Web.Framework;

namespace ValroTix.Web.Controls
{
    public partial class ManageCascadingDD : Act.Web.Framework.Page
    {
        private ActFramework framework;
        private TableManager tables;
        /// <summary>
        /// Name of the edited table from the request; every lookup compares it lower-cased.
        /// </summary>
        private string sTableName = "";
        private CustomTable table;
        /// <summary>
        /// True only when the request mode is exactly "edit" (case-sensitive); iDDIndex then picks
        /// the stored rule.
        /// </summary>
        private bool bEditMode;
        /// <summary>
        /// Stays -1 unless a field parameter is given; int.Parse throws FormatException on a
        /// non-numeric value.
        /// </summary>
        private int iDDIndex = -1;
        private TableSchemaSettings schema;
        /// <summary>
        /// Per-source-value settings, refreshed from the session on every load; the "edit" callback
        /// changes its entries in place and does not store the list back.
        /// </summary>
        private List<CascadeValueSettings> cascadeValues;

        ///<summary>
        ///Page initialization.
        ///</summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The null-conditional leaves the global theme null when the session holds no theme.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession[WebHandler.PAGETHEME]?.ToString();
        }

        /// <summary>
        /// Page load for the cascading dropdown editor.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Retrieve framework, table manager, name of table, and name of field from parameter lists
            framework = (ActFramework)this.ACTSessionManager.Framework;
            // Runs before any session or request data is read, so an unauthenticated request stops
            // here.
            if (framework == null || !framework.IsLoggedOn)
                throw new Exception("Not authenticated or invalid session.");

            // The table manager comes from the ASP.NET session and is used without a null check.
            tables = (TableManager)this.Session[WebHandler.SESSION_TABLES];
            if (!WebHelper.IsAdmin(framework, framework.LicenseManager))
                throw new Exception("Framework error occurred.");

            sTableName = Request[WebHandler.FIELDLIST_TABLE];
            bEditMode = Request[WebHandler.FIELDLIST_MODE] == "edit";
            String sFieldName = Request[WebHandler.FIELDLIST_FIELD];
            if (!String.IsNullOrEmpty(sFieldName))
                iDDIndex = int.Parse(sFieldName);

            //Search for selected target table object and descriptor
            table = tables.CustomTables.Where(t => t.Table.Name.ToLower() == sTableName.ToLower()).FirstOrDefault();
            // Settings for this table; in edit mode they hold the rule list indexed by iDDIndex.
            schema = tables.Schema.GetSchemaSettingsByTableName(sTableName);

            // Only the first GET seeds the combo boxes and the session list; postbacks and
            // callbacks work from control state and the session.
            if (!IsPostBack && !IsCallback)
            {
                LoadLanguageStrings();

                // A new rule starts empty; one entry per source picklist value is added further
                // down.
                if (!bEditMode)
                {
                    cascadeValues = new List<CascadeValueSettings>();
                    WebHelper.AddOrSetSessionVariable(this.ACTSessionManager.ACTSession, WebHandler.SESSION_CASCADING_VALUES_LIST, cascadeValues);
                }

                cbSourceField.Items.Clear();
                List<object> pickListFields = new List<object>();
                MutableEntityFieldDescriptor sourceFldDescriptor = null;
                MutableEntityFieldDescriptor targetFldDescriptor = null;
                foreach (CustomTable customTable in tables.CustomTables)
                {
                    // Only the table named in the request contributes fields.
                    if (customTable.Table.Name.ToLower() != sTableName.ToLower())
                        continue;

                    foreach (MutableEntityFieldDescriptor field in customTable.CustomFields)
                    {
                        // A field is offered only if its extended properties, matched by alias
                        // ignoring case, mark it as picklist-linked.
                        ExtendedFieldProperties fieldProperties = customTable.ExtendedFieldProperties.FirstOrDefault(p => p.FieldDescriptor.Alias != null && string.Equals(p.FieldDescriptor.Alias, field.Alias, StringComparison.CurrentCultureIgnoreCase));
                        if (fieldProperties == null || !fieldProperties.IsPickListLinked)
                            continue;

                        pickListFields.Add(field.DisplayName);
                        if (!bEditMode)
                            continue;

                        // Looked up for each listed field; an index past the end of the rule list
                        // throws ArgumentOutOfRangeException.
                        CascadingDropdownSettings cddSettings = schema.CascadingDropdownSettings[iDDIndex];
                        if (field.Alias.ToLower() == cddSettings.SourceFieldAlias.ToLower())
                            sourceFldDescriptor = field;
                        if (field.Alias.ToLower() == cddSettings.TargetFieldAlias.ToLower())
                            targetFldDescriptor = field;
                    }
                }
                // Ordinal sort puts uppercase before lowercase, e.g. "Zone" before "area".
                pickListFields.Sort((a, b) => string.Compare(a.ToString(), b.ToString(), StringComparison.Ordinal));
                // Both combos get the same list, so nothing here stops source and target from
                // being the same field.
                cbSourceField.Items.AddRange(pickListFields.ToArray());
                cbTargetField.Items.AddRange(pickListFields.ToArray());

                if (bEditMode)
                {
                    // If a stored alias no longer matches a picklist-linked field, its descriptor
                    // is still null here and this throws NullReferenceException.
                    cbSourceField.Text = sourceFldDescriptor.DisplayName;
                    cbTargetField.Text = targetFldDescriptor.DisplayName;

                    List<CascadeValueSettings> editValues = new List<CascadeValueSettings>();
                    foreach (CascadeValueSettings valueSettings in schema.CascadingDropdownSettings[iDDIndex].CascadeValueSettings)
                    {
                        // Each stored setting is copied so that callback edits change only the
                        // session list and leave the schema untouched until the save. ValuesList
                        // is copied as well, so changes to it do not reach the schema's list
                        // before the save.
                        CascadeValueSettings copy = new CascadeValueSettings();
                        editValues.Add(copy);
                        copy.SourceFieldValue = valueSettings.SourceFieldValue;
                        copy.DisplayAllValues = valueSettings.DisplayAllValues;
                        copy.DisplaySelectedValues = valueSettings.DisplaySelectedValues;
                        copy.ValuesList = valueSettings.ValuesList?.ToList();
                    }
                    WebHelper.AddOrSetSessionVariable(this.ACTSessionManager.ACTSession, WebHandler.SESSION_CASCADING_VALUES_LIST, editValues);
                }
            }

            cascadeValues = (List<CascadeValueSettings>)WebHelper.GetSessionVariable(this.ACTSessionManager.ACTSession, WebHandler.SESSION_CASCADING_VALUES_LIST);
            // Covers a session that expired or was cleared after a save.
            if (cascadeValues == null)
            {
                cascadeValues = new List<CascadeValueSettings>();
                WebHelper.AddOrSetSessionVariable(this.ACTSessionManager.ACTSession, WebHandler.SESSION_CASCADING_VALUES_LIST, cascadeValues);
            }

            // Value lists are built only once both fields are chosen.
            if (String.IsNullOrEmpty(cbSourceField.Text) || String.IsNullOrEmpty(cbTargetField.Text))
                return;

            // Filled only when empty, so items already held by the control are not added twice on
            // later requests.
            if (lbSourceField.Items.Count == 0)
            {
                lbSourceField.Items.Clear();
                // The source field is found by display name ignoring case, then its properties by
                // alias.
                MutableEntityFieldDescriptor srcField = table.CustomFields.FirstOrDefault(c => c.DisplayName.ToLower() == cbSourceField.Text.ToLower());
                ExtendedFieldProperties srcProperties = table.ExtendedFieldProperties.FirstOrDefault(f => f.FieldDescriptor.Alias != null && f.FieldDescriptor.Alias.ToLower() == srcField.Alias.ToLower());
                if (srcProperties != null)
                {
                    //Load Values list from source field
                    foreach (PickListItemValue value in srcProperties.PickListValues)
                    {
                        lbSourceField.Items.Add(new ListEditItem(value.Value.ToString()));
                        // In edit mode the copied entries are kept, so a source value added to the
                        // picklist after the save gets no entry.
                        if (!bEditMode)
                            cascadeValues.Add(new CascadeValueSettings { SourceFieldValue = value.Value.ToString() });
                    }
                    lbSourceField.Height = new System.Web.UI.WebControls.Unit("250px");
                }
            }

            if (cklbTargetValues.Items.Count == 0)
            {
                // Unlike the source lookup, this reads the selected item's text rather than the
                // combo's Text.
                MutableEntityFieldDescriptor targetField = table.CustomFields.FirstOrDefault(c => c.DisplayName.ToLower() == cbTargetField.SelectedItem.ToString().ToLower());
                ExtendedFieldProperties targetProperties = table.ExtendedFieldProperties.FirstOrDefault(f => f.FieldDescriptor.Alias != null && f.FieldDescriptor.Alias.ToLower() == targetField.Alias.ToLower());
                cklbTargetValues.Items.Clear();
                foreach (PickListItemValue value in targetProperties.PickListValues)
                {
                    string sValue = value.Value.ToString();
                    // Value and Text are the same string, which is what PreRender and the callback
                    // compare with ValuesList.
                    cklbTargetValues.Items.Add(new ListEditItem { Value = sValue, Text = sValue });
                }
            }
        }

        /// <summary>
        /// On each render, restores the radio buttons and check marks for the selected source
        /// value, so switching values shows that value's stored choices.
        /// </summary>
        protected void cklbTargetValues_PreRender(object sender, EventArgs e)
        {
            // Only checks that the session list exists; the entries come from the cascadeValues
            // field that Page_Load loaded.
            if (WebHelper.GetSessionVariable(this.ACTSessionManager.ACTSession, WebHandler.SESSION_CASCADING_VALUES_LIST) != null)
            {
                if (lbSourceField.SelectedItem != null)
                {
                    string sSource = this.lbSourceField.SelectedItem.Value.ToString();
                    CascadeValueSettings cValueSettings = cascadeValues.FirstOrDefault(x => x.SourceFieldValue == sSource);
                    if (cValueSettings != null)
                    {
                        rbDisplayAllValues.Checked = cValueSettings.DisplayAllValues;
                        rbDisplaySelectedValues.Checked = cValueSettings.DisplaySelectedValues;
                        foreach (ListEditItem li in cklbTargetValues.Items)
                        {
                            string s = li.Value.ToString();
                            // Case-sensitive exact match; a target value stored as "Red" does not
                            // tick an item "red".
                            if (cValueSettings.ValuesList.Contains(s))
                                li.Selected = true;
                            else
                                li.Selected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load language strings for this page.
        /// </summary>
        private void LoadLanguageStrings()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            Page.Title = ValroTix.Lang.Strings.ManageCascadingDropdownsForm_LoadLanguageStrings_Manage_Cascading_Dropdowns;
            spnConfirm.InnerText = Strings.CascadeEditorForm_LoadStrings_;
            lblTargetField.InnerText = Strings.CascadeEditorForm_LoadStrings_Select_target_field;
            lblSourceField.InnerText = Strings.CascadeEditorForm_LoadStrings_Select_source_field;
            pnlBasicSettings.HeaderText = Strings.CascadeEditorForm_LoadStrings_Source_Field;
            spnFinish.InnerText = Strings.CascadeEditorForm_LoadStrings_Cascading_dropdown_has_been_successfully_edited_;
            
            cbSourceField.ValidationSettings.RequiredField.ErrorText = Strings.ManageCascadingDD_LoadStrings_Source_Field_is_required;
            spnProgress.InnerText = Strings.CAPTION_PleaseWait;
            pnlProgress.HeaderText = Strings.ManageTableForm_LoadStrings_Processing_Table_Changes;
        }


        /// <summary>
        /// The parameter picks the action: "bonextpersonal" does nothing, "edit" updates one entry,
        /// anything else saves the rule.
        /// </summary>
        protected void ASPxCallback1_Callback(object sender, CallbackEventArgs e)
        {
            e.Result = "";

            // Page_Load has already run for this callback, which fills the value lists once both
            // fields are chosen.
            if (e.Parameter == "bonextpersonal")
            {
                return;
            }

            // Replaces the selected value's settings with the current radio buttons and ticked
            // items; nothing reaches the schema until the save.
            if (e.Parameter == "edit")
            {
                string sSource = this.lbSourceField.SelectedItem.Value.ToString();
                CascadeValueSettings cValueSettings = cascadeValues.FirstOrDefault(x => x.SourceFieldValue == sSource);
                cValueSettings.DisplayAllValues = rbDisplayAllValues.Checked;
                cValueSettings.DisplaySelectedValues = rbDisplaySelectedValues.Checked;
                cValueSettings.ValuesList.Clear();

                // Values are added in the order of the ticked indices; an empty selection leaves
                // ValuesList empty.
                foreach (int i in cklbTargetValues.SelectedIndices)
                {
                    string s = cklbTargetValues.Items[i].Value.ToString();
                    cValueSettings.ValuesList.Add(s);
                }
                return;
            }

            // Edit mode overwrites the existing rule at iDDIndex instead of adding one.
            if (bEditMode)
            {
                CascadingDropdownSettings currentTable = schema.CascadingDropdownSettings[iDDIndex];
                currentTable.SourceFieldAlias = table.CustomFields.FirstOrDefault(c => c.Alias != null && c.DisplayName.ToLower() == this.cbSourceField.Text.ToLower()).Alias;
                currentTable.TargetFieldAlias = table.CustomFields.FirstOrDefault(c => c.Alias != null && c.DisplayName.ToLower() == this.cbTargetField.Text.ToLower()).Alias;
                // The session list itself becomes the rule's list.
                currentTable.CascadeValueSettings = cascadeValues;
                tables.SaveSchema();
                // Clearing the entry makes the next first load seed a fresh list.
                WebHelper.AddOrSetSessionVariable(this.ACTSessionManager.ACTSession, WebHandler.SESSION_CASCADING_VALUES_LIST, null);
                return;
            }

            CascadingDropdownSettings cascadingDropdownSettings = new CascadingDropdownSettings();
            cascadingDropdownSettings.SourceFieldAlias = table.CustomFields
                .FirstOrDefault(c => c.Alias != null && c.DisplayName.ToLower() == this.cbSourceField.Text.ToLower()).Alias;
            cascadingDropdownSettings.TargetFieldAlias = table.CustomFields
                .FirstOrDefault(c => c.Alias != null && c.DisplayName.ToLower() == this.cbTargetField.Text.ToLower()).Alias.ToLower();
            cascadingDropdownSettings.CascadeValueSettings = cascadeValues;
            // A table with no rules yet gets its list created on the first save.
            if (schema.CascadingDropdownSettings == null)
            {
                schema.CascadingDropdownSettings = new List<CascadingDropdownSettings>();
            }
            // Appended at the end, so the new rule's index is the list count minus one.
            schema.CascadingDropdownSettings.Add(cascadingDropdownSettings);

            tables.SaveSchema();
            WebHelper.AddOrSetSessionVariable(this.ACTSessionManager.ACTSession, WebHandler.SESSION_CASCADING_VALUES_LIST, null);
        }
    }
}
