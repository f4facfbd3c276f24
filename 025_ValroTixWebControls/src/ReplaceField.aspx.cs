/*
 * Lets a user pick an editable text-type field of a custom table and a value, then writes that
 * value into the field on a set of records named by GUIDs in a callback parameter. On every load,
 * the table name from the request selects the table definition and schema settings from a
 * TableManager kept in session. On the first load the labels and the field list are filled.
 * Choosing a field refills the value combo with picklist items, or with a fixed two-entry list for
 * yes/no fields. The callback extracts the IDs, fetches the records and passes each one to
 * SetFieldValue, which converts the text by field type and saves the record; failures are logged
 * and not rethrown.
 */
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Shared.Collections;
using DevExpress.Web;
using System;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Utilities;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Act.Framework.MutableEntities;
using System.Web;

namespace ValroTix.Web.Controls {
    using Logger = ValroTix.Utilities.Logger;
    public class ReplaceField : Act.Web.Framework.Page {

        /// <summary>
        /// Read from session under VAR_TABLEMANAGER by LoadDropDowns and again by
        /// callbackPerformTask, so it is set freshly in each request rather than kept on the page
        /// instance.
        /// </summary>
        private TableManager dsFun;
        private ActFramework framework;

        string sTableName = "";
        string sPageSize = "";
        /// <summary>
        /// Null when no custom table matches the requested name; later member access would then
        /// throw a NullReferenceException.
        /// </summary>
        CustomTable customTable;
        TableSchemaSettings fieldSchema;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hdnTableName;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel;
        protected ASPxRoundPanel gbHeader;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFieldName;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblValue;
        protected ASPxComboBox cbFieldName;
        protected ASPxComboBox cbValue;
        protected ASPxButton btnApply;
        protected ASPxButton btnNo;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblPleaseWait;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblComplete;
        protected ASPxButton btnClose;

        /// <summary>
        /// Theme defined on the aspx page is usually ignored by predefined controls by DevExpress. Thus, we need to set manually
        /// </summary>
        protected void Page_PreInit(object a, EventArgs b) {
            // The null-conditional yields null when the session holds no theme.
            DevExpress.Web.ASPxWebControl.GlobalTheme = this.ACTSessionManager.ACTSession["SelectedTheme"]?.ToString();
        }

        /// <summary>
        /// Initializes the names of the fields in the combobox and the value in case the field is a Picklist
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            
            framework = (ActFramework)ACTSessionManager.Framework;

            // Copied on every request, postbacks included.
            hdnTableName.Value = Request[Strings.strTableName];

            // A missing framework and a logged-off session both raise the same invalid-session
            // exception.
            if (framework != null) {
                if (false == framework.IsLoggedOn) {
                    throw new Exception(Strings.Err_InvalidSession);
                }
                else {
                    // Runs before the IsPostBack check so customTable and fieldSchema are set on
                    // postbacks too, which cbFieldName_ValueChanged and LoadFieldNames depend on.
                    LoadDropDowns();
                    if (!IsPostBack) {

                        this.Title = ValroTix.Lang.Strings.ReplaceFieldForm_LoadStrings_Replace_Field;
                        LoadStrings();
                        LoadFieldNames();
                    }
                }
            } else {
                throw new Exception(Strings.Err_InvalidSession);
            }
        }

