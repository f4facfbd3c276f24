/*
 * Saves the edit form of a custom sub-entity record back to that record when OK is clicked.
 * btnOK_Click first gathers the editor controls on the page by walking the placeholder's tables,
 * group controls and tab pages through the two mutually recursive Collect methods, then uses each
 * control's ID as a field name. Four picker fields replace or clear the record's contact, company,
 * group and opportunity links. Every other control's value is matched to a custom field
 * descriptor, adjusted for parent links, pictures and links, checked for blanks and passed to
 * SetFieldValue, which writes only changed values. Record.Update runs once after all fields, and
 * any failure is logged instead of saved.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Opportunities;
using Act.Framework.Groups;
using Act.Framework.Entities;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using ValroTix.Utilities;
using ValroTix.Core;
using ValroTix.Web.Controls.Controls;
using Infragistics.Web.UI.EditorControls;
using Infragistics.Web.UI.ListControls;
using System.Data;

using Act.Framework.Database;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls
{
    public partial class EditRecord : Act.Web.Framework.Page
    {
        /// <summary>
        /// Runs in two passes: collect the inner editor controls, then write each one's value to
        /// Record. The controls are collected in page order, and that is the order in which fields
        /// are written.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // customTable is needed below to match controls to custom fields and their
                // extended properties, so LoadTableContext is called first when it has not been
                // set.
                if (customTable == null) LoadTableContext();

                List<Control> aControls= new List<Control>();

                // Only Table children of PlaceHolder1 are searched, and only the direct controls
                // of their cells. Deeper items are reached through CollectLayoutItemsFromGroup.
                foreach (Control oCtrl in PlaceHolder1.Controls)
                {
                    if (oCtrl is Table)
                    {
                        Table oTable = (Table)oCtrl;

                        foreach (TableRow oRow in oTable.Rows)
                        {
                            foreach (TableCell oCell in oRow.Cells)
                            {
                                foreach(Control oControl in oCell.Controls)
                                {
                                    ValroTixLayoutItem oLayoutItem =null;
                                    ASPxGroupControl oGroupControl = null;

                                    // A layout item wrapper adds its inner LayoutItem, not itself,
                                    // so the list holds the actual editors whose IDs name fields.
                                    // A wrapper with no inner item adds nothing.
                                    if (oControl is ValroTixLayoutItem)
                                        oLayoutItem = (ValroTixLayoutItem)oControl;
                                    else if (oControl is ASPxGroupControl)
                                        oGroupControl = (ASPxGroupControl)oControl;

                                    if (oLayoutItem != null && oLayoutItem.LayoutItem != null)
                                        aControls.Add(oLayoutItem.LayoutItem);

                                    if (oGroupControl != null)
                                        CollectLayoutItemsFromGroup(aControls, oGroupControl);
                                }
                            }
                        }
                    }

                }

                // Each collected editor is handled once. Picker fields end with continue, and the
                // remaining controls go through descriptor lookup, validation and SetFieldValue.
                foreach(Control oCtrl in aControls)
                {
                    ContactList oContactList = null;
                    CompanyList oCompanyList = null;
                    GroupList oGroupList = null;
                    OpportunityList oMarketingCampaignsList = null;
                    object cValue = null;

                    FieldMapping oFieldMapping = new FieldMapping();
                    oFieldMapping.sFieldName = oCtrl.ID;

                    // A control without an ID cannot be matched to any field and is skipped.
                    if (oFieldMapping.sFieldName == null)
                        continue;

                    // The field name is compared with four looked-up names in turn. A match is
                    // handled entirely inside its branch and never reaches the custom-field lookup
                    // below.
                    if (oFieldMapping.sFieldName == LookupText(8296))
                    {
                        cValue = ((BRADEVIOContactPicker)oCtrl).EditValue;
                        // A null EditValue leaves the existing contact links as they are, so an
                        // untouched picker does not clear them.
                        if (cValue == null)
                            continue;

                        oContactList = cValue as ContactList;
                        // The record's current contact links are read with an empty sort array,
                        // since only their presence matters here.
                        ContactList oCurrentContacts = (ContactList)GetSubEntityContacts(Record, new SortCriteria[0]);

                        // When the record has no current links and the new list is missing or
                        // empty, there is nothing to set or clear. For example, current null and a
                        // new list of three contacts calls SetSubEntityContacts, while a non-null
                        // current list and an empty new list calls ClearSubEntityContacts.
                        if (oCurrentContacts == null && (oContactList == null || GetDataListCount(oContactList) == 0))
                            continue;

                        // A non-empty list replaces the links. An empty list, or an EditValue that
                        // is not a ContactList, clears all contact links.
                        if (oContactList != null && GetDataListCount(oContactList) != 0)
                            SetSubEntityContacts(Record, oContactList);
                        else
                            ClearSubEntityContacts(Record);

                        continue;
                    }
                    else if (oFieldMapping.sFieldName == LookupText(8324))
                    {
                        // The company, group and opportunity branches below follow the same rules
                        // as the contact branch: null skips, no current links with an empty new
                        // list skips, a non-empty list replaces, anything else clears.
                        cValue = ((BRADEVIOCompanyPicker)oCtrl).EditValue;
                        if (cValue == null)
                            continue;

                        oCompanyList = cValue as CompanyList;
                        CompanyList oCurrentCompanies = (CompanyList)GetSubEntityCompanies(Record, new SortCriteria[0]);

                        if (oCurrentCompanies == null && (oCompanyList == null || GetDataListCount(oCompanyList) == 0))
                            continue;

                        if (oCompanyList != null && GetDataListCount(oCompanyList) != 0)
                            SetSubEntityCompanies(Record, oCompanyList);
                        else
                            ClearSubEntityCompanies(Record);

                        continue;
                    }
                    else if (oFieldMapping.sFieldName == LookupText(8352))
                    {
                        cValue = ((BRADEVIOGroupPicker)oCtrl).EditValue;
                        if (cValue == null)
                            continue;

                        oGroupList = cValue as GroupList;
                        GroupList oCurrentGroups = (GroupList)GetSubEntityGroups(Record, new SortCriteria[0]);

                        if (oCurrentGroups == null && (oGroupList == null || GetDataListCount(oGroupList) == 0))
                            continue;

                        if (oGroupList != null && GetDataListCount(oGroupList) != 0)
                            SetSubEntityGroups(Record, oGroupList);
                        else
                            ClearSubEntityGroups(Record);

                        continue;
                    }
                    else if (oFieldMapping.sFieldName == LookupText(8376))
                    {
                        cValue = ((BRADEVIOOppPicker)oCtrl).EditValue;
                        if (cValue == null)
                            continue;

                        oMarketingCampaignsList = cValue as OpportunityList;
                        OpportunityList oCurrentOpportunities = (OpportunityList)GetSubEntityOpportunities(Record, new SortCriteria[0]);

                        if (oCurrentOpportunities == null && (oMarketingCampaignsList == null || GetDataListCount(oMarketingCampaignsList) == 0))
                            continue;

                        if (oMarketingCampaignsList != null && GetDataListCount(oMarketingCampaignsList) != 0)
                            SetSubEntityOpportunities(Record, oMarketingCampaignsList);
                        else
                            ClearSubEntityOpportunities(Record);

                        continue;
                    }

                    // The matcher carries the descriptor found below so that MatchesDescriptor can
                    // be passed to Where when searching the extended field properties.
                    DescriptorMatcher oDescriptorMatcher = new DescriptorMatcher();

                    // The value is read according to the control's type. Activity controls are
                    // never saved, and a control of any type not listed leaves cValue null.
                    if (oCtrl is DevExpress.Web.ASPxEditBase)
                    {
                        cValue = ((DevExpress.Web.ASPxEditBase)oCtrl).Value;
                    }
                    else if (oCtrl is BRADEVIOUrlControl)
                    {
                        cValue = ((BRADEVIOUrlControl)oCtrl).Value;
                    }
                    else if (oCtrl is ValroTix.Web.Controls.Controls.BRADEVIOActivityControl)
                    {
                        continue;
                    }
                    else if (oCtrl is BRADEVIOEmailControl)
                    {
                        cValue = ((BRADEVIOEmailControl)oCtrl).Value;
                    }
                    else if (oCtrl is WebDropDown)
                    {
                        cValue = ((WebDropDown)oCtrl).SelectedValue;
                    }

                    // The first custom field accepted by FieldMapping.MatchesFieldName for this
                    // control's ID is used. If no field matches, the control is ignored.
                    oDescriptorMatcher.Descriptor = customTable.CustomFields.Where(oFieldMapping.MatchesFieldName).FirstOrDefault();

                    if (oDescriptorMatcher.Descriptor == null)
                        continue;

                    // Read-only fields are skipped, so their controls never change the record.
                    if (IsPropertyReadOnly(oDescriptorMatcher.Descriptor))
                        continue;

                    // A yes/no field with no value is saved as false, which lets SetFieldValue
                    // cast the value to bool.
                    if (GetFieldDataType(oDescriptorMatcher.Descriptor) == FieldDataType.YesNo && cValue == null)
                        cValue = false;

                    // Link settings are looked up by the field's alias. These three checks are
                    // ordered, so a parent link takes priority over the picture and link
                    // replacements below.
                    ParentTableLinkSettings oLinkSettings = (ParentTableLinkSettings)GetParentSettingsByAlias(tableSettings, GetFieldAlias(oDescriptorMatcher.Descriptor));
                    bool bLinkField = IsLinkFieldName(tableSettings, GetFieldAlias(oDescriptorMatcher.Descriptor));

                    if (oLinkSettings != null)
                    {
                        // For a parent link, the control's value is replaced by the ID of the
                        // parent entity held in the application session under a looked-up prefix
                        // plus the parent table name. If no such entity is in the session, the
                        // field is saved as null.
                        object oParentEntity = GetSessionItem(GetAppSession(GetSessionManager(this)), LookupText(3532) + GetParentTableName(oLinkSettings));

                        if (oParentEntity != null)
                            cValue = GetEntityId(oParentEntity as Entity).ToString();
                        else
                            cValue = null;
                    }
                    else if (IsPictureFieldName(tableSettings, GetFieldAlias(oDescriptorMatcher.Descriptor)))
                    {
                        // Picture fields take their value from the image control's EditValue and
                        // replace whatever was read above.
                        cValue = (oCtrl as BRADEVIOImageControl).EditValue;
                    }
                    else if (bLinkField)
                    {
                        cValue = (oCtrl as BRADEVIOLinkControl).EditValue;
                    }

                    // The extended properties for this descriptor are needed only to check whether
                    // a blank value is allowed. If there are none, no blank check is made.
                    ExtendedFieldProperties oEFP = customTable.ExtendedFieldProperties.Where(oDescriptorMatcher.MatchesDescriptor).FirstOrDefault();

                    if (oEFP != null && !GetAllowEmpty(GetFieldDescriptor(oEFP)))
                    {
                        // A null or empty value in a field that disallows blanks throws, with the
                        // field's display name formatted into the message. The outer catch then
                        // ends the save before Record.Update.
                        if (cValue == null || cValue.ToString() == "")
                            throw new Exception(String.Format(GetBlankNotAllowedMessage(), GetDisplayName(oDescriptorMatcher.Descriptor)));
                    }

                    // SetFieldValue compares the value with the stored one and writes only when it
                    // differs.
                    SetFieldValue(Record, oDescriptorMatcher.Descriptor, cValue);
                }

                // All field and link changes are committed in one Update after the loop. An
                // exception thrown earlier means this call is never reached.
                Record.Update();

                // The client-side close script is registered only after a successful update, so
                // the dialog stays open when saving fails.
                ScriptManager.RegisterStartupScript(this, typeof(Page), "AddNextNewRecord", "CloseAddNext();", true);

            }

            catch (Exception ex)
            {
                // ex.ToString adds the exception type and stack trace to the logged text, and
                // LogPageError reports the same exception to the page.
                logger.Log(GetSaveErrorMessage() + ex.ToString(), LogLevel.Error);
                LogPageError(ex);
            }

        }

        /// <summary>
        /// Reads the stored value and then, by field data type, turns both values into comparable
        /// forms and calls SetPropertyValue only when they differ. Types without a case are left
        /// untouched. Any failure is rethrown as a new exception whose message names the field.
        /// </summary>
        private void SetFieldValue(CustomSubEntity oEntity, MutableEntityFieldDescriptor oFieldDescriptor, object cValue)
        {
            try
            {
                object oCurrentValue = GetPropertyValue(oFieldDescriptor, oEntity);

                // This compares object references, so it returns early when both values are null
                // or are the same instance. Boxed values that are equal but separate fall through
                // to the typed comparison below.
                if (oCurrentValue == cValue)
                    return;

                switch (GetFieldDataType(oFieldDescriptor))
                {
                    case FieldDataType.Character:
                    case FieldDataType.InitialCapsCharacter:
                    case FieldDataType.LowercaseCharacter:
                    case FieldDataType.UppercaseCharacter:
                    case FieldDataType.Email:
                    case FieldDataType.Phone:
                    case FieldDataType.URL:
                        {
                            // Both values pass through GetWebObjectValue before comparing, but the
                            // raw cValue is what gets written.
                            string sCurrentValue = (string)GetWebObjectValue(oCurrentValue);
                            string sNewValue = (string)GetWebObjectValue(cValue);

                            if (sCurrentValue != sNewValue)
                                SetPropertyValue(oFieldDescriptor, oEntity, (string)cValue);
                            break;
                        }

                    case FieldDataType.Number:
                        {
                            int iCurrentValue;

                            // A stored null counts as 0, so entering 0 in an empty number field
                            // compares equal and leaves the field null. Entering 7 over a stored 5
                            // writes 7.
                            if (oCurrentValue == null)
                                iCurrentValue = 0;
                            else
                                iCurrentValue = (int)oCurrentValue;

                            // The value is parsed as a decimal and then rounded to an int, so
                            // "12.7" becomes 13, and .NET rounds a half to even, so "2.5" becomes
                            // 2. A null cValue clears the field.
                            if (cValue == null)
                            {
                                SetPropertyValue(oFieldDescriptor, oEntity, null);
                                break;
                            }

                            int iNewValue = Convert.ToInt32(Convert.ToDecimal(cValue.ToString()));

                            if (iCurrentValue != iNewValue)
                                SetPropertyValue(oFieldDescriptor, oEntity, iNewValue);
                            break;
                        }

                    case FieldDataType.Currency:
                    case FieldDataType.Decimal:
                        {
                            decimal dCurrentValue;

                            // A stored null counts as zero, so entering 0 in an empty field writes
                            // nothing. The cast to decimal requires cValue to already be a boxed
                            // decimal.
                            if (oCurrentValue == null)
                                dCurrentValue = decimal.Zero;
                            else
                                dCurrentValue = (decimal)oCurrentValue;

                            // A null entry clears the field.
                            if (cValue == null)
                            {
                                SetPropertyValue(oFieldDescriptor, oEntity, null);
                                break;
                            }

                            if (dCurrentValue != (decimal)cValue)
                                SetPropertyValue(oFieldDescriptor, oEntity, (decimal)cValue);
                            break;
                        }

                    case FieldDataType.YesNo:
                        {
                            bool bCurrentValue;

                            // A stored null counts as false, so saving false over it writes
                            // nothing and the field stays null. cValue must not be null here,
                            // which btnOK_Click arranges for yes/no fields by replacing null with
                            // false.
                            if (oCurrentValue == null)
                                bCurrentValue = false;
                            else
                                bCurrentValue = (bool)oCurrentValue;

                            if (bCurrentValue != (bool)cValue)
                                SetPropertyValue(oFieldDescriptor, oEntity, (bool)cValue);
                            break;
                        }

                    case FieldDataType.Date:
                    case FieldDataType.DateTime:
                    case FieldDataType.Time:
                    case FieldDataType.AnnualEvent:
                        {
                            DateTime dtCurrentValue;

                            // A stored null counts as DateTime.MinValue. This makes a MinValue
                            // entry on an empty field compare equal and skip the write.
                            if (oCurrentValue == null)
                                dtCurrentValue = DateTime.MinValue;
                            else
                                dtCurrentValue = (DateTime)oCurrentValue;

                            if (cValue == null)
                            {
                                SetPropertyValue(oFieldDescriptor, oEntity, null);
                                break;
                            }

                            DateTime dtValue = (DateTime)cValue;

                            if (dtCurrentValue == dtValue)
                                break;

                            // DateTime.MinValue means no date. Entering it over a stored date
                            // clears the field instead of storing MinValue.
                            if (dtValue == DateTime.MinValue)
                                SetPropertyValue(oFieldDescriptor, oEntity, null);
                            else
                                SetPropertyValue(oFieldDescriptor, oEntity, (DateTime)cValue);
                            break;
                        }

                    // Memo and Picture fields, including the image data collected for picture fields,
                    // are written as text. Types not listed are ignored.
                    case FieldDataType.Memo:
                    case FieldDataType.Picture:
                        // As with the text types, the values are compared after GetWebObjectValue
                        // and cValue is written as a string.
                        if ((string)GetWebObjectValue(oCurrentValue) != (string)GetWebObjectValue(cValue))
                            SetPropertyValue(oFieldDescriptor, oEntity, (string)cValue);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The new message is the save error text, then the field's display name, then a
                // looked-up separator, then the original message. btnOK_Click catches and logs it,
                // so the save stops.
                throw new Exception(GetSaveErrorMessage2() + GetDisplayName(oFieldDescriptor) + LookupText(976) + ex.Message);
            }
        }

        /// <summary>
        /// Adds, in page order, the inner editors found directly on each tab page. Nested page
        /// controls are handled by calling this method again, and group controls by calling
        /// CollectLayoutItemsFromGroup.
        /// </summary>
        private void CollectLayoutItemsFromPages(List<Control> aControls, DevExpress.Web.ASPxPageControl oTabControl)
        {
            foreach (DevExpress.Web.TabPage oPage in oTabControl.TabPages)
            {
                foreach (Control oControl in oPage.Controls)
                {
  
                    if (oControl is DevExpress.Web.ASPxPageControl)
                    {
                        DevExpress.Web.ASPxPageControl oSubTabControl = (DevExpress.Web.ASPxPageControl)oControl;

                        CollectLayoutItemsFromPages(aControls, oSubTabControl);

                    }else if (oControl is ValroTixLayoutItem)
                    {
                        ValroTixLayoutItem oInnerLayoutItem = (ValroTixLayoutItem)oControl;

                        if (oInnerLayoutItem.LayoutItem != null)
                            aControls.Add(oInnerLayoutItem.LayoutItem);

                    }else if (oControl is ASPxGroupControl)
                    {
                        ASPxGroupControl oInnerGroupControl = (ASPxGroupControl)oControl;
                        CollectLayoutItemsFromGroup(aControls, oInnerGroupControl);
                    }

                }
            }
        }

        /// <summary>
        /// Only Table entries in the group's LayoutItems are searched, and only the direct controls
        /// of their cells. Each tab control, layout item or nested group found there is handled the
        /// same way as in CollectLayoutItemsFromPages, so the two methods together cover any
        /// nesting of groups and tabs.
        /// </summary>
        private void CollectLayoutItemsFromGroup(List<Control> aControls, ASPxGroupControl oGroupControl)
        {
            foreach (Control oControl in oGroupControl.LayoutItems)
            {
                if (oControl is Table)
                {
                    Table oTable = (Table)oControl;

                    foreach (TableRow oRow in oTable.Rows)
                    {
                        foreach (TableCell oCell in oRow.Cells)
                        {
                            foreach (Control oControl2 in oCell.Controls)
                            {

                                if (oControl2 is DevExpress.Web.ASPxPageControl)
                                {
                                    DevExpress.Web.ASPxPageControl oTabControl = (DevExpress.Web.ASPxPageControl)oControl2;

                                    CollectLayoutItemsFromPages(aControls, oTabControl);

                                }
                                else if (oControl2 is ValroTixLayoutItem)
                                {
                                    ValroTixLayoutItem oInnerLayoutItem = (ValroTixLayoutItem)oControl2;

                                    if (oInnerLayoutItem.LayoutItem != null)
                                        aControls.Add(oInnerLayoutItem.LayoutItem);

                                }
                                else if (oControl2 is ASPxGroupControl)
                                {
                                    ASPxGroupControl oInnerGroupControl = (ASPxGroupControl)oControl2;
                                    CollectLayoutItemsFromGroup(aControls, oInnerGroupControl);
                                }

                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Returns "" for null or empty input and returns the string unchanged if it lacks the
        /// looked-up prefix. Otherwise it drops exactly the first seven characters, whatever the
        /// prefix's length.
        /// </summary>
        private string StripPrefix(string sString)
        {
            if (String.IsNullOrEmpty(sString)) return "";

            if (!sString.StartsWith(LookupText(8532))) return sString;

            return sString.Substring(7, sString.Length - 7);

        }

    }

}
