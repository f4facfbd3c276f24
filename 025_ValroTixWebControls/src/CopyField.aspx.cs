/*
 * Copies the value of one custom-table field into another field for a chosen set of records. Each
 * request first resolves the active table and its schema settings from the session's table
 * manager, using the "__tablename" request value. The first load also fills two field-name combo
 * boxes, one for the source and one for the target. A DevExpress callback then receives a string
 * of record GUIDs and loads those records. Each record's source value is read as text, converted
 * to the target field's data type and saved, and failures are logged without stopping the batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using DevExpress.Web;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Utilities;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public partial class CopyField : Act.Web.Framework.Page
    {
         TableManager TableManager;
         ActFramework ActFramework;
         string sReturnValue = "";
         string sPreviousText = "";
         /// <summary>
         /// Set by LoadCustomTableConfiguration and again inside the callback; holds the matching
         /// table or null when no table name matches.
         /// </summary>
         private CustomTable ActiveTable;
         private TableSchemaSettings TableSchemaSettings;

         protected void Page_PreInit(object Sender, EventArgs e)
         {
             // The "?." yields null when the session has no COLOR_THEME entry.
             ASPxWebControl.GlobalTheme = this.ACTSessionManager.ACTSession["COLOR_THEME"]?.ToString();
         }


         protected void Page_Load(object sender, EventArgs e)
         {
             this.ActFramework = (ActFramework)this.ACTSessionManager.Framework;
             // Keeps the table name in a hidden field, so the page markup carries it.
             hdnTableName.Value = Request["__tablename"];
             if (this.ActFramework != null && this.ActFramework.IsLoggedOn)
             {
                 LoadCustomTableConfiguration();
                 // Labels and field lists are built only on the first request, so postbacks and
                 // callbacks read the selections the user made instead of resetting the combos.
                 if (!this.IsPostBack)
                 {
                     LoadStrings();
                     LoadFields();
                 }
             }
             else
             {
                 throw new Exception("$UI_INTERNAL_ERROR=Internal error.");
             }
         }

         void LoadCustomTableConfiguration()
         {
             var args = new
             {
                 sTableName = Request["__tablename"]
             };
             this.TableManager = (TableManager) this.Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];
             // Compares names after lowercasing both sides, so "Orders" matches "orders";
             // FirstOrDefault gives null when nothing matches.
             this.ActiveTable = this.TableManager.CustomTables
                 .FirstOrDefault(x => x.Table.Name.ToLower().Equals(args.sTableName.ToLower()));
             this.TableSchemaSettings = this.TableManager.Schema.GetSchemaSettingsByTableName(args.sTableName);
         }

         void LoadFields()
        {
            // Sorts the table's CustomFields list in place, so both combos list fields
            // alphabetically by display name.
            this.ActiveTable.CustomFields.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));
            foreach (MutableEntityFieldDescriptor prop in this.ActiveTable.CustomFields)
            {
                // Picture fields named in the schema's PictureFields map are left out of both
                // lists.
                if (prop.ACTFieldType == FieldDataType.Picture &&
                    this.TableSchemaSettings.PictureFields.ContainsKey(prop.DisplayName))
                {
                    continue;
                }

                // Only writable fields become copy targets, while every remaining field can be a
                // source.
                if (prop.IsReadOnly == false)
                {
                    this.cbValue.Items.Add(prop.DisplayName, prop.DisplayName);
                }
                this.cbFieldName.Items.Add(prop.DisplayName, prop.DisplayName);
            }

            // Preselects the first entry so Apply has a field even if the user changes nothing.
            if (this.cbFieldName.Items.Count > 0)
            {
                this.cbFieldName.SelectedIndex = 0;
            }

            if (this.cbValue.Items.Count > 0)
            {
                this.cbValue.SelectedIndex = 0;
            }
        }


        private void LoadStrings()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            this.Title = Strings.ValroTixCustomTableGridView_LoadStrings_Copy_field_values;
            this.gbHeader.HeaderText = Strings.ValroTixCustomTableGridView_LoadStrings_Copy_field_values;
            lblFieldName.InnerText = Strings.AddQueryFieldForm_AddQueryFieldForm_Load_Field_Name_;
            lblValue.InnerText = Strings.AppendFieldForm_LoadStrings_Value;
            this.btnApply.Text = Strings.WCAPTIONS_Apply;
            this.btnNo.Text = Strings.WCAPTION_Close;
            
            this.lblPleaseWait.InnerText = Strings.CAPTION_PleaseWait + " " +
                                               Strings.ManageFieldForm_LoadStrings_Updating_field___;
            this.btnClose.Text = Strings.WCAPTION_Close;

            this.lblComplete.InnerText = Strings.CopyFieldForm_btnApply_Click_Records_updated_successfully_;
        }

        static List<Guid> ParseGUIDs(object parameter)
        {
            // Inside a character class "|" is a literal, so this matches any 36-character run of
            // uppercase hex digits, hyphens or pipes; lowercase hex is not matched.
            var pattern = @"[A-F0-9|-]{36}";
            // The cast throws if the callback parameter is not a string.
            var matches = System.Text.RegularExpressions.Regex.Matches((string) parameter, pattern);
            var ret = new List<Guid>();
            foreach (var match in matches)
            {
                Guid i;
                // Runs that are not valid GUIDs are silently dropped; for example, two GUIDs
                // separated by a comma give two matches and two IDs.
                if (Guid.TryParse(((System.Text.RegularExpressions.Match) match).Value, out i))
                {
                    ret.Add(i);
                }
            }

            return ret;
        }


        protected void callbackPerformTask(object source, DevExpress.Web.CallbackEventArgs e)
        {
            try
            {
                var args = new
                {
                    sTableName = Request["__tablename"]
                };
                // Re-resolves the table for this callback. It relies on ActFramework having been
                // set by Page_Load earlier in the same request.
                this.TableManager = (TableManager) this.Session[ValroTix.Web.Shared.WebConstants.VAR_TABLEMANAGER];
                this.ActiveTable = this.TableManager.CustomTables
                    .FirstOrDefault(x => x.Table.Name.ToLower().Equals(args.sTableName.ToLower()));
                var ids = ParseGUIDs(e.Parameter);
                // Fetches only the records whose IDs were parsed, with no sort order.
                CustomEntityList<CustomSubEntity> customSubEntities =
                    ((CustomEntityManager<CustomSubEntity>) ActFramework.CustomEntities.GetSubEntityManager<
                        CustomSubEntity>(ActiveTable.Table)).GetCustomEntitiesByID(new SortCriteria[] { }, ids.ToArray());

                // Source and target fields are found by the display names currently in the combos;
                // if two fields share a name, the first is used.
                var prop = (from x in ActiveTable.CustomFields where x.DisplayName == this.cbFieldName.Text select x)
                    .FirstOrDefault();
                MutableEntityFieldDescriptor prop2 =
                    (from x in ActiveTable.CustomFields where x.DisplayName == this.cbValue.Text select x).FirstOrDefault();

                foreach (CustomSubEntity row in customSubEntities)
                {
                    try
                    {
                        var oValue = prop.GetValue(row);
                        // The copy goes through text, so a null source value stays null and
                        // reaches SetPropValue as null.
                        var sValue = oValue == null ? null : oValue.ToString();
                        this.SetPropValue(sValue, prop2, row);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one record, such as text that will not convert to a number,
                        // is logged here and the loop moves to the next record.
                        Logger.GetInstance.Log(("$UI_ERROR=Error while processing record.") + "\n\n"
                                                                      + "$UI_THE_ERROR_WAS=The error was" + ":"
                                                                      + "\n\n" + ex.Message, Utilities.LogLevel.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the loop, such as a null table or field, are only logged; the
                // callback still completes normally.
                Logger.GetInstance.Log(ex.Message, Utilities.LogLevel.Error);
            }
        }

        /// <summary>
        /// Converts the text to the target field's data type before assigning it, then saves the
        /// record.
        /// </summary>
        private void SetPropValue(string sValue, MutableEntityFieldDescriptor prop2, CustomSubEntity row)
        {
            switch (prop2.ACTFieldType)
            {
                case FieldDataType.Character:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Uppercase:
                case FieldDataType.Picture:
                case FieldDataType.Phone:
                case FieldDataType.Email:
                case FieldDataType.URL:
                    Logger.GetInstance.Log("$UI_COPY_VALUE=Copy value to " + prop2.DisplayName);
                    prop2.SetValue(row, sValue);
                    break;
                case FieldDataType.YesNo:
                    // Any casing of "true" or "yes", or exactly "1", gives true; anything else,
                    // null included, gives false. For example, "Yes" gives true, while "y" or "0"
                    // give false.
                    if ((sValue ?? "").ToUpper().Equals("TRUE") || (sValue ?? "").ToUpper().Equals("YES") ||
                        "1".Equals(sValue))
                    {
                        prop2.SetValue(row, (object) true);
                    }
                    else
                    {
                        prop2.SetValue(row, (object) false);
                    }

                    break;
                case FieldDataType.Number:
                    Logger.GetInstance.Log("$UI_COPY_VALUE=Copy value to " + prop2.DisplayName);
                    // An empty or null source clears the number instead of failing in the
                    // conversion.
                    if (string.IsNullOrEmpty(sValue))
                    {
                        prop2.SetValue(row, null);
                    }
                    else
                    {
                        // Convert.ToInt32 accepts only whole numbers, so "12.5" throws and the
                        // caller logs that record.
                        var number = Convert.ToInt32(sValue);
                        prop2.SetValue(row, (object) number);
                    }

                    break;
                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                    Logger.GetInstance.Log("$UI_COPY_VALUE=Copy value to " + prop2.DisplayName);
                    if (string.IsNullOrEmpty(sValue))
                    {
                        prop2.SetValue(row, null);
                    }
                    else
                    {
                        // Parsing follows the current culture, so the decimal separator must match
                        // it.
                        var real = Convert.ToDecimal(sValue);
                        prop2.SetValue(row, (object) real);
                    }

                    break;
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.Time:
                case FieldDataType.AnnualEvent:
                    Logger.GetInstance.Log("$UI_COPY_VALUE=Copy value to " + prop2.DisplayName);
                    if (string.IsNullOrEmpty(sValue))
                    {
                        prop2.SetValue(row, null);
                    }
                    else
                    {
                        // DateTime.Parse also uses the current culture. Text that cannot be read
                        // as a date throws and is handled by the caller.
                        var date = DateTime.Parse(sValue);
                        prop2.SetValue(row, (object) date);
                    }

                    break;
            }

            // Update runs for every record, including target types not listed in the switch, which
            // leave the value unchanged.
            row.Update();
        }
        
    }
    }
