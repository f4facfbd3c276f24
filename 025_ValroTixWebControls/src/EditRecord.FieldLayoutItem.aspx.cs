/*
 * Builds the editable control for one field of a record edit form from a layout designer item, and
 * wraps it in a ValroTixLayoutItem that carries the field's caption. BuildFieldLayoutItem picks
 * the control in a fixed order. It first checks the layout item's type name, then prefixes and
 * fixed display names, then the matching custom field's data type together with the table
 * settings. Inside each branch the steps run in the same order: configure the control, attach it
 * to the item, then show or hide the label. Values are seeded from Record or from session entries,
 * and most pickers skip seeding on postbacks and callbacks. Branches also read or write shared
 * page state: Record, TableName, customTable, tableSettings, cascadeSettings, dropDowns and
 * session variables that the other pickers use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.XtraLayout;

using Infragistics.Web.UI.ListControls;

using Act.Framework.CustomEntities;
using ValroTix.Core;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Shared.Collections;
using Act.Framework.Users;
using Act.Framework.Opportunities;
using Act.Framework.Groups;
using ValroTix.Web.Controls.Controls;
using ValroTix.Web.Shared;
using FieldDataType = Act.Framework.Database.FieldDataType;
using static ValroTix.Web.Controls.RecordCalls;


namespace ValroTix.Web.Controls
{
    public partial class EditRecord : Act.Web.Framework.Page
    {
        /// <summary>
        /// Returns a layout item for one designer item, with its control chosen by the first
        /// matching test below. Every exit returns the same item object. When no test matches, or
        /// no custom field matches the display name, the item is returned as loaded, with no
        /// control attached and its label untouched. labelWidth is passed on to
        /// SetControlWidthBasedOnLabel in every branch that shows a label.
        /// </summary>
        private ValroTixLayoutItem BuildFieldLayoutItem(BaseLayoutItem layoutItem, int labelWidth)
        {
            // displayInfo carries the display name that the custom field lookup matches further
            // down through MatchesDisplayName. The subtable branch rewrites the name before using
            // it as a table name.
            FieldDisplayInfo displayInfo = new FieldDisplayInfo();
            displayInfo.fieldDisplayName = (string)GetLayoutItemName(layoutItem);
            // The control id is the layout item name with the looked-up text removed. Each branch
            // assigns it to the control it creates, so the label can point at that control through
            // GetControlId.
            string controlId = (string)ReplaceText(GetLayoutItemName(layoutItem), LookupText(9050), "");
            // The visibility flag and caption are read once here and reused by whichever branch
            // runs. A hidden caption means the label is hidden and no control association is made.
            bool showLabel = IsLayoutItemTextVisible(layoutItem);
            string labelText = (string)GetLayoutItemText(layoutItem);

            // The wrapper is loaded before any branching, so even an unmatched field returns a
            // real item rather than null.
            ValroTixLayoutItem item = (ValroTixLayoutItem)LoadUserControl(GetControlPage(this), LookupText(9056));

            // The type-name test runs before any display-name test, so a designer item of this
            // type always becomes a label, whatever its name.
            if (AreStringsEqual(GetLayoutItemTypeName(layoutItem), LookupText(9156)))
            {
                // This label gets no text here. Its size uses the shared width text for both width
                // and height, and its boldness copies the designer item's caption font.
                ASPxLabel label = new ASPxLabel();
                SetControlId(label, controlId);
                SetControlWidth(label, new Unit((string)LookupText(8050)));
                SetControlHeightUnit(label, new Unit((string)LookupText(8050)));
                SetLayoutItemControl(item, label);
                SetFontInfoBold(GetWebControlFont(label), IsFontBold(GetAppearanceObjectFont(GetAppearanceItemCaption(layoutItem))));
                // Caption pattern used by every branch: set the item label text, point the label
                // at the control's id, then size the control from labelWidth. The false argument
                // appears everywhere except the picture branch, which passes whether picture
                // settings were found.
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(label));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }
                return item;
            }

            // A display name that starts with the looked-up prefix selects a grid instead of a
            // field editor. The prefix is stripped to give the child table name, so a name made of
            // the prefix followed by Orders gives the grid table Orders.
            if (StringStartsWith(displayInfo.fieldDisplayName, LookupText(9190)))
            {
                //Subtable linked to this record
                displayInfo.fieldDisplayName = (string)ReplaceText(displayInfo.fieldDisplayName, LookupText(9190), "");
                // No id is assigned to the grid. The label association uses whatever id
                // GetControlId reports for it.
                BRADEVIOGridView lGrid = (BRADEVIOGridView)LoadUserControl(GetControlPage(this), LookupText(2906));
                SetGridTableName(lGrid, displayInfo.fieldDisplayName);
                SetGridParentTableName(lGrid, TableName);
                // The grid is linked FromParent, with this page's table as parent table and Record
                // as parent entity, so it is tied to the record being edited.
                SetGridType(lGrid, GridLinkType.FromParent);
                SetGridParentRecordEntity(lGrid, Record);
                SetLayoutItemControl(item, lGrid);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(lGrid));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }
                return item;
            }

            // Contact picker for the display name that matches this looked-up text. It receives
            // the page's table name and session manager so it can resolve records itself.
            if (AreStringsEqual(displayInfo.fieldDisplayName, LookupText(8296)))
            {
                BRADEVIOContactPicker scontactPicker = (BRADEVIOContactPicker)LoadUserControl(GetControlPage(this), LookupText(9226));
                SetControlId(scontactPicker, controlId);
                SetLayoutItemControl(item, scontactPicker);
                SetContactPickerTableName(scontactPicker, TableName);
                SetSessionManager(scontactPicker, GetSessionManager(this));
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(scontactPicker));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }

                // On a postback or callback the picker is returned without a value. Record's
                // contacts are only pushed into it on the first request.
                if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                {
                    return item;
                }
                // A new record takes its contact from the contact id stored in the session. A
                // blank id clears the picker.
                if (IsEntityNew(Record))
                {
                    string contactId = (string)GetSessionString(GetAppSession(GetSessionManager(this)), LookupText(9318));
                    if (IsNullOrBlank(contactId))
                    {
                        SetContactPickerValue(scontactPicker, null);
                    }
                    else
                    {
                        // The session id is parsed to a Guid and fetched by id with no sort
                        // criteria. The list is attached to Record before being shown, so the new
                        // record carries the contact when it is saved.
                        ContactList contactList = (ContactList)FetchContactsById(GetContactsSource(activeFramework), new SortCriteria[0], new Guid[] { ParseGuid(contactId) });
                        SetSubEntityContacts(Record, contactList);
                        SetContactPickerValue(scontactPicker, contactList);
                    }
                }
                else
                {
                    // An existing record shows its own linked contacts.
                    SetContactPickerValue(scontactPicker, GetSubEntityContacts(Record, new SortCriteria[0]));
                }
                return item;
            }

            // Company picker. It seeds existing records from their linked companies. New records
            // are seeded from a session source value that says where the edit was started from.
            if (AreStringsEqual(displayInfo.fieldDisplayName, LookupText(8324)))
            {
                BRADEVIOCompanyPicker scompanyPicker = (BRADEVIOCompanyPicker)LoadUserControl(GetControlPage(this), LookupText(9354));
                SetControlId(scompanyPicker, controlId);
                SetLayoutItemControl(item, scompanyPicker);
                SetSessionManager(scompanyPicker, GetSessionManager(this));
                SetCompanyPickerTable(scompanyPicker, TableName);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(scompanyPicker));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }

                // Postbacks and callbacks keep the picker's posted state and skip all seeding
                // below.
                if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                {
                    return item;
                }
                if (!IsEntityNew(Record))
                {
                    SetCompanyPickerValue(scompanyPicker, GetSubEntityCompanies(Record, new SortCriteria[0]));
                    return item;
                }

                // The source comes from the session item under the same key that the group and
                // opportunity branches also read.
                string source = (string)GetWebObjectValue(GetSessionItem(GetAppSession(GetSessionManager(this)), LookupText(9446)));
                // With no stored source, this call uses the contact source and stores the current
                // user's id under the contact id key. The contact path below then looks up the
                // current user's contact. The session source entry itself stays unset.
                if (source == null)
                {
                    source = (string)LookupText(2742);
                    StoreSessionVariable(GetAppSession(GetSessionManager(this)), LookupText(9318), GetUserId(GetCurrentUser(activeFramework)));
                }

                // Contact source: the company comes from the stored contact. Each lookup that
                // finds nothing returns the item with no picker value set.
                if (AreStringsEqual(source, LookupText(2742)))
                {
                    string contactId = (string)GetSessionString(GetAppSession(GetSessionManager(this)), LookupText(9318));
                    if (IsNullOrBlank(contactId))
                    {
                        return item;
                    }
                    ContactList contactList = (ContactList)FetchContactsById(GetContactsSource(activeFramework), new SortCriteria[0], new Guid[] { ParseGuid(contactId) });
                    if (contactList == null || GetDataListCount(contactList) <= 0)
                    {
                        return item;
                    }
                    // Record's contacts are set as a side effect here as well, so a new record
                    // opened from a contact gets both the contact and its company.
                    SetSubEntityContacts(Record, contactList);
                    // Only the first contact in the list is used. Its company id is fetched as a
                    // one-element list.
                    CompanyList companyList = (CompanyList)FetchCompaniesById(GetCompaniesSource(activeFramework), new SortCriteria[0], new Guid[] { GetContactCompanyId(GetContactAt(contactList, 0)) });
                    if (companyList == null || GetDataListCount(companyList) <= 0)
                    {
                        return item;
                    }
                    SetSubEntityCompanies(Record, companyList);
                    SetCompanyPickerValue(scompanyPicker, companyList);
                }
                else if (AreStringsEqual(source, LookupText(5050)))
                {
                    string companyId = (string)GetSessionString(GetAppSession(GetSessionManager(this)), LookupText(9486));
                    if (IsNullOrBlank(companyId))
                    {
                        return item;
                    }
                    CompanyList companyList = (CompanyList)FetchCompaniesById(GetCompaniesSource(activeFramework), new SortCriteria[0], new Guid[] { ParseGuid(companyId) });
                    if (companyList == null || GetDataListCount(companyList) <= 0)
                    {
                        return item;
                    }
                    SetSubEntityCompanies(Record, companyList);
                    SetCompanyPickerValue(scompanyPicker, companyList);
                }
                else
                {
                    // Any other source value clears the picker, and no company is attached.
                    SetCompanyPickerValue(scompanyPicker, null);
                }
                return item;
            }

            // Group picker. It follows the same steps as the company picker, but only a group
            // source in the session seeds a new record.
            if (AreStringsEqual(displayInfo.fieldDisplayName, LookupText(8352)))
            {
                BRADEVIOGroupPicker tgroupPicker = (BRADEVIOGroupPicker)LoadUserControl(GetControlPage(this), LookupText(9522));
                SetControlId(tgroupPicker, controlId);
                SetLayoutItemControl(item, tgroupPicker);
                SetSessionManager(tgroupPicker, GetSessionManager(this));
                SetGroupPickerTable(tgroupPicker, TableName);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(tgroupPicker));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }

                // Postbacks and callbacks return before any group value is set.
                if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                {
                    return item;
                }
                if (!IsEntityNew(Record))
                {
                    SetGroupPickerValue(tgroupPicker, GetSubEntityGroups(Record, new SortCriteria[0]));
                    return item;
                }
                // The session source is compared with the looked-up group source text. No default
                // is applied when the source entry is missing, unlike the company branch.
                if (AreStringsEqual(GetWebObjectValue(GetSessionItem(GetAppSession(GetSessionManager(this)), LookupText(9446))), LookupText(5036)))
                {
                    string groupId = (string)GetSessionString(GetAppSession(GetSessionManager(this)), LookupText(9610));
                    if (IsNullOrBlank(groupId))
                    {
                        return item;
                    }
                    // The group id from the session is fetched, attached to Record and shown as
                    // fetched.
                    GroupList groupList = (GroupList)FetchGroupsById(GetGroupsSource(activeFramework), new SortCriteria[0], new Guid[] { ParseGuid(groupId) });
                    SetSubEntityGroups(Record, groupList);
                    SetGroupPickerValue(tgroupPicker, groupList);
                }
                else
                {
                    // New records opened from any other source start with an empty group picker.
                    SetGroupPickerValue(tgroupPicker, null);
                }
                return item;
            }

            // Opportunity picker, with the same seeding steps as the group picker but with its own
            // source text and session id key.
            if (AreStringsEqual(displayInfo.fieldDisplayName, LookupText(8376)))
            {
                BRADEVIOOppPicker toppPicker = (BRADEVIOOppPicker)LoadUserControl(GetControlPage(this), LookupText(9642));
                SetControlId(toppPicker, controlId);
                SetLayoutItemControl(item, toppPicker);
                SetSessionManager(toppPicker, GetSessionManager(this));
                SetOpportunityPickerTable(toppPicker, TableName);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(toppPicker));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }

                // Postbacks and callbacks keep the posted state.
                if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                {
                    return item;
                }
                if (!IsEntityNew(Record))
                {
                    SetOpportunityPickerValue(toppPicker, GetSubEntityOpportunities(Record, new SortCriteria[0]));
                    return item;
                }
                // Only the looked-up opportunity source seeds a new record. The id is read from
                // its own session key.
                if (AreStringsEqual(GetWebObjectValue(GetSessionItem(GetAppSession(GetSessionManager(this)), LookupText(9446))), LookupText(2760)))
                {
                    string opportunityId = (string)GetSessionString(GetAppSession(GetSessionManager(this)), LookupText(9726));
                    if (IsNullOrBlank(opportunityId))
                    {
                        return item;
                    }
                    // The fetched opportunity list is attached to Record and shown.
                    OpportunityList opportunityList = (OpportunityList)FetchOpportunitiesById(GetOpportunitiesSource(activeFramework), new SortCriteria[0], new Guid[] { ParseGuid(opportunityId) });
                    SetSubEntityOpportunities(Record, opportunityList);
                    SetOpportunityPickerValue(toppPicker, opportunityList);
                }
                else
                {
                    // Any other source leaves the new record's opportunity picker empty.
                    SetOpportunityPickerValue(toppPicker, null);
                }
                return item;
            }

            // The display name is lowered before comparing. The dropdown filters on the client by
            // prefix, allows single selection only and stays open after a pick.
            if (AreStringsEqual(ToLowerText(displayInfo.fieldDisplayName), LookupText(9770)))
            {
                WebDropDown aspxCombo = new WebDropDown();
                SetControlId(aspxCombo, controlId);
                SetDropDownAnimationType(aspxCombo, DropDownAnimationTypes.EaseIn);
                SetAutoFiltering(aspxCombo, AutoFiltering.Client);
                SetAutoFilterQueryType(aspxCombo, AutoFilterQueryTypes.StartsWith);
                SetCloseDropDownOnSelect(aspxCombo, false);
                SetMultipleSelection(aspxCombo, false);
                SetMultiSelectDelimiter(aspxCombo, LookupText(7302));
                SetDropDownWidth(aspxCombo, new Unit((string)LookupText(8050)));

                // One item is added per user in the users source. The text and the value are both
                // the user's contact rendered with ToString.
                User[] users = (User[])GetUsers(GetUsersSource(activeFramework));
                for (int index = 0; index < users.Length; index++)
                {
                    User user = users[index];
                    AddDropDownItem(GetDropDownItems(aspxCombo), new DropDownItem(GetUserContact(user).ToString(), GetUserContact(user).ToString()));
                }

                SetLayoutItemControl(item, aspxCombo);
                SetDropDownDisplayMode(aspxCombo, DropDownDisplayMode.DropDown);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(aspxCombo));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                    // With a visible label, the width is recomputed from GetLabelWidth(1) plus 50.
                    // This replaces the shared width set above.
                    SetDropDownWidth(aspxCombo, new Unit(GetLabelWidth(1) + 50));
                }
                else
                {
                    HideItemLabel(item);
                }

                // Runs on every request, postbacks included. With no Record, the current user's
                // contact string is used. Otherwise GetRecordManager supplies the value, and it is
                // passed to SetDropDownTextField.
                if (Record == null)
                {
                    SetDropDownTextField(aspxCombo, GetUserContact(GetCurrentUser(activeFramework)).ToString());
                }
                else
                {
                    SetDropDownTextField(aspxCombo, GetRecordManager(Record));
                }
                return item;
            }

            // Read-only text box. Its initial text is the display name, but one of the two
            // assignments below always overwrites it.
            if (AreStringsEqual(ToLowerText(displayInfo.fieldDisplayName), LookupText(9806)))
            {
                ASPxTextBox txtBox = new ASPxTextBox();
                SetTextEditText(txtBox, displayInfo.fieldDisplayName);
                SetControlId(txtBox, controlId);
                SetControlWidth(txtBox, new Unit((string)LookupText(8050)));
                SetReadOnly(txtBox, true);
                SetLayoutItemControl(item, txtBox);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(txtBox));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }

                // With no Record, the current user's contact string is shown. Otherwise
                // GetRecordCreator supplies the text. Neither path is gated on postback.
                if (Record == null)
                {
                    SetTextEditText(txtBox, GetUserContact(GetCurrentUser(activeFramework)).ToString());
                }
                else
                {
                    SetTextEditText(txtBox, GetRecordCreator(Record));
                }
                return item;
            }

            // Matched case-insensitively against NameField. The control is a read-only date editor
            // using the custom format built by BuildRecordKey for both display and editing.
            if (AreStringsEqual(ToLowerText(displayInfo.fieldDisplayName), ToLowerText(NameField)))
            {
                ASPxDateEdit dtEdit = new ASPxDateEdit();
                SetControlId(dtEdit, controlId);
                SetControlWidth(dtEdit, new Unit((string)LookupText(8050)));
                SetReadOnly(dtEdit, true);
                SetDateEditFormat(dtEdit, EditFormat.Custom);
                SetTextDisplayFormat(dtEdit, BuildRecordKey());
                SetDateEditFormatString(dtEdit, BuildRecordKey());
                // With no Record, the current time is shown. Otherwise the record's last-modified
                // value is shown.
                if (Record == null)
                {
                    SetEditValue(dtEdit, GetCurrentTime());
                }
                else
                {
                    SetEditValue(dtEdit, GetLastModified(Record));
                }
                SetLayoutItemControl(item, dtEdit);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(dtEdit));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }
                return item;
            }

            // Matched case-insensitively against DescriptionField. The read-only date editor is
            // formatted the same way as the branch above.
            if (AreStringsEqual(ToLowerText(displayInfo.fieldDisplayName), ToLowerText(DescriptionField)))
            {
                ASPxDateEdit dtEdit = new ASPxDateEdit();
                SetControlId(dtEdit, controlId);
                SetControlWidth(dtEdit, new Unit((string)LookupText(8050)));
                SetReadOnly(dtEdit, true);
                SetDateEditFormat(dtEdit, EditFormat.Custom);
                SetLayoutItemControl(item, dtEdit);
                SetTextDisplayFormat(dtEdit, BuildRecordKey());
                SetDateEditFormatString(dtEdit, BuildRecordKey());
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(dtEdit));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }

                // Both a missing Record and an unsaved one show the current time. Only a saved
                // record shows its created date.
                if (Record == null || IsEntityNew(Record))
                {
                    SetEditValue(dtEdit, GetCurrentTime());
                }
                else
                {
                    SetEditValue(dtEdit, GetCreatedDate(Record));
                }
                return item;
            }

            // Read-only text box that shows the current user's contact when there is no Record, or
            // else the value from GetLastEditor.
            if (AreStringsEqual(ToLowerText(displayInfo.fieldDisplayName), LookupText(9840)))
            {
                ASPxTextBox txtBox = new ASPxTextBox();
                SetTextEditText(txtBox, displayInfo.fieldDisplayName);
                SetControlId(txtBox, controlId);
                SetControlWidth(txtBox, new Unit((string)LookupText(8050)));
                SetReadOnly(txtBox, true);
                SetLayoutItemControl(item, txtBox);
                if (showLabel)
                {
                    SetItemLabel(item, labelText);
                    SetLabelAssociatedControlId(item, GetControlId(txtBox));
                    item.SetControlWidthBasedOnLabel(labelWidth, false);
                }
                else
                {
                    HideItemLabel(item);
                }

                if (Record == null)
                {
                    SetTextEditText(txtBox, GetUserContact(GetCurrentUser(activeFramework)).ToString());
                }
                else
                {
                    SetTextEditText(txtBox, GetLastEditor(Record));
                }
                return item;
            }

            // From here the control depends on the custom field definition. The first custom field
            // of customTable whose name matches the display name is used, and an unmatched name
            // returns the bare item.
            FieldAliasMatcher aliasMatcher = new FieldAliasMatcher();
            aliasMatcher.Descriptor = customTable.CustomFields.Where(displayInfo.MatchesDisplayName).FirstOrDefault();
            if (aliasMatcher.Descriptor == null)
            {
                return item;
            }
            // efd is the first extended property set matching the field and can be null. Only the
            // picklist branch reads it, and it is passed on as is.
            ExtendedFieldProperties efd = customTable.ExtendedFieldProperties.Where(aliasMatcher.MatchesExtendedFieldColumn).FirstOrDefault();

            // The field value is read once from Record and stays null when there is no Record. The
            // branches test Record, not fieldValue, before assigning it.
            object fieldValue = null;
            if (Record != null)
            {
                fieldValue = GetPropertyValue(aliasMatcher.Descriptor, Record);
            }

            // parentLink holds the parent table settings so that its MatchesParentTableName
            // predicate can find the parent table descriptor further down.
            ParentLinkContext parentLink = new ParentLinkContext();
            // Data types with no case below fall to default, which returns the item with no
            // control.
            switch (GetFieldDataType(aliasMatcher.Descriptor))
            {
                case FieldDataType.YesNo:
                    {
                        // The check box text is blank, so only the item label names the field.
                        // Read-only follows the field's property, and the value is assigned on
                        // every request whenever Record exists.
                        ASPxCheckBox cb = new ASPxCheckBox();
                        SetControlId(cb, controlId);
                        SetControlWidth(cb, new Unit((string)LookupText(8050)));
                        SetReadOnly(cb, IsPropertyReadOnly(aliasMatcher.Descriptor));
                        SetCheckBoxText(cb, "");
                        SetLayoutItemControl(item, cb);
                        if (showLabel)
                        {
                            SetItemLabel(item, labelText);
                            SetLabelAssociatedControlId(item, GetControlId(cb));
                            item.SetControlWidthBasedOnLabel(labelWidth, false);
                        }
                        else
                        {
                            HideItemLabel(item);
                        }

                        if (Record != null)
                        {
                            SetEditValue(cb, fieldValue);
                        }
                        return item;
                    }
                case FieldDataType.Character:
                case FieldDataType.InitialCaps:
                case FieldDataType.Lowercase:
                case FieldDataType.Uppercase:
                    {
                        // The table settings decide how a text field is shown, in this precedence:
                        // parent link, activity, email, link, picklist and then plain text box.
                        // All three flags are read from the field alias before testing.
                        parentLink.parent = (ParentTableLinkSettings)GetParentSettingsByAlias(tableSettings, GetFieldAlias(aliasMatcher.Descriptor));
                        bool isEmail = IsEmailFieldName(tableSettings, GetFieldAlias(aliasMatcher.Descriptor));
                        bool isLink = IsLinkFieldName(tableSettings, GetFieldAlias(aliasMatcher.Descriptor));
                        bool isActivity = IsActivityFieldName(tableSettings, GetFieldAlias(aliasMatcher.Descriptor));

                        if (parentLink.parent != null)
                        {
                            // The parent link control is told which parent table it points to
                            // before it is attached.
                            BRADEVIOLinkToParent backLink = (BRADEVIOLinkToParent)LoadUserControl(GetControlPage(this), LookupText(10058));
                            backLink.ParentTablename = (string)GetParentTableName(parentLink.parent);
                            SetControlId(backLink, controlId);
                            SetLayoutItemControl(item, backLink);
                            if (showLabel)
                            {
                                SetItemLabel(item, labelText);
                                SetLabelAssociatedControlId(item, GetControlId(backLink));
                                item.SetControlWidthBasedOnLabel(labelWidth, false);
                            }
                            else
                            {
                                HideItemLabel(item);
                            }

                            // On every request, before the postback check, the record's contacts,
                            // companies, groups and opportunities are stored under session keys.
                            // Each key is a looked-up prefix plus the parent table name, so every
                            // parent table gets its own set.
                            StoreSessionVariable(GetAppSession(GetSessionManager(this)), ConcatText(LookupText(3604), GetParentTableName(parentLink.parent)), GetSubEntityContacts(Record, new SortCriteria[0]));
                            StoreSessionVariable(GetAppSession(GetSessionManager(this)), ConcatText(LookupText(3704), GetParentTableName(parentLink.parent)), GetSubEntityCompanies(Record, new SortCriteria[0]));
                            StoreSessionVariable(GetAppSession(GetSessionManager(this)), ConcatText(LookupText(3656), GetParentTableName(parentLink.parent)), GetSubEntityGroups(Record, new SortCriteria[0]));
                            StoreSessionVariable(GetAppSession(GetSessionManager(this)), ConcatText(LookupText(3756), GetParentTableName(parentLink.parent)), GetSubEntityOpportunities(Record, new SortCriteria[0]));

                            // On postbacks and callbacks, the value is the id of the parent entity
                            // stored in the session under the key that the first-request path
                            // writes below. If nothing is stored, no value is set.
                            if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                            {
                                object storedParent = GetSessionItem(GetAppSession(GetSessionManager(this)), ConcatText(LookupText(3532), GetParentTableName(parentLink.parent)));
                                if (storedParent == null)
                                {
                                    return item;
                                }
                                CustomSubEntity parentEntity = (CustomSubEntity)storedParent;
                                SetLinkToParentValue(backLink, GetEntityId(parentEntity).ToString());
                                return item;
                            }

                            // A new record starts with FilterText as its parent id. An existing
                            // record uses its stored property, or an empty string when that is
                            // null.
                            if (IsEntityNew(Record))
                            {
                                SetLinkToParentValue(backLink, FilterText);
                            }
                            else
                            {
                                SetLinkToParentValue(backLink, GetPropertyValue(aliasMatcher.Descriptor, Record) ?? "");
                            }
                            // The id is read back from the control. A blank id ends here without
                            // storing a parent entity.
                            string parentId = GetLinkToParentValue(backLink).ToString();
                            if (IsNullOrBlank(parentId))
                            {
                                return item;
                            }
                            // The parent table descriptor is the first registered custom table
                            // that matches the parent table name. Its sub-entity manager fetches
                            // the parent by the parsed id.
                            CustomEntityList<CustomSubEntity> parentEntities = ((CustomEntityManager<CustomSubEntity>)((CustomEntityManager)GetCustomEntities(activeFramework)).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(TableRegistry.CustomTables.FirstOrDefault(parentLink.MatchesParentTableName)))).GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { ParseGuid(parentId) });
                            if (parentEntities == null || GetCustomSubEntityCount(parentEntities) <= 0)
                            {
                                return item;
                            }
                            // The first fetched parent is stored under the session key that the
                            // postback path reads, so later requests can restore the link value.
                            SetSessionItem(GetAppSession(GetSessionManager(this)), ConcatText(LookupText(3532), GetParentTableName(parentLink.parent)), parentEntities[0]);
                            return item;
                        }

                        if (isActivity)
                        {
                            // The activity control receives the table name, session manager, field
                            // alias and the Activity picker type.
                            BRADEVIOActivityControl aspxActivity = (BRADEVIOActivityControl)LoadUserControl(GetControlPage(this), LookupText(10148));
                            SetControlId(aspxActivity, controlId);
                            SetLayoutItemControl(item, aspxActivity);
                            SetActivityControlTable(aspxActivity, TableName);
                            SetSessionManager(aspxActivity, GetSessionManager(this));
                            SetActivityFieldAlias(aspxActivity, GetFieldAlias(aliasMatcher.Descriptor));
                            SetActivityPickerType(aspxActivity, PickerType.Activity);
                            if (showLabel)
                            {
                                SetItemLabel(item, labelText);
                                SetLabelAssociatedControlId(item, GetControlId(aspxActivity));
                                item.SetControlWidthBasedOnLabel(labelWidth, false);
                            }
                            else
                            {
                                HideItemLabel(item);
                            }

                            // Postbacks and callbacks return before the contact list or value is
                            // set.
                            if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                            {
                                return item;
                            }
                            // A new record passes the ids of its linked contacts, which can be an
                            // empty list, and starts with no activity value.
                            if (IsEntityNew(Record))
                            {
                                ContactList contactList = (ContactList)GetSubEntityContacts(Record, new SortCriteria[0]);
                                List<Guid> contactIds = new List<Guid>();
                                if (contactList != null)
                                {
                                    foreach (Contact contact in contactList)
                                    {
                                        contactIds.Add(GetEntityId(contact));
                                    }
                                }
                                aspxActivity.lstContactId = contactIds;
                                SetActivityControlValue(aspxActivity, null);
                            }
                            else
                            {
                                // An existing record with a blank activity id returns early. In
                                // that case lstContactId is never assigned.
                                object activityValue = GetPropertyValue(aliasMatcher.Descriptor, Record);
                                string activityId = activityValue != null ? activityValue.ToString() : null;
                                if (IsNullOrBlank(activityId))
                                {
                                    return item;
                                }
                                ContactList contactList = (ContactList)GetSubEntityContacts(Record, new SortCriteria[0]);
                                List<Guid> contactIds = new List<Guid>();
                                if (contactList != null)
                                {
                                    foreach (Contact contact in contactList)
                                    {
                                        contactIds.Add(GetEntityId(contact));
                                    }
                                }
                                // The contact ids are gathered the same way as for a new record,
                                // then the stored activity id becomes the value.
                                aspxActivity.lstContactId = contactIds;
                                SetActivityControlValue(aspxActivity, activityId);
                            }
                            return item;
                        }

                        if (isEmail)
                        {
                            // Email control width uses the shared width text. The value is
                            // assigned whenever Record exists, postbacks included.
                            BRADEVIOEmailControl email = (BRADEVIOEmailControl)LoadUserControl(GetControlPage(this), LookupText(10244));
                            SetControlId(email, controlId);
                            SetEmailControlWidth(email, LookupText(8050));
                            SetLayoutItemControl(item, email);
                            if (showLabel)
                            {
                                SetItemLabel(item, labelText);
                                SetLabelAssociatedControlId(item, GetControlId(email));
                                item.SetControlWidthBasedOnLabel(labelWidth, false);
                            }
                            else
                            {
                                HideItemLabel(item);
                            }

                            if (Record != null)
                            {
                                SetEmailControlValue(email, fieldValue);
                            }
                            return item;
                        }

                        if (isLink)
                        {
                            // The link field settings are the first entry matching this field.
                            // Their table name, lowered, selects the picker type.
                            KeyValuePair<string, LinkFieldProperties> linkField = tableSettings.LinkFields.FirstOrDefault(aliasMatcher.MatchesLinkFieldKey);
                            // Contact is the default, so a table name that matches none of the
                            // four looked-up texts still gets a contact picker.
                            PickerType pickerType = PickerType.Contact;
                            if (AreStringsEqual(ToLowerText(GetLinkFieldTable(linkField.Value)), LookupText(10334)))
                            {
                                pickerType = PickerType.Contact;
                            }
                            else if (AreStringsEqual(ToLowerText(GetLinkFieldTable(linkField.Value)), LookupText(10352)))
                            {
                                pickerType = PickerType.Company;
                            }
                            else if (AreStringsEqual(ToLowerText(GetLinkFieldTable(linkField.Value)), LookupText(10370)))
                            {
                                pickerType = PickerType.Group;
                            }
                            else if (AreStringsEqual(ToLowerText(GetLinkFieldTable(linkField.Value)), LookupText(10384)))
                            {
                                pickerType = PickerType.Opp;
                            }

                            // The link control is given the field alias, table name, picker type
                            // and session manager so it can look up its own target.
                            BRADEVIOLinkControl linkControl = (BRADEVIOLinkControl)LoadUserControl(GetControlPage(this), LookupText(10410));
                            SetControlId(linkControl, controlId);
                            SetLinkControlFieldAlias(linkControl, GetFieldAlias(aliasMatcher.Descriptor));
                            SetLinkControlTable(linkControl, TableName);
                            SetLinkControlPickerType(linkControl, pickerType);
                            SetLayoutItemControl(item, linkControl);
                            SetSessionManager(linkControl, GetSessionManager(this));
                            if (showLabel)
                            {
                                SetItemLabel(item, labelText);
                                SetLabelAssociatedControlId(item, GetControlId(linkControl));
                                item.SetControlWidthBasedOnLabel(labelWidth, false);
                            }
                            else
                            {
                                HideItemLabel(item);
                            }

                            // The value is set only on a first request with a Record present.
                            if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)) || Record == null)
                            {
                                return item;
                            }
                            // The field value is read as a string. A blank string clears the
                            // control, and any other string is parsed to a Guid, which becomes the
                            // value.
                            string linkId = (string)GetWebObjectValue(fieldValue);
                            if (IsNullOrBlank(linkId))
                            {
                                SetLinkControlValue(linkControl, null);
                            }
                            else
                            {
                                SetLinkControlValue(linkControl, ParseGuid(linkId));
                            }
                            return item;
                        }

                        // Picklist dropdown. It filters on the server by prefix, accepts custom
                        // values, and always starts with an empty item so the field can be left
                        // blank.
                        if (GetPickListLinked(efd))
                        {
                            WebDropDown aspxCombo3 = new WebDropDown();
                            SetControlId(aspxCombo3, controlId);
                            SetDropDownAnimationType(aspxCombo3, DropDownAnimationTypes.EaseIn);
                            SetAutoFiltering(aspxCombo3, AutoFiltering.Server);
                            SetAutoFilterQueryType(aspxCombo3, AutoFilterQueryTypes.StartsWith);
                            SetCloseDropDownOnSelect(aspxCombo3, false);
                            SetCustomValuesEnabled(aspxCombo3, true);
                            SetMultiSelectDelimiter(aspxCombo3, LookupText(7302));
                            SetDropDownWidth(aspxCombo3, new Unit((string)LookupText(10498)));
                            // maxLength starts at 1 and tracks the longest item value. For
                            // example, values A, Red and Green leave it at 5. Descriptions are not
                            // counted.
                            int maxLength = 1;
                            AddDropDownItem(GetDropDownItems(aspxCombo3), new DropDownItem("", ""));

                            foreach (PickListItemValue plv in efd.PickListValues)
                            {
                                string itemValue = GetPickListItemValue(plv).ToString();
                                object description = GetPickListItemDescription(plv);
                                string itemDescription = description != null ? description.ToString() : null;
                                if (GetStringLength(itemValue) > maxLength)
                                {
                                    maxLength = GetStringLength(itemValue);
                                }
                                if (IsNullOrBlank(itemDescription))
                                {
                                    AddDropDownItem(GetDropDownItems(aspxCombo3), new DropDownItem(GetPickListItemValue(plv).ToString(), GetPickListItemValue(plv).ToString()));
                                }
                                else
                                {
                                    // With a description, the item text is the value, the
                                    // looked-up separator and the description. The item value
                                    // stays the bare picklist value, so only the raw value is
                                    // stored.
                                    AddDropDownItem(GetDropDownItems(aspxCombo3), new DropDownItem((string)ConcatStrings(GetPickListItemValue(plv)?.ToString(), LookupText(5388), itemDescription), GetPickListItemValue(plv).ToString()));
                                }
                            }

                            // A read-only or limited-to-list field starts as ReadOnlyList here.
                            // The block further down sets the final mode.
                            if (IsPropertyReadOnly(aliasMatcher.Descriptor) || GetLimitedToList(efd))
                            {
                                SetDropDownDisplayMode(aspxCombo3, DropDownDisplayMode.ReadOnlyList);
                            }
                            SetLayoutItemControl(item, aspxCombo3);
                            if (showLabel)
                            {
                                SetItemLabel(item, labelText);
                                SetLabelAssociatedControlId(item, GetControlId(aspxCombo3));
                                item.SetControlWidthBasedOnLabel(labelWidth, false);
                                // With a visible label, the width follows the longest value: for
                                // maxLength 5 it becomes GetLabelWidth(5) plus 50.
                                SetDropDownWidth(aspxCombo3, new Unit(GetLabelWidth(maxLength) + 50));
                            }
                            else
                            {
                                HideItemLabel(item);
                            }

                            // For an editable property, this branch decides the final display mode
                            // and overrides the ReadOnlyList mode set above. A limited list ends up as DropDown with
                            // custom values off, and any other list as DropDownList with custom
                            // values on.
                            if (IsPropertyReadOnly(aliasMatcher.Descriptor))
                            {
                                // A read-only field keeps ReadOnlyList and accepts no custom
                                // value.
                                SetCustomValueSelection(aspxCombo3, false);
                            }
                            else if (GetLimitedToList(efd))
                            {
                                SetDropDownDisplayMode(aspxCombo3, DropDownDisplayMode.DropDown);
                                SetCustomValueSelection(aspxCombo3, false);
                            }
                            else
                            {
                                SetDropDownDisplayMode(aspxCombo3, DropDownDisplayMode.DropDownList);
                                SetCustomValueSelection(aspxCombo3, true);
                            }

                            // Multi-select fields use check boxes. Single-select fields instead
                            // get the looked-up client script for selection changes.
                            if (GetMultiSelect(efd))
                            {
                                SetMultipleSelection(aspxCombo3, true);
                                SetMultipleSelectionType(aspxCombo3, DropDownMultipleSelectionType.Checkbox);
                            }
                            else
                            {
                                SetClientSelectionChangedScript(GetClientEvents(aspxCombo3), LookupText(10508));
                            }

                            // Without a Record no value is set. Postbacks and existing records
                            // forward the stored field value. A new record takes the picklist
                            // default both as current value and as forwarded value.
                            if (Record != null)
                            {
                                if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                                {
                                    ForwardValue(GetWebObjectValue(fieldValue), aspxCombo3);
                                }
                                else if (IsEntityNew(Record))
                                {
                                    SetCurrentValue(aspxCombo3, GetWebObjectValue(GetDefaultValue(efd)));
                                    ForwardValue(GetWebObjectValue(GetDefaultValue(efd)), aspxCombo3);
                                }
                                else
                                {
                                    ForwardValue(GetWebObjectValue(fieldValue), aspxCombo3);
                                }
                            }

                            // Only dropdowns for a field with an alias are added to dropDowns.
                            if (GetFieldAlias(aliasMatcher.Descriptor) == null)
                            {
                                return item;
                            }
                            dropDowns.Add(aspxCombo3);
                            // A dropdown becomes cascade-aware only when some cascade setting
                            // names this field as its source column.
                            if (cascadeSettings.FirstOrDefault(aliasMatcher.MatchesCascadingSourceColumn) == null)
                            {
                                return item;
                            }
                            SetKeepFocusOnSelection(aspxCombo3, false);
                            SetCloseDropDownOnSelect(aspxCombo3, true);
                            // Cascade sources close on select and post back on each selection
                            // change so ApplyCascadeSettings can run on the server.
                            SetSelectionChangedPostBack(GetAutoPostBackFlags(aspxCombo3), Infragistics.Web.UI.AutoPostBackFlag.On);
                            // Removing the handler before adding it keeps ApplyCascadeSettings
                            // attached to this dropdown at most once.
                            RemoveSelectionChangedHandler(aspxCombo3, new DropDownSelectionChangedEventHandler(ApplyCascadeSettings));
                            AddSelectionChangedHandler(aspxCombo3, new DropDownSelectionChangedEventHandler(ApplyCascadeSettings));
                            return item;
                        }

                        // Plain text box, read-only when the field's property is.
                        ASPxTextBox txtBox = new ASPxTextBox();
                        SetTextEditText(txtBox, displayInfo.fieldDisplayName);
                        SetControlId(txtBox, controlId);
                        SetControlWidth(txtBox, new Unit((string)LookupText(8050)));
                        SetReadOnly(txtBox, IsPropertyReadOnly(aliasMatcher.Descriptor));
                        SetLayoutItemControl(item, txtBox);
                        if (showLabel)
                        {
                            SetItemLabel(item, labelText);
                            SetLabelAssociatedControlId(item, GetControlId(txtBox));
                            item.SetControlWidthBasedOnLabel(labelWidth, false);
                        }
                        else
                        {
                            HideItemLabel(item);
                        }

                        // Postbacks and callbacks return before a value or sequence number is
                        // assigned.
                        if (IsPostBackRequest(GetControlPage(this)) || IsPageCallback(GetControlPage(this)))
                        {
                            return item;
                        }
                        // A field counts as sequential when the table settings have an entry
                        // matching its alias. Existing records and non-sequential fields simply
                        // show the stored value.
                        KeyValuePair<string, SequentialFieldProperties> sqField = tableSettings.SequentialFields.FirstOrDefault(aliasMatcher.MatchesSequentialFieldAlias);
                        if (!IsEntityNew(Record) || sqField.Value == null)
                        {
                            SetEditValue(txtBox, fieldValue);
                            return item;
                        }

                        // A new record with sequence settings gets the next counter value for this
                        // table and field, starting from the configured initial value.
                        int nextNumber = IncrementSequentialCounter(new SequentialFieldManager(false), TableName, GetFieldAlias(aliasMatcher.Descriptor), GetSequenceInitialValue(sqField.Value), false);
                        string prefix = (string)GetSequencePrefix(sqField.Value);
                        string suffix = (string)GetSequenceSuffix(sqField.Value);
                        // When the number already has at least the minimum digits, it is joined as
                        // is. For example, prefix INV-, number 42, empty suffix and minimum 2 give
                        // INV-42.
                        if (GetStringLength(nextNumber.ToString()) >= GetSequenceMinimumDigits(sqField.Value))
                        {
                            SetEditValue(txtBox, ConcatStrings(prefix, nextNumber.ToString(), suffix));
                        }
                        else
                        {
                            // Shorter numbers are formatted with the looked-up format text
                            // followed by the minimum digit count. Number 7 with minimum 3 uses
                            // that text followed by 3.
                            int padding = GetSequenceMinimumDigits(sqField.Value);
                            SetEditValue(txtBox, ConcatStrings(prefix, nextNumber.ToString((string)ConcatText(LookupText(2036), padding.ToString())), suffix));
                        }
                        return item;
                    }
                case FieldDataType.Memo:
                    {
                        // A memo field registered as a picture field gets an image control. Any
                        // other memo field gets a multi-line text editor.
                        if (IsPictureFieldName(tableSettings, GetFieldAlias(aliasMatcher.Descriptor)))
                        {
                            BRADEVIOImageControl imgc = (BRADEVIOImageControl)LoadUserControl(GetControlPage(this), LookupText(9956));
                            SetImageControlTable(imgc, TableName);
                            SetControlId(imgc, controlId);
                            SetLayoutItemControl(item, imgc);
                            bool hasPictureSettings = false;
                            // When picture settings exist, they supply the resize flag, width and
                            // height. hasPictureSettings then goes to the label width call as its
                            // second argument.
                            KeyValuePair<string, PictureFieldProperties> pfd = tableSettings.PictureFields.FirstOrDefault(aliasMatcher.MatchesPictureFieldKey);
                            if (pfd.Value != null)
                            {
                                hasPictureSettings = true;
                                SetImageResize(imgc, GetAutoResize(pfd.Value));
                                SetImageControlWidth(imgc, GetPictureWidth(pfd.Value));
                                SetImageControlHeight(imgc, GetPictureHeight(pfd.Value));
                                SetImageFrameWidth(imgc, LookupText(8050));
                            }
                            if (showLabel)
                            {
                                SetItemLabel(item, labelText);
                                SetLabelAssociatedControlId(item, GetControlId(imgc));
                                item.SetControlWidthBasedOnLabel(labelWidth, hasPictureSettings);
                            }
                            else
                            {
                                HideItemLabel(item);
                            }

                            // On postback or callback the image keeps its posted state.
                            if (IsPageCallback(GetControlPage(this)) || IsPostBackRequest(GetControlPage(this)))
                            {
                                return item;
                            }
                            // A new record starts with an empty image value. An existing record
                            // shows the stored field value.
                            if (IsEntityNew(Record))
                            {
                                SetImageControlValue(imgc, "");
                            }
                            else
                            {
                                SetImageControlValue(imgc, fieldValue);
                            }
                            return item;
                        }

                        // The memo's width and height use the shared width text, and the item
                        // height comes from its own looked-up text. Its value is assigned whenever
                        // Record exists.
                        ASPxMemo aspxMemo = new ASPxMemo();
                        SetTextEditText(aspxMemo, displayInfo.fieldDisplayName);
                        SetControlId(aspxMemo, controlId);
                        SetControlWidth(aspxMemo, new Unit((string)LookupText(8050)));
                        SetControlHeightUnit(aspxMemo, new Unit((string)LookupText(8050)));
                        SetLayoutItemControl(item, aspxMemo);
                        SetReadOnly(aspxMemo, IsPropertyReadOnly(aliasMatcher.Descriptor));
                        SetLayoutItemHeight(item, LookupText(10046));
                        if (showLabel)
                        {
                            SetItemLabel(item, labelText);
                            SetLabelAssociatedControlId(item, GetControlId(aspxMemo));
                            item.SetControlWidthBasedOnLabel(labelWidth, false);
                        }
                        else
                        {
                            HideItemLabel(item);
                        }

                        if (Record != null)
                        {
                            SetEditValue(aspxMemo, fieldValue);
                        }
                        return item;
                    }
                case FieldDataType.URL:
                    {
                        // URL control with the shared width. Its value is assigned whenever Record
                        // exists, postbacks included.
                        BRADEVIOUrlControl urlc = (BRADEVIOUrlControl)LoadUserControl(GetControlPage(this), LookupText(9870));
                        SetControlId(urlc, controlId);
                        SetUrlControlWidth(urlc, LookupText(8050));
                        SetLayoutItemControl(item, urlc);
                        if (showLabel)
                        {
                            SetItemLabel(item, labelText);
                            SetLabelAssociatedControlId(item, GetControlId(urlc));
                            item.SetControlWidthBasedOnLabel(labelWidth, false);
                        }
                        else
                        {
                            HideItemLabel(item);
                        }

                        if (Record != null)
                        {
                            SetUrlControlValue(urlc, fieldValue);
                        }
                        return item;
                    }
                case FieldDataType.Number:
                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                    {
                        // A numeric field listed among the progress fields becomes a track bar
                        // instead of a spin editor.
                        KeyValuePair<string, ProgressFieldProperties> progressField = tableSettings.ProgressFields.FirstOrDefault(aliasMatcher.MatchesProgressFieldAlias);
                        if (progressField.Value != null)
                        {
                            ASPxTrackBar trackBar = new ASPxTrackBar();
                            // The track bar runs from 0 to 100 in steps of 1, with a bold,
                            // overlined font and a looked-up scale label format.
                            SetTrackBarMax(trackBar, new decimal(100));
                            SetTrackBarMin(trackBar, decimal.Zero);
                            SetControlId(trackBar, controlId);
                            SetControlWidth(trackBar, new Unit((string)LookupText(8050)));
                            SetReadOnly(trackBar, IsPropertyReadOnly(aliasMatcher.Descriptor));
                            SetTrackBarStep(trackBar, decimal.One);
                            SetTrackBarScalePosition(trackBar, ScalePosition.RightOrBottom);
                            SetFontInfoBold(GetWebControlFont(trackBar), true);
                            SetFontOverline(GetWebControlFont(trackBar), true);
                            SetTrackBarScaleLabelFormat(trackBar, LookupText(10552));
                            SetLayoutItemControl(item, trackBar);
                            if (showLabel)
                            {
                                SetItemLabel(item, labelText);
                                SetLabelAssociatedControlId(item, GetControlId(trackBar));
                                item.SetControlWidthBasedOnLabel(labelWidth, false);
                            }
                            else
                            {
                                HideItemLabel(item);
                            }

                            if (Record != null)
                            {
                                SetEditValue(trackBar, fieldValue);
                            }
                            return item;
                        }

                        // Spin editor for the remaining numeric fields, with null values turned
                        // off.
                        ASPxSpinEdit spinEdit = new ASPxSpinEdit();
                        SetTextEditText(spinEdit, displayInfo.fieldDisplayName);
                        SetControlId(spinEdit, controlId);
                        SetControlWidth(spinEdit, new Unit((string)LookupText(8050)));
                        SetReadOnly(spinEdit, IsPropertyReadOnly(aliasMatcher.Descriptor));
                        SetLayoutItemControl(item, spinEdit);
                        SetSpinEditAllowNull(spinEdit, false);
                        // Only non-Number types reach this block. They get the float number
                        // type, decimal places from the exactly matched extended field properties,
                        // and a display format that ends in the decimal count.
                        if (GetFieldDataType(aliasMatcher.Descriptor) != FieldDataType.Number)
                        {
                            SetSpinEditNumberType(spinEdit, SpinEditNumberType.Float);
                            // Decimal places come from an exact extended property match, looked up
                            // separately from efd.
                            SetSpinEditDecimalPlaces(spinEdit, GetRightDecimals(customTable.ExtendedFieldProperties.Where(aliasMatcher.MatchesExtendedFieldExact).FirstOrDefault()));
                            int decimalPlaces = GetSpinEditDecimalPlaces(spinEdit);
                            if (GetFieldDataType(aliasMatcher.Descriptor) == FieldDataType.Currency)
                            {
                                // Currency and Decimal each append the decimal count to their own
                                // looked-up format text. For example, 2 decimal places gives that
                                // text followed by 2.
                                SetTextDisplayFormat(spinEdit, ConcatText(LookupText(10566), decimalPlaces.ToString()));
                            }
                            else
                            {
                                SetTextDisplayFormat(spinEdit, ConcatText(LookupText(10572), decimalPlaces.ToString()));
                            }
                        }
                        if (showLabel)
                        {
                            SetItemLabel(item, labelText);
                            SetLabelAssociatedControlId(item, GetControlId(spinEdit));
                            item.SetControlWidthBasedOnLabel(labelWidth, false);
                        }
                        else
                        {
                            HideItemLabel(item);
                        }

                        if (Record != null)
                        {
                            SetEditValue(spinEdit, fieldValue);
                        }
                        return item;
                    }
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.AnnualEvent:
                    {
                        ASPxDateEdit dtEdit = new ASPxDateEdit();
                        SetControlId(dtEdit, controlId);
                        SetControlWidth(dtEdit, new Unit((string)LookupText(8050)));
                        SetReadOnly(dtEdit, IsPropertyReadOnly(aliasMatcher.Descriptor));
                        SetDateEditFormat(dtEdit, EditFormat.Custom);
                        // Date and AnnualEvent fields use the format from ReadUserKey. DateTime
                        // fields use the format from BuildRecordKey.
                        if (GetFieldDataType(aliasMatcher.Descriptor) == FieldDataType.Date || GetFieldDataType(aliasMatcher.Descriptor) == FieldDataType.AnnualEvent)
                        {
                            SetTextDisplayFormat(dtEdit, ReadUserKey());
                            SetDateEditFormatString(dtEdit, ReadUserKey());
                        }
                        else
                        {
                            SetTextDisplayFormat(dtEdit, BuildRecordKey());
                            SetDateEditFormatString(dtEdit, BuildRecordKey());
                        }

                        if (Record != null)
                        {
                            // A null value with a Record present shows DateTime.MinValue. Any
                            // non-null value must be a boxed DateTime, or the cast throws
                            // InvalidCastException.
                            if (fieldValue == null)
                            {
                                SetDateEditDate(dtEdit, DateTime.MinValue);
                            }
                            else
                            {
                                SetDateEditDate(dtEdit, (DateTime)fieldValue);
                            }
                        }
                        if (showLabel)
                        {
                            SetItemLabel(item, labelText);
                            SetLabelAssociatedControlId(item, GetControlId(dtEdit));
                            item.SetControlWidthBasedOnLabel(labelWidth, false);
                        }
                        else
                        {
                            HideItemLabel(item);
                        }
                        // Here the control is attached after the label is set. The association
                        // still works because the id was assigned at the start of the case.
                        SetLayoutItemControl(item, dtEdit);
                        return item;
                    }
                case FieldDataType.Time:
                    {
                        // The time editor follows the same value rules as dates: null becomes
                        // DateTime.MinValue, and any other value must be a DateTime.
                        ASPxTimeEdit tmEdit = new ASPxTimeEdit();
                        SetControlId(tmEdit, controlId);
                        SetControlWidth(tmEdit, new Unit((string)LookupText(8050)));
                        SetReadOnly(tmEdit, IsPropertyReadOnly(aliasMatcher.Descriptor));
                        if (Record != null)
                        {
                            if (fieldValue == null)
                            {
                                SetEditValue(tmEdit, DateTime.MinValue);
                            }
                            else
                            {
                                SetEditValue(tmEdit, (DateTime)fieldValue);
                            }
                        }
                        if (showLabel)
                        {
                            SetItemLabel(item, labelText);
                            SetLabelAssociatedControlId(item, GetControlId(tmEdit));
                            item.SetControlWidthBasedOnLabel(labelWidth, false);
                        }
                        else
                        {
                            HideItemLabel(item);
                        }
                        SetLayoutItemControl(item, tmEdit);
                        return item;
                    }
                // Any other data type returns the item with no control and no label change.
                default:
                    return item;
            }
        }
    }
}
