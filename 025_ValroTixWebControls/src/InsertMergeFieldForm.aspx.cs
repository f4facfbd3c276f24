/*
 * Serves a page where a logged-on user with the required license picks a record type and one of
 * its fields, and gets back a merge-field token. On first load it builds a map from record-type
 * names to field display names using the session's table manager. It fills the record-type combo
 * box from the map's keys and stores the map in the ACT session. Every load then reads the map
 * back and refills the field list for the chosen type. A DevExpress callback turns the current
 * selection into a braced token such as {CONTACT.CITY}.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using Act.Framework.MutableEntities;
using Act.Shared.Licensing;
using Act.Web.Framework;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.MailMerge;
using ValroTix.Web.Shared;
using MergeFields;

namespace ValroTix.Web.Controls
{
    public partial class InsertMergeFieldForm : Page
    {
        private Act.Framework.ActFramework _ActFramework;
        private TableManager _tableManager;
        Dictionary<string, List<string>> _mergeFieldsDictionary;
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The theme is taken from the ACT session before controls are built; a missing entry
            // gives a null theme name.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["Theme"]?.ToString();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            _ActFramework = (Act.Framework.ActFramework)ACTSessionManager.Framework;
            if (_ActFramework == null)
            {
                throw new Act.Framework.NotLoggedOnException();
            }
            if (!_ActFramework.IsLoggedOn)
            {
                throw new Act.Framework.NotLoggedOnException();
            }
            // GenerateTablesAndFieldsList reads _tableManager, so it must be loaded before the
            // first-load block below.
            _tableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];

            LicenseManager licenseManager = _ActFramework.LicenseManager;
            // Both the Premium tier and a premium-plus serial are required; failing either stops
            // the page with an exception.
            if (licenseManager.ProductTier != ProductTier.Premium || !licenseManager.IsSerialPremiumPlus)
            {
                throw new Exception(PLUGIN_NOT_AUTHORIZED);
            }

            if (!IsPostBack)
            {
                Title = Strings.InsertMergeFieldForm_LoadStrings_Insert_Merge_Field;
                lblFieldName.Text = Strings.AppendFieldForm_LoadStrings_Field_Name;
                lblRecordType.Text = Strings.CustomizeColumnsForm_LoadStrings_Record_Type_;
                btnInsert.Value = Strings.InsertMergeFieldForm_LoadStrings_Insert_Merge_Field;

                cbRecordType.Items.Clear();
                lbFields.Items.Clear();
                _mergeFieldsDictionary = GenerateTablesAndFieldsList();
                foreach (string RecordType in _mergeFieldsDictionary.Keys)
                {
                    cbRecordType.Items.Add(RecordType);
                }

                WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, SESSION_KEY_MERGE_FIELDS_DICTIONARY, _mergeFieldsDictionary);
                // Selecting the first key makes the field list below show that type's fields on
                // first load.
                cbRecordType.SelectedIndex = 0;
            }

            // Instance fields do not survive between requests, so postbacks and callbacks get the
            // map back from the session here.
            _mergeFieldsDictionary = (Dictionary<string, List<string>>)WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, SESSION_KEY_MERGE_FIELDS_DICTIONARY);
            String newRecordType = cbRecordType.Text;
            // Clearing first keeps repeated loads from duplicating entries.
            lbFields.Items.Clear();
            if (!string.IsNullOrEmpty(newRecordType))
            {
                // The indexer throws if the combo text is not one of the map's keys.
                List<string> fields = _mergeFieldsDictionary[newRecordType];
                // Ordinal-free CompareTo gives a culture-aware alphabetical order of display
                // names.
                fields.Sort((a, b) => a.CompareTo(b));
                foreach (string str in fields)
                {
                    lbFields.Items.Add(str);
                }
            }
        }

        private Dictionary<string, List<string>> GenerateTablesAndFieldsList()
        {
            Dictionary<string, List<string>> mergeFieldList = new Dictionary<string, List<string>>();

            List<MergeFieldItem> items = new List<MergeFieldItem>();
            items.Insert(0, new MergeFieldItem { Value = ValroTix.Lang.Strings.TABLE_Contact, Text = ValroTix.Lang.Strings.TABLE_Contact });
            items.Insert(0, new MergeFieldItem { Value = ValroTix.Lang.Strings.TABLE_Opportunity, Text = ValroTix.Lang.Strings.TABLE_Opportunity });
            items.Insert(0, new MergeFieldItem { Value = MY_RECORD, Text = ValroTix.Lang.Strings.TABLE_MyRecord });

            // The My Record entry reuses the contact field names. Dictionary.Add throws on a
            // duplicate key, so a custom table named like a fixed entry or another table aborts
            // the build.
            mergeFieldList.Add(ValroTix.Lang.Strings.TABLE_Contact, _tableManager.ContactFields.Select(x => x.DisplayName).ToList());
            mergeFieldList.Add(ValroTix.Lang.Strings.TABLE_Opportunity, _tableManager.OpportunityFields.Select(x => x.DisplayName).ToList());
            mergeFieldList.Add(ValroTix.Lang.Strings.TABLE_MyRecord, _tableManager.ContactFields.Select(x => x.DisplayName).ToList());
            mergeFieldList.Add(ValroTix.Lang.Strings.ActPlugin_GenerateTablesAndFieldsList_Document_Variables, MailMergeVariables.GetDocumentVariables());
            
            foreach (CustomTable customTable in _tableManager.CustomTables)
            {
                mergeFieldList.Add(customTable.Table.Name, customTable.CustomFields.Select(x => x.DisplayName).ToList());
            }

            return mergeFieldList;
        }
        protected void ASPxCallback1_Callback(object source, CallbackEventArgs e)
        {
            // With no field selected, the callback returns an empty result and no token.
            string fieldName = lbFields.SelectedItem?.Text;
            if (string.IsNullOrEmpty(fieldName))
            {
                e.Result = "";
                return;
            }
            // For example, "Contact" with field "City" becomes "{CONTACT.CITY}". The My Record
            // type is swapped for the MY_RECORD constant. Document variables become "TABLE " plus
            // the original-case name, and only the field name is upper-cased.
            string recordType = cbRecordType.Text.ToUpper();
            string message = "";
            if (recordType.ToLower() == ValroTix.Lang.Strings.TABLE_MyRecord.ToLower())
            {
                recordType = MY_RECORD;
            }
            else if (recordType.ToLower() == ValroTix.Lang.Strings.ActPlugin_GenerateTablesAndFieldsList_Document_Variables.ToLower())
            {
                recordType = "TABLE " + ValroTix.Lang.Strings.ActPlugin_GenerateTablesAndFieldsList_Document_Variables;
            }
            // Doubled braces in the format string escape to literal braces around the token.
            message = string.Format("{{{0}}}", recordType + "." + fieldName.ToUpper());
            
            e.Result = message;
        }
    }
}

namespace MergeFields
{
    /// <summary>
    /// Pairs a display text with a value, and ToString returns Text so list controls show the text.
    /// </summary>
    internal class MergeFieldItem
    {
        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
