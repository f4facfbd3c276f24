using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.ActDatabase;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Users;
using Act.Shared.Collections;
using Act.UI;
using DevExpress.Utils.Win;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using ValroTix.Common;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Utilities;

namespace ValroTix.Controls
{
    using Logger = ValroTix.Utilities.Logger;

    /// <summary>
    /// The edit form of one custom-table record: its constructor, state and the small helpers its pieces call.
    /// </summary>
    public partial class EditRecordForm : RibbonForm
    {
        private readonly TableManager tableManager;
        private readonly Logger logger = Logger.GetInstance;
        private CustomTable customTable;
        private TableSchemaSettings TableSettings;
        private CustomTableLayout customLayout;
        private FormSizeSettingsManager formSizeSettings;
        private ValroTix.Scripting.ScriptEngine scriptEngine;
        private List<CascadingDropdownSettings> cascadingDropdowns = new List<CascadingDropdownSettings>();
        private Dictionary<string, string> CheckedValuesByControl = new Dictionary<string, string>();
        private string LayoutName;
        private string LayoutXML;
        private bool isInitialized;
        private bool isLayoutChanged;
        private bool isLayoutMissing;
        // The names of the table's record script, updated-by, image, update-date and style fields (CreateDataTable).
        private string bindingName, parentFieldName, imageFieldName, dateFieldName, orderFieldName;

        /// <summary>
        /// Builds the form for a record of the table, opened from a grid of that kind; the layout chosen is the
        /// user's default for the table, else the table's default layout.
        /// </summary>
        public EditRecordForm(string TableName, GridRecordType ActRecordType, GridLinkType GridType)
        {
            InitializeComponent();
            this.TableName = TableName;
            this.RecordType = ActRecordType;
            this.GridType = GridType;
            this.tableManager = Launcher.tableManager;
            // The form's script engine: ReinitializeForm compiles the pre-load script on it before the form is shown,
            // and the save disposes it.
            this.scriptEngine = new ValroTix.Scripting.ScriptEngine();
            // A field that links to a parent table gets the parent link editor that the form's code reads it from
            // (as 025's copy of this form chooses it in OnFieldRetrieving).
            dataLayout.FieldRetrieving += (s, e) =>
            {
                MutableEntityFieldDescriptor field = customTable.CustomFields.FirstOrDefault(f => f.Name == e.FieldName);
                e.Handled = field != null && TableSettings.GetParentSettingsByFieldAlias(field.Alias) != null;
                if (e.Handled) e.EditorType = typeof(ucLinkToParent);
            };
            TableSchemaSettings settings = tableManager.Schema == null ? null : tableManager.Schema.GetSchemaSettingsByTableName(TableName);
            if (settings != null)
                foreach (CustomTableLayout layout in settings.Layouts)
                    LayoutSelector.Properties.Items.Add(layout.LayoutName);
            LoadLayoutChoices();
            LayoutName = LayoutSelector.Text;
        }

        public string TableName { get; private set; }
        public GridRecordType RecordType { get; private set; }
        public GridLinkType GridType { get; private set; }
        /// <summary>The record edited (a new one is made when the form is not editing).</summary>
        internal CustomSubEntity Record { get; set; }
        /// <summary>Whether the form edits an existing record rather than creating one.</summary>
        internal bool IsEditing { get; set; }
        public CustomSubEntity CurrentRecord { get { return Record; } set { Record = value; } }
        public bool EditableRecord { get { return IsEditing; } set { IsEditing = value; } }
        /// <summary>The record of the parent table the form was opened from, and that table's name.</summary>
        public CustomSubEntity ParentRecordEntity { get; set; }
        public string ParentTableName { get; set; }
        public string ParentTable { get { return ParentTableName; } set { ParentTableName = value; } }
        /// <summary>The parent record's contacts and companies (the grid hands them over with the parent record).</summary>
        public ContactList ParentContacts { get; set; }
        public CompanyList ParentCompanies { get; set; }
        /// <summary>Set when the user chose another default layout: the grid then builds the form again.</summary>
        public bool ReloadLayout { get; private set; }
        /// <summary>The host program (the form's code reads it as Application).</summary>
        private ActApplication Application { get { return Launcher.ActApplication; } }

        #region Events of the editors
        private void ValueChanged(object sender, EventArgs e) { RunScripts(sender, e); }
        private void ChildViewRecordChanged(object sender, EventArgs e) { RunScripts(sender, e); }
        private void NoteEdit_Validated(object sender, EventArgs e) { RunScripts(sender, e); }

