/*
 * Fills the controls of a DevExpress layout on the custom-record editor form, either from an
 * existing custom sub-entity record or, for a new record, with defaults taken from the parent
 * record, the current Act! context and the table settings. ReloadFieldData first creates the
 * record when not editing and writes the parent link into it. It then walks the top-level layout
 * items and uses each item's Tag name to pick a branch: embedded child grids,
 * contact/company/group/opportunity link controls, system fields, editors chosen by field data
 * type, parent/activity/entity link fields, checked lists, and plain text with sequential
 * numbering. It reads form state set elsewhere, such as IsEditing, Record, ParentRecordEntity,
 * customTable, TableSettings, dataLayout, GridType and RecordType. Any exception is logged and
 * shown to the user rather than thrown.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.UI;
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.XtraBars.Ribbon;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Scripting.Base;
using ValroTix.Shared;
using ValroTix.Utilities;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Act.UI.PickList;
using System.Windows.Forms;
using Act.Shared.ComponentModel;
using ValroTix.Lic;

namespace ValroTix.Controls
{
    public partial class EditRecordForm : RibbonForm
    {
        #region Properties (Editor)
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its callers, so it always runs
        /// as its own stack frame.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ReloadFieldData()
        {
            // isInitialized is set before the try block, so it is true for every control change
            // made below. The finally block lowers it again even when loading fails or returns
            // early.
            isInitialized = true;
            // Layout is suspended for the whole pass. The matching ResumeXtraFormLayout sits in
            // finally, so every early return (missing layout, missing child grid) still resumes
            // it.
            SuspendXtraFormLayout(this);
            try
            {
                // Only new records are created here. In edit mode Record must already hold the
                // entity being edited, because every branch below reads from it.
                if (this.IsEditing == false)
                {
                    LogMessage(logger, "Initializing New Record For Editing");
                    // The sub-entity manager is reached through the Act! application, its
                    // framework and its custom entity manager, then typed to CustomSubEntity for
                    // the descriptor of customTable.
                    CustomEntityManager<CustomSubEntity> subEntityManager = ((CustomEntityManager)GetCustomEntities(GetApplicationFramework(GetActApplication()))).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(customTable));
                    // From here on Record is a fresh, unsaved entity. The control branches below
                    // bind to it and show its defaults.
                    this.Record = subEntityManager.CreateCustomEntity();
                    // When the form was opened from a parent record, the new child is linked to
                    // that parent before any control is filled. This lets controls read the link
                    // later.
                    if (this.ParentRecordEntity != null)
                    {
                        ParentLinkFilter parentFilter = new ParentLinkFilter();
                        // The link settings are looked up by ParentTableName. With no settings for
                        // that parent, the record is left unlinked and no message is shown.
                        parentFilter.parent = (ParentTableLinkSettings)GetParentSettingsByTableName2(TableSettings, this.ParentTableName);
                        if (parentFilter.parent != null)
                        {
                            // MatchesParentField picks the custom field named by the parent
                            // settings. The parent's entity id is written into it as a string, so
                            // the link field holds an id, not a display name.
                            MutableEntityFieldDescriptor custField = customTable.CustomFields.Where(parentFilter.MatchesParentField).FirstOrDefault();
                            if (custField != null)
                                SetPropertyDescriptorValue(custField, this.Record, GetEntityId(this.ParentRecordEntity).ToString());
                        }
                    }
                }

                // This check runs after record creation, so a new record object already exists
                // when the form cancels. Setting DialogResult to Cancel closes a form shown with
                // ShowDialog.
                if (isLayoutMissing)
                {
                    LogAndPromptError2(logger, GetNoLayoutFoundMessage());
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                // A missing layout or a missing root simply leaves the controls empty. No message
                // is shown, unlike the isLayoutMissing case above.
                if (dataLayout == null)
                    return;
                if (dataLayout.Root == null)
                    return;
                // Each item directly in Root.Items is visited. Items that are not
                // LayoutControlItem, such as groups and spacers, are skipped by the cast check
                // below.
                foreach (BaseLayoutItem di in dataLayout.Root.Items)
                {
                    // A new FieldRowContext is made for each item. Its Matches* predicates, used
                    // in the LINQ lookups below, compare against this item's name and field only.
                    FieldRowContext fieldRow = new FieldRowContext();
                    LayoutControlItem lci = di as LayoutControlItem;
                    if (lci == null)
                        continue;
                    // The Tag must hold a string. Any other type throws here and lands in the
                    // outer catch, which ends the whole load.
                    string itemName = (string)lci.Tag;
                    // The stripped name drives every branch below. The first four branches compare
                    // it in lower case against lower-cased resource strings.
                    fieldRow.sFieldName = StripPrefix(itemName);

                    // A name starting with the text of GetString(17954) marks a child grid
                    // embedded in the layout. The remainder of the name is treated as the child
                    // table name.
                    if (StartsWithText(LowerCase(fieldRow.sFieldName), ToLowerString(GetString(17954))))
                    {
                        //Child grid embedded in the layout
                        ValroTixCustomTableGridView childGrid = lci.Control as ValroTixCustomTableGridView;
                        // The child table name is the field name with the text of GetString(17954)
                        // replaced by an empty string.
                        string childTableName = (string)ReplaceText(fieldRow.sFieldName, GetString(17954), "");
                        // A visible item whose control is not a grid stops the entire load after a
                        // warning, so the items after it stay unfilled. A hidden item of this kind
                        // is just skipped.
                        if (childGrid == null && IsLayoutItemVisible(lci))
                        {
                            ShowMessageBox(ConcatThreeStrings(GetString(18818), childTableName, GetString(18932)), GetString(628), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (childGrid == null)
                            continue;
                        // The grid gets this table as its parent, the current Record, and whether
                        // that record is saved before it is initialised. InitializeGrid can then
                        // set it up as a ChildView of this table before ReloadGridView2 loads its
                        // rows.
                        SetGridParentTableName(childGrid, this.TableName);
                        SetGridParentRecordEntity(childGrid, this.Record);
                        // The record counts as saved only in edit mode. A new record has just been
                        // created above and has not been stored yet.
                        if (this.IsEditing)
                            SetGridParentRecordSaved(childGrid, true);
                        else
                            SetGridParentRecordSaved(childGrid, false);
                        childGrid.InitializeGrid(childTableName, this.RecordType, GridLinkType.ChildView, this.TableName);
                        ReloadGridView2(childGrid);
                    }
                    else if (StringEquals(LowerCase(fieldRow.sFieldName), ToLowerString(GetString(17990))))
                    {
                        // Contacts link control. In edit mode it shows the contacts already linked
                        // to the record. For a new record the control is bound to Record, then
                        // pre-filled from the parent, the current contact, or nothing, depending
                        // on the parent, GridType and RecordType.
                        ActApplication contactApp = GetActApplication();
                        ucLinkToContacts lcI = lci.Control as ucLinkToContacts;
                        if (lcI == null)
                            continue;
                        if (this.IsEditing)
                        {
                            // The list of linked contacts is fetched with an empty SortCriteria
                            // array, so no sort order is requested.
                            SetLinkContactsEditValue(lcI, GetCustomSubEntityContacts(this.Record, new SortCriteria[0]));
                            continue;
                        }
                        SetLinkContactsEntity(lcI, this.Record);
                        if (this.ParentRecordEntity != null)
                        {
                            ContactList parentContacts = (ContactList)GetCustomSubEntityContacts(this.ParentRecordEntity, new SortCriteria[0]);
                            // The parent's contacts are copied only when the parent has at least
                            // one. An empty or null list leaves the control's value untouched
                            // rather than clearing it.
                            if (parentContacts != null && GetDataListCount(parentContacts) > 0)
                                SetLinkContactsEditValue(lcI, parentContacts);
                        }
                        else if (this.GridType == GridLinkType.SubEntity)
                        {
                            // For a SubEntity grid, the current contact is pre-filled only when
                            // the grid's record type is Contact. Every other record type gets an
                            // explicit null.
                            if (this.RecordType == GridRecordType.Contact)
                                SetLinkContactsEditValue(lcI, GetContactAsContactList2(GetFrameworkContacts(GetApplicationFramework(contactApp)), GetCurrentContact(GetApplicationState(contactApp))));
                            else
                                SetLinkContactsEditValue(lcI, null);
                        }
                        else if (this.GridType == GridLinkType.ListView)
                        {
                            // A ListView grid always starts a new record with the current contact,
                            // regardless of RecordType.
                            SetLinkContactsEditValue(lcI, GetContactAsContactList2(GetFrameworkContacts(GetApplicationFramework(contactApp)), GetCurrentContact(GetApplicationState(contactApp))));
                        }
                        continue;
                    }
                    else if (StringEquals(LowerCase(fieldRow.sFieldName), ToLowerString(GetString(18018))))
                    {
                        ActApplication companyApp = GetActApplication();
                        // Companies link control. Its structure matches the contacts branch. Edit
                        // mode shows linked companies, and a new record takes them from the parent
                        // or from the current Act! context.
                        ucLinkToCompanies lcI = lci.Control as ucLinkToCompanies;
                        if (lcI == null)
                            continue;
                        if (this.IsEditing)
                        {
                            SetLinkCompaniesEditValue(lcI, GetCustomSubEntityCompanies(this.Record, new SortCriteria[0]));
                            continue;
                        }
                        SetLinkCompaniesEntity(lcI, this.Record);
                        if (this.ParentRecordEntity != null)
                        {
                            CompanyList parentCompanies = (CompanyList)GetCustomSubEntityCompanies(this.ParentRecordEntity, new SortCriteria[0]);
                            if (parentCompanies != null && GetDataListCount(parentCompanies) > 0)
                                SetLinkCompaniesEditValue(lcI, parentCompanies);
                        }
                        else if (this.GridType == GridLinkType.SubEntity)
                        {
                            // For a Contact record type, the company is found through the current
                            // contact's company id, wrapped in a one-element Guid array. For a
                            // Company record type, the current company is used directly.
                            if (this.RecordType == GridRecordType.Contact)
                                SetLinkCompaniesEditValue(lcI, GetCompaniesByIdSorted(GetFrameworkCompanies(GetApplicationFramework(companyApp)), new SortCriteria[0], new Guid[] { GetContactCompanyId(GetCurrentContact(GetApplicationState(companyApp))) }));
                            else if (this.RecordType == GridRecordType.Company)
                                SetLinkCompaniesEditValue(lcI, GetCompanyAsCompanyList2(GetFrameworkCompanies(GetApplicationFramework(companyApp)), GetCurrentCompany(GetApplicationState(companyApp))));
                            else
                                SetLinkCompaniesEditValue(lcI, null);
                        }
                        else if (this.GridType == GridLinkType.ListView)
                        {
                            // A ListView grid prefers the current contact. If none is current, it
                            // falls back to the logged-in user's own contact, so there is always a
                            // contact whose company id can be looked up.
                            Contact currentContact;
                            if (GetCurrentContact(GetApplicationState(companyApp)) != null)
                                currentContact = (Contact)GetCurrentContact(GetApplicationState(companyApp));
                            else
                                currentContact = (Contact)GetUserContact(GetCurrentUser(GetApplicationFramework(companyApp)));
                            // The company list is requested by the single company id of the chosen
                            // contact, with no sort criteria.
                            SetLinkCompaniesEditValue(lcI, GetCompaniesByIdSorted(GetFrameworkCompanies(GetApplicationFramework(companyApp)), new SortCriteria[0], new Guid[] { GetContactCompanyId(currentContact) }));
                        }
                        continue;
                    }
                    else if (StringEquals(LowerCase(fieldRow.sFieldName), ToLowerString(GetString(18046))))
                    {
                        ActApplication groupApp = GetActApplication();
                        // Groups link control. Edit mode and the SubEntity branch set selected
                        // records, while the parent branch sets the edit value. There is no
                        // ListView branch here, so a new record in a ListView grid starts with no
                        // groups set.
                        ucLinkToGroups lcI = lci.Control as ucLinkToGroups;
                        if (lcI == null)
                            continue;
                        if (this.IsEditing)
                        {
                            SetLinkGroupsSelectedRecords(lcI, GetCustomSubEntityGroups(this.Record, new SortCriteria[0]));
                            continue;
                        }
                        SetLinkGroupsEntity(lcI, this.Record);
                        if (this.ParentRecordEntity != null)
                        {
                            GroupList parentGroups = (GroupList)GetCustomSubEntityGroups(this.ParentRecordEntity, new SortCriteria[0]);
                            if (parentGroups != null && GetDataListCount(parentGroups) > 0)
                                SetLinkGroupsEditValue(lcI, parentGroups);
                        }
                        else if (this.GridType == GridLinkType.SubEntity)
                        {
                            // In a SubEntity grid, the current group is pre-selected only for the
                            // Group record type. Contact and all other record types get null.
                            if (this.RecordType == GridRecordType.Contact)
                                SetLinkGroupsSelectedRecords(lcI, null);
                            else if (this.RecordType == GridRecordType.Group)
                                SetLinkGroupsSelectedRecords(lcI, GetGroupAsGroupList2(GetFrameworkGroups(GetApplicationFramework(groupApp)), GetCurrentGroup(GetApplicationState(groupApp))));
                            else
                                SetLinkGroupsSelectedRecords(lcI, null);
                        }
                        continue;
                    }
                    else if (StringEquals(LowerCase(fieldRow.sFieldName), ToLowerString(GetString(18070))))
                    {
                        ActApplication opportunityApp = GetActApplication();
                        // Opportunities link control, built like the groups branch. Edit mode
                        // shows linked opportunities, a parent's opportunities are copied when it
                        // has any, and a SubEntity grid of Opportunity type starts with the
                        // current opportunity.
                        ucLinkToOpporunities lcI = lci.Control as ucLinkToOpporunities;
                        if (lcI == null)
                            continue;
                        if (this.IsEditing)
                        {
                            SetLinkOpportunitiesSelectedRecords(lcI, GetCustomSubEntityOpportunities(this.Record, new SortCriteria[0]));
                            continue;
                        }
                        SetLinkOpportunitiesEntity(lcI, this.Record);
                        if (this.ParentRecordEntity != null)
                        {
                            OpportunityList parentOpportunities = (OpportunityList)GetCustomSubEntityOpportunities(this.ParentRecordEntity, new SortCriteria[0]);
                            if (parentOpportunities != null && GetDataListCount(parentOpportunities) > 0)
                                SetLinkOpportunitiesEditValue(lcI, parentOpportunities);
                        }
                        else if (this.GridType == GridLinkType.SubEntity)
                        {
                            if (this.RecordType == GridRecordType.Contact)
                                SetLinkOpportunitiesSelectedRecords(lcI, null);
                            else if (this.RecordType == GridRecordType.Opportunity)
                                SetLinkOpportunitiesSelectedRecords(lcI, GetOpportunityAsOpportunityList2(GetFrameworkOpportunities(GetApplicationFramework(opportunityApp)), GetCurrentOpportunity(GetApplicationState(opportunityApp))));
                            else
                                SetLinkOpportunitiesSelectedRecords(lcI, null);
                        }
                        continue;
                    }

                    // From here on the item is treated as an ordinary field of customTable. A name
                    // starting with the text of GetString(18168) is matched with
                    // MatchesPrefixedFieldName, other names with MatchesFieldName, and items
                    // matching no field are skipped.
                    fieldRow.actField = null;
                    if (StartsWithText(fieldRow.sFieldName, GetString(18168)))
                        fieldRow.actField = customTable.CustomFields.Where(fieldRow.MatchesPrefixedFieldName).FirstOrDefault();
                    else
                        fieldRow.actField = customTable.CustomFields.Where(fieldRow.MatchesFieldName).FirstOrDefault();
                    if (fieldRow.actField == null)
                        continue;

                    // Picture fields are handled before extended properties are looked up, so a
                    // PictureEdit never reaches the type switch. The stored value is a string that
                    // GetImageFromString turns into an image, and a new record starts with no
                    // image.
                    PictureEdit pictureEdit = lci.Control as PictureEdit;
                    if (pictureEdit != null)
                    {
                        if (this.IsEditing)
                            SetPictureImage(pictureEdit, GetImageFromString(ValueToString(GetDescriptorValue(fieldRow.actField, this.Record))));
                        else
                            SetPictureImage(pictureEdit, null);
                        continue;
                    }

                    //Determine if we have an extended property for this field
                    ExtendedFieldProperties extendedProperties = customTable.ExtendedFieldProperties.Where(fieldRow.MatchesExtendedProperty).FirstOrDefault();
                    if (extendedProperties == null)
                    {
                        //System fields of the record
                        if (StringEquals(LowerCase(GetFieldDisplayName(fieldRow.actField)), GetString(4968)))
                        {
                            TextEdit creatorEdit = lci.Control as TextEdit;
                            if (creatorEdit == null)
                                continue;
                            // An existing record shows its stored creator. A new record shows the
                            // current user's contact as text.
                            if (this.IsEditing)
                                SetEditValue(creatorEdit, GetEntityRecordCreator(this.Record));
                            else
                                SetText(creatorEdit, GetUserContact(GetCurrentUser(GetManagerFramework(tableManager))).ToString());
                        }
                        else if (StringEquals(LowerCase(GetFieldName(fieldRow.actField)), bindingName))
                        {
                            ComboBoxEdit managerEdit = lci.Control as ComboBoxEdit;
                            if (managerEdit == null)
                                continue;
                            // This branch expects a ComboBoxEdit. A new record gets the current
                            // user's contact text, the same default the other user-type system
                            // fields use.
                            if (this.IsEditing)
                                SetEditValue(managerEdit, GetEntityRecordManager(this.Record));
                            else
                                SetText(managerEdit, GetUserContact(GetCurrentUser(GetManagerFramework(tableManager))).ToString());
                        }
                        else if (StringEquals(LowerCase(GetFieldName(fieldRow.actField)), parentFieldName))
                        {
                            TextEdit creatorEdit = lci.Control as TextEdit;
                            if (creatorEdit == null)
                                continue;
                            if (this.IsEditing)
                                SetEditValue(creatorEdit, GetEntityRecordCreator(this.Record));
                            else
                                SetText(creatorEdit, GetUserContact(GetCurrentUser(GetManagerFramework(tableManager))).ToString());
                        }
                        else if (StringEquals(LowerCase(GetFieldName(fieldRow.actField)), orderFieldName))
                        {
                            TextEdit editorEdit = lci.Control as TextEdit;
                            if (editorEdit == null)
                                continue;
                            if (this.IsEditing)
                                SetEditValue(editorEdit, GetEntityLastEditor(this.Record));
                            else
                                SetText(editorEdit, GetUserContact(GetCurrentUser(GetManagerFramework(tableManager))).ToString());
                        }
                        else if (StringEquals(LowerCase(GetFieldName(fieldRow.actField)), dateFieldName))
                        {
                            DateEdit createdEdit = lci.Control as DateEdit;
                            if (createdEdit == null)
                                continue;
                            // Date system fields show the stored timestamp when editing, and the
                            // current time for a new record.
                            if (this.IsEditing)
                                SetEditValue(createdEdit, GetEntityCreated(this.Record));
                            else
                                SetEditValue(createdEdit, GetCurrentTime());
                        }
                        else if (StringEquals(LowerCase(GetFieldName(fieldRow.actField)), imageFieldName))
                        {
                            DateEdit modifiedEdit = lci.Control as DateEdit;
                            if (modifiedEdit == null)
                                continue;
                            if (this.IsEditing)
                                SetEditValue(modifiedEdit, GetEntityLastModified(this.Record));
                            else
                                SetEditValue(modifiedEdit, GetCurrentTime());
                        }
                        // A field without extended properties that matches none of the names above
                        // is left untouched.
                        continue;
                    }

                    // The switch is on the field's FieldDataType value. Every case continues the
                    // loop except the group 1, 2, 3, 4, 6 and 16, which breaks out to the text
                    // handling below, and any type not listed is skipped.
                    switch (GetFieldDataType(fieldRow.actField))
                    {
                        case (FieldDataType)5:
                            {
                                // For data type 5 the control is cast to MemoEdit without a null
                                // check. A new record gets the default value as a string, or empty
                                // text when there is none.
                                MemoEdit memoEdit = lci.Control as MemoEdit;
                                if (this.IsEditing)
                                    SetEditValue(memoEdit, GetDescriptorValue(fieldRow.actField, this.Record));
                                else
                                    SetText(memoEdit, ToStringOrEmpty(GetDefaultValue(extendedProperties)));
                                continue;
                            }
                        case (FieldDataType)7:
                        case (FieldDataType)8:
                        case (FieldDataType)9:
                            {
                                // Data types 7, 8 and 9 use a ucPercentageEdit if the layout holds
                                // one, and a SpinEdit otherwise. The default value is passed
                                // as-is, without string conversion.
                                ucPercentageEdit percentageEdit = lci.Control as ucPercentageEdit;
                                if (percentageEdit != null)
                                {
                                    if (this.IsEditing)
                                        SetPercentageEditValue(percentageEdit, GetDescriptorValue(fieldRow.actField, this.Record));
                                    else
                                        SetPercentageEditValue(percentageEdit, GetDefaultValue(extendedProperties));
                                }
                                else
                                {
                                    SpinEdit spinEdit = lci.Control as SpinEdit;
                                    if (this.IsEditing)
                                        SetEditValue(spinEdit, GetDescriptorValue(fieldRow.actField, this.Record));
                                    else
                                        SetEditValue(spinEdit, GetDefaultValue(extendedProperties));
                                }
                                continue;
                            }
                        case (FieldDataType)10:
                        case (FieldDataType)11:
                        case (FieldDataType)12:
                        case (FieldDataType)13:
                            {
                                // For data types 10 to 13 on a new record, OnCustomDisplayText is
                                // attached before the value is set to null. The handler is then
                                // already in place when the empty value is first displayed.
                                PopupBaseEdit popupEdit = lci.Control as PopupBaseEdit;
                                if (this.IsEditing)
                                {
                                    SetEditValue(popupEdit, GetDescriptorValue(fieldRow.actField, this.Record));
                                }
                                else
                                {
                                    AddCustomDisplayTextHandler(popupEdit, new CustomDisplayTextEventHandler(OnCustomDisplayText));
                                    SetEditValue(popupEdit, null);
                                }
                                continue;
                            }
                        case (FieldDataType)0:
                            {
                                // For data type 0, a new record's default must be a boxed bool
                                // when present. A null default leaves the box unchecked, and a
                                // value of another type throws and ends the load through the outer
                                // catch.
                                CheckEdit checkEdit = lci.Control as CheckEdit;
                                if (this.IsEditing)
                                    SetEditValue(checkEdit, GetDescriptorValue(fieldRow.actField, this.Record));
                                else if (GetDefaultValue(extendedProperties) != null)
                                    SetCheckEditChecked(checkEdit, (bool)GetDefaultValue(extendedProperties));
                                else
                                    SetCheckEditChecked(checkEdit, false);
                                continue;
                            }
                        case (FieldDataType)1:
                        case (FieldDataType)2:
                        case (FieldDataType)3:
                        case (FieldDataType)4:
                        case (FieldDataType)6:
                        case (FieldDataType)16:
                            break;
                        default:
                            continue;
                    }

                    //Text based fields: parent, activity and entity links
                    if (GetFieldAlias(fieldRow.actField) != null)
                    {
                        // Parent-link settings are found by the field's alias. The control is told
                        // both the parent table and this table before its selection is set.
                        ParentTableLinkSettings parentSettings = (ParentTableLinkSettings)GetParentSettingsByFieldAlias(TableSettings, GetFieldAlias(fieldRow.actField));
                        if (parentSettings != null)
                        {
                            ucLinkToParent lcI = lci.Control as ucLinkToParent;
                            lcI.ParentTablename = (string)GetParentTableName(parentSettings);
                            SetLinkTableName(lcI, this.TableName);
                            // An existing record shows the stored parent id. A new record shows
                            // the id of ParentRecordEntity, the same id written into the link
                            // field at the top of this method.
                            if (this.IsEditing)
                                SetLinkParentSelectedRecord(lcI, GetFieldValue(fieldRow.actField, this.Record));
                            else
                                SetLinkParentSelectedRecord(lcI, GetRecordIdString(this.ParentRecordEntity));
                            ResetParentLink(lcI, null);
                            continue;
                        }
                        // Activity fields are keyed by field name in TableSettings.ActivityFields.
                        // The selected activity is looked up from the stored field value in both
                        // edit and new mode.
                        if (TableSettings.ActivityFields.Keys.Contains((string)GetFieldName(fieldRow.actField)))
                        {
                            SetLayoutItemField(lci, GetFieldName(fieldRow.actField));
                            ucLinkToActivity lcI = lci.Control as ucLinkToActivity;
                            SetLinkActivitySelectedRecord(lcI, GetActivityById(GetDescriptorValue(fieldRow.actField, this.Record)));
                            ResetActivityLink(lcI, null);
                            continue;
                        }
                        // Link fields are keyed by field name. The entity type of the matching
                        // entry picks one of four link controls, each switched to single-record
                        // mode and shown the record found by the stored id. An unmatched type
                        // leaves the control as it is.
                        if (TableSettings.LinkFields.Keys.Contains((string)GetFieldName(fieldRow.actField)))
                        {
                            SetLayoutItemField(lci, GetFieldName(fieldRow.actField));
                            KeyValuePair<string, LinkFieldProperties> linkField = TableSettings.LinkFields.FirstOrDefault(fieldRow.MatchesLinkField);
                            if (StringEquals(GetLinkEntityType(linkField.Value), GetString(18106)))
                            {
                                ucLinkToContacts lcI = lci.Control as ucLinkToContacts;
                                SetContactsSingleRecord(lcI, true);
                                SetLinkContactsEditValue(lcI, GetContactsByIdObject(GetDescriptorValue(fieldRow.actField, this.Record)));
                            }
                            else if (StringEquals(GetLinkEntityType(linkField.Value), GetString(18124)))
                            {
                                ucLinkToCompanies lcI = lci.Control as ucLinkToCompanies;
                                SetCompaniesSingleRecord(lcI, true);
                                SetLinkCompaniesEditValue(lcI, GetCompaniesByIdObject(GetDescriptorValue(fieldRow.actField, this.Record)));
                            }
                            else if (StringEquals(GetLinkEntityType(linkField.Value), GetString(7738)))
                            {
                                ucLinkToGroups lcI = lci.Control as ucLinkToGroups;
                                SetGroupsSingleRecord(lcI, true);
                                SetLinkGroupsSelectedRecords(lcI, GetGroupsByIdObject(GetDescriptorValue(fieldRow.actField, this.Record)));
                            }
                            else if (StringEquals(GetLinkEntityType(linkField.Value), GetString(18142)))
                            {
                                ucLinkToOpporunities lcI = lci.Control as ucLinkToOpporunities;
                                SetOpportunitiesSingleRecord(lcI, true);
                                SetLinkOpportunitiesSelectedRecords(lcI, GetOpportunitiesByIdObject(GetDescriptorValue(fieldRow.actField, this.Record)));
                            }
                            continue;
                        }
                    }

                    // For checked-list fields, all items are first set to Unchecked. Only the
                    // values named in the stored string (edit mode) or the default string (new
                    // record) are then checked by ApplyCheckedItems, so no state remains from an
                    // earlier load.
                    if (IsCheckedListField(extendedProperties))
                    {
                        CheckedComboBoxEdit checkedCombo = lci.Control as CheckedComboBoxEdit;
                        for (int l = 0; l < GetListBoxItemCount(GetCheckedItems(GetCheckedComboBoxProperties(checkedCombo))); l++)
                            SetCheckedListItemState(GetCheckedListItemAt(GetCheckedItems(GetCheckedComboBoxProperties(checkedCombo)), l), CheckState.Unchecked);
                        if (this.IsEditing)
                            ApplyCheckedItems(extendedProperties, checkedCombo, ToStringOrEmpty(GetDescriptorValue(fieldRow.actField, this.Record)));
                        else
                            ApplyCheckedItems(extendedProperties, checkedCombo, ToStringOrEmpty(GetDefaultValue(extendedProperties)));
                        continue;
                    }

                    // Any remaining field needs a TextEdit, otherwise it is skipped. The prefix
                    // and suffix start empty and are filled only by the sequential-number path
                    // below.
                    TextEdit textEdit = lci.Control as TextEdit;
                    bool usePersonalPrefix = false;
                    string prefix = "";
                    string suffix = "";
                    if (textEdit == null)
                        continue;
                    //If we need to fill in current values for editing
                    if (this.IsEditing)
                    {
                        // In edit mode the stored value is shown as-is, so sequential numbers are
                        // only generated for new records.
                        SetEditValue(textEdit, GetDescriptorValue(fieldRow.actField, this.Record));
                        continue;
                    }

                    //We are creating new record.
                    if (GetFieldAlias(fieldRow.actField) == null)
                        WriteLog(logger, ConcatStrings(GetString(19118), GetFieldName(fieldRow.actField)), LogLevel.Warning);
                    // FirstOrDefault on a dictionary returns a default pair whose Value is null
                    // when no entry matches. That null Value is what marks the field as
                    // non-sequential.
                    KeyValuePair<string, SequentialFieldProperties> seq = TableSettings.SequentialFields.FirstOrDefault(fieldRow.MatchesSequentialField);
                    if (seq.Value == null)
                    {
                        // A non-sequential field on a new record gets its default value as text,
                        // or empty text when there is none.
                        SetText(textEdit, ToStringOrEmpty(GetDefaultValue(extendedProperties)));
                        continue;
                    }

                    int nextValue;
                    // For a subscriber database, personal settings for the current database are
                    // loaded. A null result, or one without sequential fields, is replaced by a
                    // new PersonalSettingsObject, so the lookups below never work on null
                    // settings.
                    if (IsDatabaseSubscriber(GetActDatabase(GetActFrameworkInstance())))
                    {
                        PersonalSettingsObject psO = (PersonalSettingsObject)LoadPersonalSettingsConfig(new PersonalSettingsManager((string)GetCurrentDatabase(GetActFrameworkInstance())));
                        if (psO == null || psO.SequentialFields == null)
                            psO = new PersonalSettingsObject();
                        // If there is no personal entry for this table, or for this field's alias
                        // within it, usePersonalPrefix is set and a prefix is generated later. If
                        // there is one, its own prefix and suffix are used.
                        Dictionary<string, SequentialFieldProperties> seqSettingsForTable = psO.GetSeqSettingsForTable(this.TableName);
                        if (seqSettingsForTable == null)
                        {
                            usePersonalPrefix = true;
                        }
                        else
                        {
                            SequentialFieldProperties personalSeq = psO.GetSeqSettingsByFieldAlias(seqSettingsForTable, (string)GetFieldAlias(fieldRow.actField));
                            if (personalSeq == null)
                            {
                                usePersonalPrefix = true;
                            }
                            else
                            {
                                prefix = (string)GetSequentialPrefix(personalSeq);
                                suffix = (string)GetSequentialSuffix(personalSeq);
                            }
                        }
                        // The counter is advanced through a SequentialFieldManager, keyed by table
                        // name and field alias, with the sequence's initial value passed in. The
                        // subscriber path passes true both to the manager and to the call, and the
                        // other path passes false to both.
                        nextValue = IncrementSequentialFieldCounter(new SequentialFieldManager(true), this.TableName, GetFieldAlias(fieldRow.actField), GetSequentialInitialValue(seq.Value), true);
                    }
                    else
                    {
                        nextValue = IncrementSequentialFieldCounter(new SequentialFieldManager(false), this.TableName, GetFieldAlias(fieldRow.actField), GetSequentialInitialValue(seq.Value), false);
                    }

                    // Prefix and suffix are chosen as follows. A non-subscriber database takes the
                    // table settings' values. A subscriber without a personal entry gets a
                    // generated prefix and no suffix. A subscriber with a personal entry keeps the
                    // values read above.
                    if (!IsDatabaseSubscriber(GetActDatabase(GetActFrameworkInstance())))
                    {
                        prefix = (string)GetSequentialPrefix(seq.Value);
                        suffix = (string)GetSequentialSuffix(seq.Value);
                    }
                    else if (usePersonalPrefix)
                    {
                        prefix = (string)GeneratePersonalPrefixForRdb(GetActFrameworkInstance());
                        suffix = "";
                    }

                    // The number is written as-is when its digit count reaches the minimum. For
                    // example, 12345 with a minimum of 5 is placed directly between prefix and
                    // suffix, while 42 with a minimum of 5 takes the formatted branch below.
                    if (GetStringLength(nextValue.ToString()) >= GetSequentialMinimumDigits(seq.Value))
                    {
                        SetEditValue(textEdit, ConcatThreeStrings(prefix, nextValue.ToString(), suffix));
                    }
                    else
                    {
                        int minimumDigits = GetSequentialMinimumDigits(seq.Value);
                        // The format string is built from the text of GetString(6372) followed by
                        // the minimum digit count. It is applied to nextValue before prefix and
                        // suffix are added.
                        SetEditValue(textEdit, ConcatThreeStrings(prefix, nextValue.ToString((string)ConcatStrings(GetString(6372), minimumDigits.ToString())), suffix));
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the loop ends the whole load, leaving later items unfilled.
                // The full exception text is logged and shown with GetString(19164) and not
                // rethrown, so callers cannot see that loading failed.
                LogAndPromptError2(logger, ConcatStrings(GetString(19164), ex.ToString()));
            }
            finally
            {
                // Resuming the layout here pairs with the suspend before the try. Lowering
                // isInitialized afterwards means control events raised while layout resumes still
                // run with the flag set.
                ResumeXtraFormLayout(this);
                isInitialized = false;
            }
        }
        #endregion
    }
}
