/*
 * Appends a user-entered value to one chosen field across a set of records of a custom table,
 * picking the table from the request's Table parameter and the table data from a TableManager held
 * in session. On first load it fills the field list and localized captions. Changing the field
 * rebuilds the value choices. A client callback sends the record IDs as text, and each record's
 * current value has the new text added to its end before it is saved. Page_Load and the callback
 * each resolve the table again, because nothing is kept on the page object between requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI.WebControls;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Utilities;
using DevExpress.Web.ASPxHtmlEditor;
using DevExpress.Web;
using System.Text.RegularExpressions;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using System.Linq;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public partial class AppendField : Act.Web.Framework.Page
    {
        /// <summary>
        /// Read from session by LoadTables and again by the callback; it is not created here.
        /// </summary>
        TableManager mobjTableManager;
        ActFramework mobjFramework;
        string msTable = "";
        string msTableCaption = "";
        private CustomTable moTable;
        private TableSchemaSettings moTableSchema;

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The null-conditional call leaves the theme null when the session has no "Theme"
            // entry.
            DevExpress.Web.ASPxWebControl.GlobalTheme = this.ACTSessionManager.ACTSession["Theme"]?.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.mobjFramework = (ActFramework)this.ACTSessionManager.Framework;
            // Copies the table name into a hidden field so the page markup can read it.
            this.hdnTableName.Value = this.Request["Table"];

            // Checked before LoadTables, so table lookups only run for a logged-on framework.
            if (this.mobjFramework == null || !this.mobjFramework.IsLoggedOn)
                throw new Exception("Page Postback, but user not logged on.");

            // Runs on every request, including postbacks, because the cbFieldName_ValueChanged
            // handler needs moTable.
            this.LoadTables();

            // Combo items and captions are filled only on the first request and are carried into
            // postbacks by the controls' own state.
            if (this.IsPostBack) return;

            this.LoadStrings();

            this.LoadAppendFields();
        }

        private void LoadTables()
        {
            // Expects both the query string Table value and the session TableManager. With a null
            // table name the ToLower call throws.
            var sTableName = this.Request["Table"];
            this.mobjTableManager = (TableManager)this.Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];
            moTableSchema = mobjTableManager.Schema.GetSchemaSettingsByTableName(sTableName);
            // The name match ignores case, so "Tickets" finds a table named "tickets".
            moTable = mobjTableManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == sTableName.ToLower());
        }

        protected void cbFieldName_ValueChanged(object sender, EventArgs e)
        {
            ExtendedFieldProperties efp = null;
            // The field is looked up by the caption shown in cbFieldName. When nothing matches,
            // the value list is left as it was.
            var field = moTable.CustomFields.FirstOrDefault(x => x.DisplayName == this.cbFieldName.Text);
            if (field == null) return;

            this.cbValue.Items.Clear();
            // Free text entry is the default. Only the YesNo case switches to a fixed list.
            this.cbValue.DropDownStyle = DropDownStyle.DropDown;

            switch (field.ACTFieldType)
            {
                case FieldDataType.YesNo:
                    this.cbValue.DropDownStyle = DropDownStyle.DropDownList;
                    this.cbValue.Items.Add("Yes");
                    this.cbValue.Items.Add("No");
                    break;
                case FieldDataType.Character:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Uppercase:
                case FieldDataType.Phone:
                case FieldDataType.Email:
                    // Pick-list values are offered only for text-like fields whose extended
                    // properties link them to a pick list. Other types get an empty list that
                    // still allows typing.
                    efp = moTable.ExtendedFieldProperties.FirstOrDefault(x => x.FieldDescriptor.Alias == field.Alias);
                    if (efp != null && efp.IsPickListLinked)
                    {
                        foreach (var val in efp.PickListValues)
                        {
                            this.cbValue.Items.Add(val.Value.ToString(), val.Value.ToString());
                        }
                    }
                    break;
            }
        }

        private void LoadAppendFields()
        {
            // Compares display names with culture-aware string comparison, and the list is sorted
            // in place.
            Comparison<MutableEntityFieldDescriptor> comparison = delegate (MutableEntityFieldDescriptor a, MutableEntityFieldDescriptor b) { return a.DisplayName.CompareTo(b.DisplayName); };
            moTable.CustomFields.Sort(comparison);

            foreach (var field in moTable.CustomFields)
            {
                // Keeps only writable text-like fields: character variants, memo, phone and email.
                // Every other type skips to the next field.
                if (field.IsReadOnly) continue;
                switch (field.ACTFieldType)
                {
                    case FieldDataType.Character:
                    case FieldDataType.InitialCaps:
                    case FieldDataType.Lowercase:
                    case FieldDataType.Uppercase:
                    case FieldDataType.Memo:
                    case FieldDataType.Phone:
                    case FieldDataType.Email:
                        break;
                    default:
                        continue;
                }
                // Memo fields registered as picture fields in the schema are left out by display
                // name.
                if (field.ACTFieldType == FieldDataType.Memo && moTableSchema.PictureFields.ContainsKey(field.DisplayName)) continue;
                this.cbFieldName.Items.Add(field.DisplayName, field.DisplayName);
            }

            if (this.cbFieldName.Items.Count > 0)
            {
                // Preselects the first field alphabetically so the combo never starts empty when
                // at least one field qualifies.
                this.cbFieldName.SelectedIndex = 0;
            }
        }

        private void LoadStrings()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            Page.Title = Strings.AppendFieldForm_LoadStrings_Append_Field;
            this.gbHeader.HeaderText = Strings.AppendFieldForm_LoadStrings_Append_Field;
            this.btnApply.Text = Strings.WCAPTIONS_Apply;
            this.lblNote.InnerText = Strings.AppendFieldForm_LoadStrings_Note__If_you;
            this.lblFieldName.InnerText = Strings.AddQueryFieldForm_AddQueryFieldForm_Load_Field_Name_;
            this.lblValue.InnerText = Strings.AppendFieldForm_LoadStrings_Value;
            this.btnClose.Text = Strings.WCAPTION_Close;
            this.btnNo.Text = Strings.WCAPTION_Close;
            this.lblPleaseWait.InnerText = Strings.CAPTION_PleaseWait + " " + Strings.ManageFieldForm_LoadStrings_Updating_field___;
            this.lblComplete.InnerText = Strings.CopyFieldForm_btnApply_Click_Records_updated_successfully_;
        }

        private static List<Guid> GetGuidsFromString(object str)
        {
            // Matches GUIDs with optional braces, so "{…},…" parameter text yields one match per
            // GUID. A match with only one brace fails TryParse and is dropped.
            string pattern = @"{?[0-9a-fA-F]{8}-([0-9a-fA-F]{4}-){3}[0-9a-fA-F]{12}}?";

            // The parameter is cast to string, so a non-string parameter throws and is caught by
            // the callback's outer handler.
            MatchCollection matches = Regex.Matches((string)str, pattern);

            List<Guid> result = new List<Guid>();
            foreach (Match match in matches)
            {
                Guid tmpGuid;
                if (Guid.TryParse(match.Value, out tmpGuid))
                    result.Add(tmpGuid);
            }

            return result;
        }

        protected void callbackPerformTask(object sender, DevExpress.Web.CallbackEventArgs e)
        {
            try
            {
                var sTableName = this.Request["Table"];
                this.mobjTableManager = (TableManager)this.Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];

                // A callback request does not use Page_Load's result, so it resolves the table
                // again from the session and query string.
                moTable = this.mobjTableManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == sTableName.ToLower());

                var IDs = GetGuidsFromString(e.Parameter);

                // Fetches only the records whose IDs were parsed, with no sort order.
                var oEntities = this.mobjFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(this.moTable.Table)
                    .GetCustomEntitiesByID(new SortCriteria[0], IDs.ToArray());

                // The target field is taken from the combo text posted with the callback.
                var col = moTable.CustomFields.FirstOrDefault(c => c.DisplayName == this.cbFieldName.Text);
                foreach (var item in oEntities)
                {
                    try
                    {
                        var newValue = this.cbValue.Text;
                        // Each record is appended and saved on its own, so one failure does not
                        // stop the rest.
                        SetValue(newValue, col, item);
                    }
                    catch (Exception ex)
                    {
                        Logger.GetInstance.Log("Error Performing Append Item (No problem, Contiune)" + " Error: " + ex.Message, LogLevel.Fatal);
                    }
                }
            }
            catch (Exception exx)
            {
                Logger.GetInstance.Log(exx.Message, LogLevel.Fatal);
            }
        }

        private void SetValue(string newValue, MutableEntityFieldDescriptor col, CustomSubEntity item)
        {
            // The result is the current value as text followed by the entered text. For example,
            // "ABC" plus "-1" gives "ABC-1", and a null current value gives just the entered text.
            var currentValue = col.GetValue(item);
            newValue = (currentValue?.ToString() ?? "") + newValue;

            switch (col.ACTFieldType)
            {
                case FieldDataType.YesNo:
                    // Only "true" or "yes" in any case, or exactly "1", sets true. Any other
                    // combined text sets false.
                    if (newValue.ToUpper().Equals("TRUE") || newValue.ToUpper().Equals("YES") || newValue.Equals("1"))
                        col.SetValue(item, true);
                    else
                        col.SetValue(item, false);
                    break;
                case FieldDataType.Character:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Uppercase:
                case FieldDataType.Memo:
                case FieldDataType.Phone:
                case FieldDataType.Email:
                case FieldDataType.URL:
                    Logger.GetInstance.Log("Updating field: " + col.DisplayName);
                    col.SetValue(item, newValue);
                    break;
                case FieldDataType.Number:
                    {
                        // The combined digits are parsed, so a current value of 12 with "3"
                        // entered gives 123. Text that is not numeric throws FormatException,
                        // which the caller logs.
                        int value = Convert.ToInt32(newValue);
                        Logger.GetInstance.Log("Updating field: " + col.DisplayName);
                        col.SetValue(item, value);
                        break;
                    }
                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                    {
                        // Same concatenate-then-parse rule as Number. For example, 1.5 with "0"
                        // entered gives 1.50.
                        decimal value = Convert.ToDecimal(newValue);
                        Logger.GetInstance.Log("Updating field: " + col.DisplayName);
                        col.SetValue(item, value);
                        break;
                    }
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.Time:
                case FieldDataType.AnnualEvent:
                    {
                        // Parses the combined text with the current culture's rules and throws if
                        // it is not a valid date.
                        var value = DateTime.Parse(newValue);
                        col.SetValue(item, value);
                        break;
                    }
            }
            // Runs for every field type, including types no case handles, which are saved
            // unchanged.
            item.Update();
        }
    }
}