        private void LoadDropDowns() {

            // If the request has no table name, the ToLower call below throws.
            string sTableName = Request[Strings.strTableName];

            dsFun = (TableManager)Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];
            // Compares lowercased names, so "Orders" matches a table named "ORDERS".
            customTable = dsFun.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == sTableName.ToLower());

            fieldSchema = dsFun.Schema.GetSchemaSettingsByTableName(sTableName);

            gbHeader.HeaderText = ValroTix.Lang.Strings.ValroTixCustomTableGridView_LoadStrings_Replace_field_values;
        }

        /// <summary>
        /// Populates the list of values for the selected field
        /// </summary>
        protected void cbFieldName_ValueChanged(object a, EventArgs b) {

            string fieldName;
            Act.Framework.MutableEntities.MutableEntityFieldDescriptor field;
            ExtendedFieldProperties properties;
            Act.Framework.Database.FieldDataType fieldName_datatype;

            fieldName = cbFieldName.Text;
            field = customTable.CustomFields.FirstOrDefault(x => x.DisplayName == fieldName);

            // Text that names no custom field, such as an empty selection, leaves the value list
            // as it was.
            if (null == field)
                return;

            cbValue.Items.Clear();

            // Defaults to free-text entry; only the YesNo case below limits the user to listed
            // items.
            cbValue.DropDownStyle = DropDownStyle.DropDown;

            fieldName_datatype = field.ACTFieldType;

            // Types not listed here, such as Memo, end with an empty list that still accepts typed
            // text.
            switch (fieldName_datatype) {
                case FieldDataType.YesNo:
                    cbValue.DropDownStyle = DropDownStyle.DropDownList;
                    // The two choices are resource strings looked up by index; SetFieldValue
                    // compares against its own set of resource strings when saving.
                    cbValue.Items.Add(ResourceLookup.ResourceStrings.idw(316));
                    cbValue.Items.Add(ResourceLookup.ResourceStrings.idw(328));
                    break;

                case FieldDataType.Character:
                case FieldDataType.Email:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Phone:
                case FieldDataType.Uppercase:
                    // Extended properties are matched by alias, not display name; a field without
                    // properties or without a linked picklist gets no items.
                    properties = customTable.ExtendedFieldProperties
                                .Where(x => x.FieldDescriptor.Alias == field.Alias)
                                .FirstOrDefault();
                    if (null != properties) {
                        if (properties.IsPickListLinked) {
                            foreach (PickListItemValue item in properties.PickListValues) {
                                cbValue.Items.Add(item.Value.ToString(), item.Value.ToString());
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Populates the list of our custom fields in a dropdownbox
        /// </summary>
        private void LoadFieldNames() {

            // Alphabetical by display name, so the combo lists fields in that order.
            customTable.CustomFields.Sort((MutableEntityFieldDescriptor a, MutableEntityFieldDescriptor b) => a.DisplayName.CompareTo(b.DisplayName));

            foreach (MutableEntityFieldDescriptor field in customTable.CustomFields) {
                if (field.IsReadOnly)
                    continue;

                // Only these seven text-like types are offered; read-only fields were already
                // skipped.
                if (field.ACTFieldType != Act.Framework.Database.FieldDataType.Character
                    && field.ACTFieldType != Act.Framework.Database.FieldDataType.Uppercase
                    && field.ACTFieldType != Act.Framework.Database.FieldDataType.Email
                    && field.ACTFieldType != Act.Framework.Database.FieldDataType.InitialCaps
                    && field.ACTFieldType != Act.Framework.Database.FieldDataType.Memo
                    && field.ACTFieldType != Act.Framework.Database.FieldDataType.Lowercase
                    && field.ACTFieldType != Act.Framework.Database.FieldDataType.Phone)
                    continue;

                // Memo fields registered as picture fields in the schema (keyed by display name)
                // are excluded.
                if (field.ACTFieldType == Act.Framework.Database.FieldDataType.Memo && fieldSchema.PictureFields.ContainsKey(field.DisplayName))
                    continue;

                cbFieldName.Items.Add(field.DisplayName, field.DisplayName);

            }

            // With no eligible fields the combo stays empty and unselected.
            if (cbFieldName.Items.Count > 0)
                cbFieldName.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the localized strings
        /// </summary>
        private void LoadStrings() {
            // Sets the culture before any localized string is read, so the labels come out in the
            // selected language.
            LanguageSelector.GetInstance().SetCurrentCulture();
            lblFieldName.InnerText = ValroTix.Lang.Strings.AddQueryFieldForm_AddQueryFieldForm_Load_Field_Name_;
            lblValue.InnerText = ValroTix.Lang.Strings.AppendFieldForm_LoadStrings_Value;
            btnApply.Text = ValroTix.Lang.Strings.WCAPTIONS_Apply;
            btnNo.Text = ValroTix.Lang.Strings.WCAPTION_Close;
            btnClose.Text = ValroTix.Lang.Strings.WCAPTION_Close;
            // The middle piece is a resource string looked up by index, placed between the two
            // localized phrases.
            lblPleaseWait.InnerText = ValroTix.Lang.Strings.CAPTION_PleaseWait + ResourceLookup.ResourceStrings.idw(976) + ValroTix.Lang.Strings.ManageFieldForm_LoadStrings_Updating_field___;
            lblComplete.InnerText = ValroTix.Lang.Strings.CopyFieldForm_btnApply_Click_Records_updated_successfully_;
        }

        // <summary>
        ///  Collects the record IDs found in the string passed
        /// </summary>
        private static List<Guid> GetIDsFromList(object structString) {
            // Unanchored 8-4-4-4-12 hex pattern, so IDs may be separated by any text; "id1,id2" in
            // GUID form yields two matches.
            string structPattern = @"([A-Fa-f0-9]{8})-([A-Fa-f0-9]{4})-([A-Fa-f0-9]{4})-([A-Fa-f0-9]{4})-([A-Fa-f0-9]{12})";

            // A non-string parameter fails the cast and a null one makes Regex.Matches throw; both
            // reach the outer catch in callbackPerformTask.
            MatchCollection matches = Regex.Matches((string)structString, structPattern);

            List<Guid> collectedValues = new List<Guid>();

            // Collect the values from each match and add them to the list.
            foreach (Match match in matches) {
                Guid idItem;

                // Duplicate IDs in the input are kept as separate entries.
                if (Guid.TryParse(match.Value, out idItem)) {
                    collectedValues.Add(idItem);
                }
            }

            return collectedValues;
        }

        /// <summary>
        /// Applies the chosen value to every record whose ID appears in e.Parameter, using the
        /// posted texts of cbFieldName and cbValue and the framework set by Page_Load in the same
        /// request.
        /// </summary>
        protected void callbackPerformTask(object sender, CallbackEventArgs e) {
            try {

                string sTableName = Request[Strings.strTableName];

                dsFun = (TableManager)Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];
                customTable = dsFun.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == sTableName.ToLower());

                List<Guid> recordIDs;
                CustomEntityList<CustomSubEntity> customEntityRecords;
                MutableEntityFieldDescriptor field;

                recordIDs = GetIDsFromList(e.Parameter);
                customEntityRecords = framework.CustomEntities
                                                    .GetSubEntityManager<CustomSubEntity>(customTable.Table)
                                                    .GetCustomEntitiesByID(new SortCriteria[] { }, recordIDs.ToArray());

                // If the posted name matches no field, field is null and each SetFieldValue call
                // throws; that error is caught and logged per record.
                field = customTable.CustomFields.FirstOrDefault(x => x.DisplayName == cbFieldName.Text);

                foreach (CustomSubEntity record in customEntityRecords) {

                    // The per-record catch lets one failed conversion or save skip only that
                    // record while the rest are still processed.
                    try {
                        SetFieldValue(cbValue.Text, field, record);
                    }
                    catch (Exception ex) {
                        Logger.GetInstance.Log(Strings.Update_Progress + ex.Message, Utilities.LogLevel.ERROR);
                    }

                }

            }
            catch (Exception ex) {
                // Errors outside the loop, such as a missing table or bad parameter, are only
                // logged; the handler sets nothing on e to report them.
                Logger.GetInstance.Log(ex.Message, Utilities.LogLevel.ERROR);
            }
        }

        /// <summary>
        /// Sets the value of a field. Handles the datatype conversion
        /// </summary>
        private void SetFieldValue(string v, MutableEntityFieldDescriptor field,  CustomSubEntity record) {
            decimal dVal;
            int iVal;
            DateTime dtVal;

            switch (field.ACTFieldType) {
                case FieldDataType.YesNo:
                    // True when the uppercased input equals either of two resource strings or the
                    // raw input equals a third; anything else, empty included, stores false.
                    if (v.ToUpper().Equals(ResourceLookup.ResourceStrings.idw(1258))
                        || v.ToUpper().Equals(ResourceLookup.ResourceStrings.idw(1268))
                        || v.Equals(ResourceLookup.ResourceStrings.idw(1280))) {
                        field.SetValue(record, true);
                    } else {
                        field.SetValue(record, false);
                    }
                    break;

                case FieldDataType.Number:
                    Logger.GetInstance.Log(Strings.Update_InvalidFieldType + field.DisplayName);
                    // Empty input clears the field; "42" stores 42, while "4.5" makes
                    // Convert.ToInt32 throw a FormatException, caught by the caller's per-record
                    // catch.
                    if (string.IsNullOrEmpty(v)) {
                        field.SetValue(record, null);
                    } else {
                        iVal = Convert.ToInt32(v);
                        field.SetValue(record, iVal);
                    }
                    break;

                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                    Logger.GetInstance.Log(Strings.Update_InvalidFieldType + field.DisplayName);
                    if (string.IsNullOrEmpty(v)) {
                        field.SetValue(record, null);
                    } else {
                        // Convert.ToDecimal parses with the current culture, so the decimal
                        // separator follows the culture set for the thread.
                        dVal = Convert.ToDecimal(v);
                        field.SetValue(record, dVal);
                    }
                    break;

                case FieldDataType.Character:
                case FieldDataType.Email:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Memo:
                case FieldDataType.Phone:
                case FieldDataType.Uppercase:
                case FieldDataType.URL:
                    Logger.GetInstance.Log(Strings.Update_InvalidFieldType + field.DisplayName);
                    // Text is stored as typed, with no case conversion for the Uppercase,
                    // Lowercase or InitialCaps types.
                    field.SetValue(record, v);
                    break;

                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.Time:
                case FieldDataType.AnnualEvent:
                    Logger.GetInstance.Log(Strings.Update_InvalidFieldType + field.DisplayName);
                    if (string.IsNullOrEmpty(v)) {
                        field.SetValue(record, null);
                    } else {
                        // DateTime.Parse also follows the current culture; unparsable text throws
                        // and that record is skipped by the caller's catch.
                        dtVal = DateTime.Parse(v);
                        field.SetValue(record, dtVal);
                    }
                    break;

                // Other field types set nothing, but the record is still saved below.
                default:
                    break;
            }

            // Saves after every branch, so each record gets one Update call per invocation.
            record.Update();

        }
    }
}