        /// <summary>A web address field double-clicked: the address opens.</summary>
        private void LinkToSite(object sender, EventArgs e)
        {
            string address = ((TextEdit)sender).Text;
            if (string.IsNullOrEmpty(address)) return;
            try { System.Diagnostics.Process.Start(address.Contains("://") ? address : "http://" + address); }
            catch (Exception ex) { logger.LogError(ex.Message); }
        }

        /// <summary>A social media handle double-clicked: the handle opens as an address.</summary>
        private void LinkToSocialMediaHandle(object sender, EventArgs e) { LinkToSite(sender, e); }

        /// <summary>An editable pick list's button: the pick list's values are shown.</summary>
        private void B_Click(object sender, EventArgs e)
        {
            EditorButton button = sender as EditorButton;
            ExtendedFieldProperties properties = customTable == null || button == null ? null : customTable.ExtendedFieldProperties.FirstOrDefault(p => p.PicklistName == button.Caption);
            if (properties == null) return;
            ShowMessageBox(string.Join(Environment.NewLine, properties.PickListValues.Select(v => Convert.ToString(v.Value))), properties.PicklistName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>A single-choice pick list opened: checking an item clears the others.</summary>
        private void PickEdit_Popup(object sender, EventArgs e)
        {
            IPopupControl popup = sender as IPopupControl;
            if (popup == null || popup.PopupWindow == null) return;
            foreach (BaseCheckedListBoxControl list in popup.PopupWindow.Controls.OfType<BaseCheckedListBoxControl>())
            {
                DevExpress.XtraEditors.Controls.ItemCheckEventHandler handler = HandleItemCheck;
                RemoveItemCheckHandler(list, handler);
                AddItemCheckHandler(list, handler);
            }
        }
        #endregion

        #region Helpers of the form's pieces
        internal static ActApplication GetActApplication() { return Launcher.ActApplication; }
        internal static ActFramework GetActFrameworkInstance() { return Launcher.ActFramework; }
        internal static ActFramework GetApplicationFramework(object app) { return ((ActApplication)app).ActFramework; }
        internal static ApplicationState GetApplicationState(object app) { return ((ActApplication)app).ApplicationState; }
        internal static ActFramework GetManagerFramework(object manager) { return ((TableManager)manager).ActFwk; }
        internal static object GetCustomEntities(object framework) { return ((ActFramework)framework).CustomEntities; }
        internal static object GetCustomTableData(object table) { return ((CustomTable)table).Table; }
        internal static ActDatabaseManager GetActDatabase(object framework) { return ((ActFramework)framework).ActDatabase; }
        internal static bool IsDatabaseSubscriber(object database) { return ((ActDatabaseManager)database).IsSubscriber; }
        internal static object GetCurrentDatabase(object framework) { return ((ActFramework)framework).CurrentDatabase; }
        internal static User GetCurrentUser(object framework) { return ((ActFramework)framework).CurrentUser; }
        internal static Contact GetUserContact(object user) { return ((User)user).Contact; }
        internal static ContactManager GetFrameworkContacts(object framework) { return ((ActFramework)framework).Contacts; }
        internal static CompanyManager GetFrameworkCompanies(object framework) { return ((ActFramework)framework).Companies; }
        internal static GroupManager GetFrameworkGroups(object framework) { return ((ActFramework)framework).Groups; }
        internal static OpportunityManager GetFrameworkOpportunities(object framework) { return ((ActFramework)framework).Opportunities; }
        internal static Contact GetCurrentContact(object state) { return ((ApplicationState)state).CurrentContact; }
        internal static Company GetCurrentCompany(object state) { return ((ApplicationState)state).CurrentCompany; }
        internal static Group GetCurrentGroup(object state) { return ((ApplicationState)state).CurrentGroup; }
        internal static Opportunity GetCurrentOpportunity(object state) { return ((ApplicationState)state).CurrentOpportunity; }
        internal static ContactList GetContactAsContactList2(object manager, object contact) { return contact == null ? null : ((ContactManager)manager).GetContactAsContactList((Contact)contact); }
        internal static CompanyList GetCompanyAsCompanyList2(object manager, object company) { return company == null ? null : ((CompanyManager)manager).GetCompanyAsCompanyList((Company)company); }
        internal static GroupList GetGroupAsGroupList2(object manager, object group) { return group == null ? null : ((GroupManager)manager).GetGroupAsGroupList((Group)group); }
        internal static OpportunityList GetOpportunityAsOpportunityList2(object manager, object opportunity) { return opportunity == null ? null : ((OpportunityManager)manager).GetOpportunityAsOpportunityList((Opportunity)opportunity); }
        internal static CompanyList GetCompaniesByIdSorted(object manager, SortCriteria[] sort, Guid[] ids) { return ((CompanyManager)manager).GetCompaniesByID(sort, ids); }
        internal static Guid GetContactCompanyId(object contact) { return contact == null ? Guid.Empty : ((Contact)contact).CompanyID; }
        internal static object GetContactsByIdObject(object id) { return ActHelper.GetContactsByIDObject(id); }
        internal static object GetCompaniesByIdObject(object id) { return ActHelper.GetCompaniesByIDObject(id); }
        internal static object GetGroupsByIdObject(object id) { return ActHelper.GetGroupsByIDObject(id); }
        internal static object GetOpportunitiesByIdObject(object id) { return ActHelper.GetOpportunitiesByIDObject(id); }
        internal static object GetActivityById(object id) { return ActHelper.GetActivityByID(id); }
        internal static object GetCustomSubEntityContacts(object entity, SortCriteria[] sort) { return ((MutableEntity)entity).GetContacts(sort); }
        internal static object GetCustomSubEntityCompanies(object entity, SortCriteria[] sort) { return ((MutableEntity)entity).GetCompanies(sort); }
        internal static GroupList GetCustomSubEntityGroups(object entity, SortCriteria[] sort) { return ((MutableEntity)entity).GetGroups(sort); }
        internal static OpportunityList GetCustomSubEntityOpportunities(object entity, SortCriteria[] sort) { return ((MutableEntity)entity).GetOpportunities(sort); }
        internal static int GetDataListCount(object list) { return ((Act.Framework.Entities.EntityList)list).Count; }
        internal static Guid GetEntityId(object entity) { return ((Act.Framework.Entities.Entity)entity).ID; }
        internal static object GetRecordIdString(object entity) { return ActHelper.GetRecordIDAsString((CustomSubEntity)entity); }
        internal static object GetEntityRecordCreator(object entity) { return ((MutableEntity)entity).RecordCreator; }
        internal static object GetEntityRecordManager(object entity) { return ((MutableEntity)entity).RecordManager?.Name; }
        internal static object GetEntityLastEditor(object entity) { return ((MutableEntity)entity).LastEditedBy; }
        internal static object GetEntityCreated(object entity) { return ((MutableEntity)entity).CreateDate; }
        internal static object GetEntityLastModified(object entity) { return ((MutableEntity)entity).EditDate; }
        internal static object GetCurrentTime() { return DateTime.Now; }
        internal static object GetFieldName(object field) { return ((System.ComponentModel.PropertyDescriptor)field).Name; }
        internal static object GetFieldAlias(object field) { return ((DBFieldDescriptor)field).Alias; }
        internal static object GetFieldDisplayName(object field) { return ((DBFieldDescriptor)field).DisplayName; }
        internal static object GetFieldColumnName(object field) { return ((DBFieldDescriptor)field).ColumnName; }
        internal static object GetFieldTable(object field) { return ((DBFieldDescriptor)field).TableName; }
        internal static Act.Framework.Database.FieldDataType GetFieldDataType(object field) { return ((DBFieldDescriptor)field).ACTFieldType; }
        internal static object GetDescriptorValue(object field, object entity) { return ((System.ComponentModel.PropertyDescriptor)field).GetValue(entity); }
        internal static void SetPropertyDescriptorValue(object field, object entity, object value) { ((System.ComponentModel.PropertyDescriptor)field).SetValue(entity, value); }
        internal static object GetFieldValue(object field, object entity) { return ActHelper.GetValue((MutableEntityFieldDescriptor)field, (Act.Framework.Entities.Entity)entity); }
        internal static object GetDefaultValue(object properties) { return ((ExtendedFieldProperties)properties).DefaultValue; }
        internal static object GetFieldDescriptor(object properties) { return ((ExtendedFieldProperties)properties).FieldDescriptor; }
        internal static bool IsCheckedListField(object properties) { return ((ExtendedFieldProperties)properties).IsPickField; }
        internal static object GetSchemaSettingsByTableName2(object schema, object tableName) { return ((TableSchema)schema).GetSchemaSettingsByTableName((string)tableName); }
        internal static object GetParentSettingsByTableName2(object settings, object tableName) { return ((TableSchemaSettings)settings).GetParentSettingsByTableName((string)tableName); }
        internal static object GetParentSettingsByFieldAlias(object settings, object alias) { return ((TableSchemaSettings)settings).GetParentSettingsByFieldAlias((string)alias); }
        internal static object GetParentTableName(object settings) { return ((ParentTableLinkSettings)settings).ParentTableName; }
        internal static string GetLinkEntityType(object link) { return ((LinkFieldProperties)link).PickFrom; }
        internal static object GetSequentialPrefix(object settings) { return ((SequentialFieldProperties)settings).Prefix; }
        internal static object GetSequentialSuffix(object settings) { return ((SequentialFieldProperties)settings).Suffix; }
        internal static int GetSequentialInitialValue(object settings) { return ((SequentialFieldProperties)settings).InitialValue; }
        internal static int GetSequentialMinimumDigits(object settings) { return ((SequentialFieldProperties)settings).MinimumDigits; }
        internal static int IncrementSequentialFieldCounter(object manager, string table, object alias, int start, bool useLocalFile) { return ((SequentialFieldManager)manager).IncrementFieldCounter(table, (string)alias, start, useLocalFile); }
        internal static object LoadPersonalSettingsConfig(object manager) { return ((PersonalSettingsManager)manager).LoadConfig(); }
        internal static object GeneratePersonalPrefixForRdb(object framework) { return PersonalSettingsObject.GeneratePrefixForRDB((ActFramework)framework); }
        internal static object GetImageFromString(object text) { return string.IsNullOrEmpty((string)text) ? null : PictureHelper.GetImageFromString((string)text); }
        internal static string ValueToString(object value) { return value == null ? null : value.ToString(); }
        internal static int GetStringLength(object text) { return ((string)text).Length; }
        internal static object ConcatStrings(object first, object second) { return string.Concat((string)first, (string)second); }
        internal static string ConcatThreeStrings(object first, object second, object third) { return string.Concat((string)first, (string)second, (string)third); }
        internal static object ReplaceText(object text, object oldText, object newText) { return ((string)text).Replace((string)oldText, (string)newText); }
        internal static bool StartsWithText(object text, object prefix) { return ((string)text).StartsWith((string)prefix); }
        internal static string LowerCase(object text) { return ((string)text).ToLower(); }
        internal static string ToLowerString(object text) { return text.ToString().ToLower(); }
        internal static bool StringEquals(object first, object second) { return string.Equals((string)first, (string)second); }
        /// <summary>A hidden string of the form (the obfuscator's table; see ResourceLookup).</summary>
        internal static object GetString(int index) { return ResourceLookup.hpn(index); }
        internal static string dgh(int index) { return ResourceLookup.hpn(index); }
        internal static bool dgq(object first, object second) { return string.Equals((string)first, (string)second); }
        internal static object dgl(object text) { return ((string)text).ToLower(); }
        internal static object dhg(object field) { return ((System.ComponentModel.PropertyDescriptor)field).Name; }
        internal static object dhr(object framework) { return ((ActFramework)framework).Users; }
        internal static object dhs(object users) { return ((UserManager)users).GetAllUsers(); }
        /// <summary>A layout item that is not shown has nothing to save.</summary>
        internal static bool dhd(object item) { return ((LayoutControlItem)item).Visibility == LayoutVisibility.Never; }
        /// <summary>A disabled editor's value is not saved.</summary>
        internal static bool dhc(object item) { return !((LayoutControlItem)item).Control.Enabled; }
        internal static object GetControlName(object control) { return ((Control)control).Name; }
        internal static bool IsLayoutItemVisible(object item) { return ((BaseLayoutItem)item).Visibility != LayoutVisibility.Never; }
        internal static void SetLayoutItemField(object item, object fieldName) { ((LayoutControlItem)item).Tag = fieldName; }
        internal static void SuspendXtraFormLayout(object form) { ((Form)form).SuspendLayout(); }
        internal static void ResumeXtraFormLayout(object form) { ((Form)form).ResumeLayout(); }
        internal static void ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon) { MessageBox.Show((string)text, (string)caption, buttons, icon); }
        internal static void LogMessage(object logger, object text) { ((Logger)logger).LogMessage((string)text); }
        internal static void WriteLog(object logger, object text, LogLevel level) { ((Logger)logger).Write((string)text, level); }
        internal static void LogAndPromptError2(object logger, object text) { ((Logger)logger).LogAndPromptError((string)text); }
        internal static void SetEditValue(object edit, object value) { ((BaseEdit)edit).EditValue = value; }
        internal static void SetText(object edit, object text) { ((Control)edit).Text = (string)text; }
        internal static void SetCheckEditChecked(object edit, bool value) { ((CheckEdit)edit).Checked = value; }
        internal static void SetPictureImage(object edit, object image) { ((PictureEdit)edit).Image = (Image)image; }
        internal static void SetPercentageEditValue(object edit, object value) { ((ucPercentageEdit)edit).EditValue = value; }
        internal static void AddCustomDisplayTextHandler(object edit, CustomDisplayTextEventHandler handler) { ((BaseEdit)edit).CustomDisplayText += handler; }
        internal static object GetCheckedComboBoxProperties(object edit) { return ((CheckedComboBoxEdit)edit).Properties; }
        internal static object GetCheckedItems(object properties) { return ((RepositoryItemCheckedComboBoxEdit)properties).Items; }
        internal static int GetListBoxItemCount(object items) { return ((CheckedListBoxItemCollection)items).Count; }
        internal static object GetCheckedListItemAt(object items, int index) { return ((CheckedListBoxItemCollection)items)[index]; }
        internal static void SetCheckedListItemState(object item, CheckState state) { ((CheckedListBoxItem)item).CheckState = state; }
        internal static void SetGridParentTableName(object grid, object tableName) { ((ValroTixCustomTableGridView)grid).ParentTableName = (string)tableName; }
        internal static void SetGridParentRecordEntity(object grid, object record) { ((ValroTixCustomTableGridView)grid).ParentRecordEntity = (CustomSubEntity)record; }
        internal static void SetGridParentRecordSaved(object grid, bool saved) { ((ValroTixCustomTableGridView)grid).ParentRecordSaved = saved; }
        internal static void ReloadGridView2(object grid) { ((ValroTixCustomTableGridView)grid).ReloadGridView(); }
        internal static void SetLinkContactsEditValue(object control, object contacts) { ((ucLinkToContacts)control).EditValue = contacts; }
        internal static void SetLinkContactsEntity(object control, object record) { ((ucLinkToContacts)control).Entity = record; }
        internal static void SetContactsSingleRecord(object control, bool value) { ((ucLinkToContacts)control).IsSingleRecord = value; }
        internal static void SetLinkCompaniesEditValue(object control, object companies) { ((ucLinkToCompanies)control).EditValue = companies; }
        internal static void SetLinkCompaniesEntity(object control, object record) { ((ucLinkToCompanies)control).Entity = record; }
        internal static void SetCompaniesSingleRecord(object control, bool value) { ((ucLinkToCompanies)control).IsForLeadCompany = value; }
        internal static void SetLinkGroupsSelectedRecords(object control, object groups) { ((ucLinkToGroups)control).SelectedRecords = (GroupList)groups; }
        internal static void SetLinkGroupsEditValue(object control, object groups) { ((ucLinkToGroups)control).SelectedRecords = (GroupList)groups; }
        internal static void SetLinkGroupsEntity(object control, object record) { ((ucLinkToGroups)control).Entity = record; }
        internal static void SetGroupsSingleRecord(object control, bool value) { ((ucLinkToGroups)control).IsSingleRecord = value; }
        internal static void SetLinkOpportunitiesSelectedRecords(object control, object opportunities) { ((ucLinkToOpporunities)control).SelectedRecords = (OpportunityList)opportunities; }
        internal static void SetLinkOpportunitiesEditValue(object control, object opportunities) { ((ucLinkToOpporunities)control).SelectedRecords = (OpportunityList)opportunities; }
        internal static void SetLinkOpportunitiesEntity(object control, object record) { ((ucLinkToOpporunities)control).Entity = record; }
        internal static void SetOpportunitiesSingleRecord(object control, bool value) { ((ucLinkToOpporunities)control).IsSingleRecord = value; }
        internal static void SetLinkTableName(object control, object tableName) { ((ucLinkToParent)control).LinkTableName = (string)tableName; }
        internal static void SetLinkParentSelectedRecord(object control, object id) { ((ucLinkToParent)control).SelectedParentRecord = (string)id; }
        internal static void ResetParentLink(object control, object reader) { ((ucLinkToParent)control).GridReader = reader; }
        internal static void SetLinkActivitySelectedRecord(object control, object activity) { ((ucLinkToActivity)control).SelectedRecord = activity; }
        internal static void ResetActivityLink(object control, object reader) { ((ucLinkToActivity)control).GridReader = reader; }
        internal static string GetManualLayoutEditTitle() { return Strings.EditRecordForm_ManuallyUpdateLayoutFields_Edit_List; }
        internal static string GetDropdownClickHintText() { return Strings.EditRecordForm_ManuallyUpdateLayoutFields_Click_to_edit_the___0___dropdown_list_; }
        internal static string GetNoLayoutFoundMessage() { return Strings.EditRecord_LoadLayout_No_default_layout_was_found_for_this_table__Please_create_a_layout_by_navigating_to_Custom_Tables___Manage_Custom_Tables___Design_Layouts_; }
        /// <summary>The image of an editable pick list's button: none.</summary>
        internal static Image GetHostServices() { return null; }
        #endregion
    }
}
