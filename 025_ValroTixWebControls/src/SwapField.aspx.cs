/*
 * This page lets a logged-on user pick two editable fields of a custom table and exchange their
 * values on a set of records. Page_Load resolves the framework and the table (named by the
 * "tablename" request value) on every request. On first load it fills both combo boxes with the
 * same sorted field list. A DevExpress callback receives text holding record GUIDs, loads those
 * records, reads both fields as text and writes each into the other through a type-based converter
 * that saves the record after each write. Failures on one record are logged and the loop goes on
 * to the next.
 */
using Act.Framework.Database;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using DevExpress.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Utilities;
using ValroTix.Web.Interop;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// swap field values
    /// </summary>
    public partial class SwapField : Act.Web.Framework.Page
    {
        #region "Variables"

        /// <summary>
        /// Table manager kept in session; both loadData and the callback read it again from session
        /// on each request.
        /// </summary>
        private TableManager _tableManager;
        private Act.Framework.ActFramework _actFramework;

        private string _EDITABLE = "";
        private string _SORTABLE = "";
        /// <summary>
        /// The table whose name matches the request's "tablename" ignoring case, or null when none
        /// matches.
        /// </summary>
        private CustomTable _currentCustomTable;
        /// <summary>
        /// Schema settings for the same table; used only to find picture fields.
        /// </summary>
        private ValroTix.Core.TableSchemaSettings _currentTableSetting;

        #endregion

        #region "Events"

        protected void Page_PreInit(Object a, EventArgs b)
        {
            // The theme comes from the session key "ACT_CURRENT_THEME" and is set in PreInit,
            // before controls are built. A missing key gives a null theme through the
            // null-conditional call.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ((System.Web.SessionState.HttpSessionState)((Act.Web.Framework.Core.SessionManager)(this.ACTSessionManager)).ACTSession)["ACT_CURRENT_THEME"]?.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The callback later uses this framework instance, so Page_Load must run first in the
            // same request.
            _actFramework = ((Act.Web.Framework.Core.SessionManager)(this.ACTSessionManager)).Framework;

            // Copies the table name into a hidden field so the client side can read it.
            this.hdnTableName.Value = this.Page.Request["tablename"];

            // Without a logged-on framework the request ends in an exception, so no table data is
            // read.
            if (this._actFramework != null && this._actFramework.IsLoggedOn)
            {
                // Runs on every request, including callbacks, because the callback handler needs
                // the table and its settings. Captions and combo items are filled only on first
                // load, since the controls keep them across postbacks.
                this.loadData();

                if (!this.IsPostBack)
                {
                    this.loadStrings();
                    this.loadFields();
                }
            }
            else
            {
                throw new Exception("Unauthorized access to a protected resource.");
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// load data
        /// </summary>
        private void loadData()
        {
            string _tableName;

            _tableManager = (TableManager)Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];

            _tableName = this.Page.Request["tablename"];

            // Both names are lower-cased before comparing, so "Orders" matches "orders".
            this._currentCustomTable = _tableManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == _tableName.ToLower());

            this._currentTableSetting = (TableSchemaSettings)_tableManager.Schema.GetSchemaSettingsByTableName(_tableName);
        }

        /// <summary>
        /// load fields
        /// </summary>
        private void loadFields()
        {
            //sort the list

            this._currentCustomTable.CustomFields.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));

            // Only fields that pass both checks below reach the combo boxes, in display-name order
            // from the sort above.
            foreach (Act.Framework.MutableEntities.MutableEntityFieldDescriptor i in this._currentCustomTable.CustomFields)
            {
                //exclude picture fields

                if (i.ACTFieldType == Act.Framework.Database.FieldDataType.Memo && this._currentTableSetting.PictureFields.ContainsKey(i.DisplayName))
                {
                    // A Memo field whose display name is a key in the table's picture fields holds
                    // a picture, not text, so it is left out.
                    continue; //exclude
                }

                // Read-only fields are skipped because the swap writes to both chosen fields.
                if (i.IsReadOnly)
                {
                    continue;
                }

                // Both combos get the same entries, with the display name as text and value. The
                // callback finds fields by matching this text.
                this.cbValue.Items.Add(i.DisplayName, i.DisplayName);

                this.cbFieldName.Items.Add(i.DisplayName, i.DisplayName);
            }

            //select first item

            if (this.cbFieldName.Items.Count > 0)
            {
                // Both combos start on the first field, so A and B are the same field until the
                // user changes one.
                this.cbFieldName.SelectedIndex = 0;
            }

            if (this.cbValue.Items.Count > 0)
            {
                this.cbValue.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// load strings
        /// </summary>
        private void loadStrings()
        {
            // The culture is set before any resource string is read, so the captions come out in
            // the user's language.
            LanguageSelector.GetInstance().SetCurrentCulture();

            this.Page.Title = Strings.ValroTixCustomTableGridView_LoadStrings_Swap_field_values;

            this.gbHeader.HeaderText = Strings.ValroTixCustomTableGridView_LoadStrings_Swap_field_values;
            this.lblFieldName.InnerText = Strings.SwapFieldForm_LoadStrings_Field_A;
            this.lblValue.InnerText = Strings.SwapFieldForm_LoadStrings_Field_B;

            this.btnApply.Text = Strings.WCAPTIONS_Apply;
            // The No and Close buttons share one caption.
            this.btnClose.Text = this.btnNo.Text = Strings.WCAPTION_Close;

            this.lblPleaseWait.InnerText = Strings.CAPTION_PleaseWait + " " + Strings.ManageFieldForm_LoadStrings_Updating_field___;
            this.lblComplete.InnerText = Strings.CopyFieldForm_btnApply_Click_Records_updated_successfully_;
        }

        //parse the callback to a collection (list) of guids.
        private static List<Guid> parseCallbackToGuidList(object a)
        {
            #region "Variables"

            string _recordPattern;
            MatchCollection _matches;
            List<Guid> _list;

            #endregion

            // Matches the hyphenated 8-4-4-4-12 hex form anywhere in the text, so any separators
            // between IDs are ignored. A repeated ID yields a repeated entry. A null parameter
            // makes Regex.Matches throw, and the caller's outer catch logs it.
            _recordPattern = @"([0-9AaBbCcDdEeFf]{8}-([0-9AaBbCcDdEeFf]{4}-){3}[0-9AaBbCcDdEeFf]{12})";
            _matches = Regex.Matches(((string)a), _recordPattern);
            _list = new List<Guid>();

            foreach (Match _row in _matches)
            {
                Guid _recordID;

                // Each match already has the shape Guid.TryParse accepts; only parsed IDs are
                // added.
                if (Guid.TryParse(_row.Value, out _recordID))
                {
                    _list.Add(_recordID);
                }
            }

            return _list;
        }


        /// <summary>
        /// swap the field values of the selected records
        /// </summary>
        protected void callbackPerformTask(object a, DevExpress.Web.CallbackEventArgs b)
        {
            // Declared outside the loop and set again for each record, so no value carries over
            // from one record to the next.
            string _firstValue = null;
            string _secondValue = null;

            try
            {
                #region "Variables"

                string _tableName;
                List<Guid> _recordIDList;
                Act.Framework.CustomEntities.CustomEntityList<Act.Framework.CustomEntities.CustomSubEntity> _entityList;

                Act.Framework.MutableEntities.MutableEntityFieldDescriptor _fieldA;
                Act.Framework.MutableEntities.MutableEntityFieldDescriptor _fieldB;
                #endregion
                _tableName = this.Page.Request["tablename"];
                this._tableManager = (TableManager)Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];
                // Same case-insensitive lookup as loadData, repeated here from the session table
                // manager.
                this._currentCustomTable = _tableManager.CustomTables.FirstOrDefault(x => x.Table.Name.ToLower() == _tableName.ToLower());
                // The callback parameter is client-sent text, turned into the IDs of the records
                // to change.
                _recordIDList = parseCallbackToGuidList(b.Parameter);
                // Loads the records with those IDs, with no sort criteria.
                _entityList = this._actFramework.CustomEntities.GetSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity>(this._currentCustomTable.Table).GetCustomEntitiesByID(new Act.Shared.Collections.SortCriteria[] { }, _recordIDList.ToArray());

                // Field descriptors are found by the combo text; if no field matches, the
                // per-record catch logs the failure for each record.
                _fieldA = this._currentCustomTable.CustomFields.FirstOrDefault(x => x.DisplayName == this.cbFieldName.Text);
                _fieldB = this._currentCustomTable.CustomFields.FirstOrDefault(x => x.DisplayName == this.cbValue.Text);

                // Each record has its own try, so one failing record does not stop the rest.
                foreach (Act.Framework.CustomEntities.CustomSubEntity i in _entityList)
                {
                    try
                    {
                        // A null field value stays null rather than becoming text, so the numeric
                        // and date branches store null for it, and the Boolean branch false.
                        if (_fieldA.GetValue(i) != null)
                        {
                            // Both values are read as text before either write, so each write uses
                            // an original value. With A=5 and B=7, B is set from "5" and then A
                            // from "7".
                            _firstValue = _fieldA.GetValue(i).ToString();
                        }
                        else
                        {
                            _firstValue = null;
                        }

                        if (_fieldB.GetValue(i) != null)
                        {
                            _secondValue = _fieldB.GetValue(i).ToString();
                        }
                        else
                        {
                            _secondValue = null;
                        }

                        // Keeps B's raw value so it can be restored if the second write fails.
                        object _originalB = _fieldB.GetValue(i);
                        // The converter saves the record, so B is already stored before A is
                        // attempted.
                        this.InteropSwapFieldValues(_firstValue, _fieldB, i);
                        try
                        {
                            this.InteropSwapFieldValues(_secondValue, _fieldA, i);
                        }
                        catch
                        {
                            // put field B back so the record is left as it was
                            _fieldB.SetValue(i, _originalB);
                            // Sets B back, saves, and rethrows so the failure is still logged
                            // below.
                            i.Update();
                            throw;
                        }
                    }
                    catch (Exception _exception)
                    {
                        // Logs the record's failure with a fixed prefix; the loop moves to the
                        // next record.
                        Logger.GetInstance.Log(Constants.ValroTixCustomTableGridView_callbackPerformTask_Error_performing + _exception.Message, LogLevel.Error);
                    }
                }
            }
            catch (Exception _exception)
            {
                // Catches failures before the loop, such as a missing table manager, a bad
                // parameter or a failed record load.
                Logger.GetInstance.Log(_exception.Message, LogLevel.Error);
            }
        }

        
        //set the field value from its text
        private void InteropSwapFieldValues(string a, Act.Framework.MutableEntities.MutableEntityFieldDescriptor b, Act.Framework.CustomEntities.CustomSubEntity e)
        {
            // A field type with no case below is left unchanged, but the record is still saved.
            switch (b.ACTFieldType)
            {
                case Act.Framework.Database.FieldDataType.Boolean:
                    {
                        // Only "T", "TRUE" (either case) or "1" become true; any other text,
                        // including "False", "0", an empty string or no value, becomes false.
                        if ((a ?? "").ToUpper().Equals("T"))
                        {
                            b.SetValue(e, true);
                        }
                        else if ((a ?? "").ToUpper().Equals("TRUE"))
                        {
                            b.SetValue(e, true);
                        }
                        else if ("1".Equals(a))
                        {
                            b.SetValue(e, true);
                        }
                        else
                        {
                            b.SetValue(e, false);
                        }

                        break;
                    }

                case Act.Framework.Database.FieldDataType.Character:
                case Act.Framework.Database.FieldDataType.Email:
                case Act.Framework.Database.FieldDataType.InitialCaps:
                case Act.Framework.Database.FieldDataType.Lowercase:
                case Act.Framework.Database.FieldDataType.Memo:
                case Act.Framework.Database.FieldDataType.Phone:
                case Act.Framework.Database.FieldDataType.Uppercase:
                case Act.Framework.Database.FieldDataType.URL:
                    {
                        Logger.GetInstance.Log("Setting field value name: " + b.DisplayName);
                        // Text-like types store the string as it is, null included.
                        b.SetValue(e, a);
                        break;
                    }

                case Act.Framework.Database.FieldDataType.Number:
                    {
                        Logger.GetInstance.Log("Setting field value name: " + b.DisplayName);

                        if (string.IsNullOrEmpty(a))
                        {
                            b.SetValue(e, null);
                        }
                        else
                        {
                            // Convert.ToInt32 reads the text in the current culture, so "12"
                            // becomes 12. Text that is not a whole number throws to the caller.
                            b.SetValue(e, Convert.ToInt32(a));
                        }

                        break;
                    }

                case Act.Framework.Database.FieldDataType.Currency:
                case Act.Framework.Database.FieldDataType.Decimal:
                    {
                        Logger.GetInstance.Log("Setting field value name: " + b.DisplayName);

                        if (string.IsNullOrEmpty(a))
                        {
                            b.SetValue(e, null);
                        }
                        else
                        {
                            // Parsed in the current culture; in a culture that uses a dot, "3.50"
                            // becomes 3.50m.
                            b.SetValue(e, Convert.ToDecimal(a));
                        }

                        break;
                    }

                case Act.Framework.Database.FieldDataType.Date:
                case Act.Framework.Database.FieldDataType.DateTime:
                case Act.Framework.Database.FieldDataType.Time:
                case Act.Framework.Database.FieldDataType.AnnualEvent:
                    {
                        Logger.GetInstance.Log("Setting field value name: " + b.DisplayName);

                        if (string.IsNullOrEmpty(a))
                        {
                            b.SetValue(e, null);
                        }
                        else
                        {
                            // DateTime.Parse reads the text in the current culture, the same
                            // culture that ToString used to produce it in the callback.
                            b.SetValue(e, DateTime.Parse(a));
                        }

                        break;
                    }
            }

            // Saves after every single write, so a swap costs two saves per record, and a failure
            // in the second leaves the first already stored.
            e.Update();
        }

        #endregion

    }
}
