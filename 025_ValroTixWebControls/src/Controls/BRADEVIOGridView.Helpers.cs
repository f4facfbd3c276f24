using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.Web.Framework;
using DevExpress.Export;
using DevExpress.Web;
using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Web.Shared;
using Strings = ValroTix.Lang.Strings;

namespace ValroTix.Web.Controls.Controls
{
    // The other half of the grid's one-line helpers (its files call them; BRADEVIOGridView.CallHelpers.cs holds the first ones):
    // each takes and returns object where its callers cast, and does the single step its name says. Those it
    // shares with the other of the grid and the record page are in RecordCalls.
    public partial class BRADEVIOGridView
    {
        #region Texts
        /// <summary>A hidden string (obfuscator lookup): the number as text.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetStringById(int index) { return ResourceLookup.ResourceStrings.GetString(index); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAddLabel() { return Strings.BRADEVIOGridView_LoadStrings_Add; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeleteLabel() { return Strings.BRADEVIOGridView_LoadStrings_Delete; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeleteConfirmationText() { return Strings.BRADEVIOGridView_LoadJSEvents_Do_you_really_wish_to_delete_the_selected_records_; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEmailSubjectPrompt() { return Strings.BRADEVIOGridView_LoadStrings_Please_enter_the_email_subject_; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetQuickFilterLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Quick_Filter; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Group; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSummaryLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Summary; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomizeColumnsCaption() { return Strings.ValroTixCustomTableGridView_LoadStrings_Customize_Columns; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetQueryCaption() { return Strings.ValroTixCustomTableGridView_LoadStrings_Query; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExportLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Export; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGoToLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Go_To; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContactsLabel() { return Strings.VAR_CONTACTS; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompaniesLabel() { return Strings.VAR_COMPANIES; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupsLabel() { return Strings.VAR_GROUPS; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunitiesLabel() { return Strings.VAR_OPPORTUNITIES; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEditLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Edit; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDuplicateLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Duplicate; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReplaceFieldValuesLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Replace_field_values; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCopyFieldValuesLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Copy_field_values; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSwapFieldValuesLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Swap_field_values; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppendValueLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Append_value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReassignLinkedRecordsLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Reassign_Linked_Records; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMergeToLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Merge_To; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEmailLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Email; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWordLabel() { return Strings.ValroTixCustomTableGridView_LoadStrings_Word; }

        /// <summary>The query list's first entry (the caption without its keyboard marker).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetAllRecordsCaption() { return Strings.CAPTION_AllRecords.Replace("&", ""); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChildTableNotFoundMessage() { return Strings.ManageCascadingDropdownsForm_LoadDropdowns_Table_not_found__ + "{0}"; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText(object format, object argument) { return string.Format((string)format, argument); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second) { return string.Concat((string)first, (string)second); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second, object third) { return string.Concat((string)first, (string)second, (string)third); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFourStrings(object first, object second, object third, object fourth) { return string.Concat((string)first, (string)second, (string)third, (string)fourth); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStringArray(string[] parts) { return string.Concat(parts); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object left, object right) { return (string)left == (string)right; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsNotEqual(object left, object right) { return (string)left != (string)right; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartsWithText(object text, object prefix) { return ((string)text).StartsWith((string)prefix); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEndsWith(object text, object suffix) { return ((string)text).EndsWith((string)suffix); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndsWithIgnoreCase(object text, object suffix) { return ((string)text).EndsWith((string)suffix, StringComparison.OrdinalIgnoreCase); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object text) { return ((string)text)?.ToLower(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsStringEmpty(object text) { return string.IsNullOrEmpty((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object text, char[] separators) { return ((string)text).Split(separators); }

        #endregion

        #region Files and folders
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object first, object second) { return Path.Combine((string)first, (string)second); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePaths(string[] parts) { return Path.Combine(parts); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path) { return Directory.Exists((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDirectoryAt(object path) { Directory.CreateDirectory((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDirectory(object path, bool recursive) { Directory.Delete((string)path, recursive); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path) { return File.Exists((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyFile(object source, object target, bool overwrite) { File.Copy((string)source, (string)target, overwrite); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadTextFile(object path) { return File.ReadAllText((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameFromPath(object path) { return Path.GetFileName((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameWithoutExt(object path) { return Path.GetFileNameWithoutExtension((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTempFolderPath() { return Path.GetTempPath(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpecialFolderPath(Environment.SpecialFolder folder) { return Environment.GetFolderPath(folder); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppDomainAppPath() { return HttpRuntime.AppDomainAppPath; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveTemplateFilesFolder(object path) { return WebHelper.RemoveTemplateFilesFolderFromPath((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupplementalFolderPath(object framework, SupplementalType type) { return WebHelper.GetSupplementalFolder((ActFramework)framework, type); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMainSupplementalFolderPath(object path) { return WebHelper.GetMainSupplementalFolder((string)path); }

        /// <summary>The folder saved queries are kept in (where the query editor saves them).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetQueriesFolderPath() { return WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(actFramework, SupplementalType.Query)); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadQueryConfig(object manager, object path) { return ((QueryConfigManager)manager).LoadConfig((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetQueryTableName(object config) { return ((QueryConfig)config).TableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetQueryTableNameValue(object config) { return ((QueryConfig)config).TableName; }
        #endregion

        #region Session, request, framework
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessionManager(object control) { return ((WebUserControl)control).ACTSessionManager; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppSession(object sessionManager) { return ((Act.Web.Framework.Core.SessionManager)sessionManager).ACTSession; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessionValue(object session, object name) { return ((HttpSessionState)session)[(string)name]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSessionVariable(object session, object name, object value) { ((HttpSessionState)session)[(string)name] = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddOrSetSessionVariable(object session, object name, object value) { WebHelper.AddOrSetSessionVariable((HttpSessionState)session, (string)name, value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentHttpContext() { return HttpContext.Current; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRequest(object control) { return ((Control)control).Page.Request; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRequestForm(object request) { return ((HttpRequest)request).Form; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNameValue(object values, object name) { return ((NameValueCollection)values)[(string)name]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveEnumeratorNext(object enumerator) { return ((IEnumerator)enumerator).MoveNext(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object enumerator) { return ((IEnumerator)enumerator).Current; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable) { ((IDisposable)disposable).Dispose(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCallbackParameters(object args) { return ((CallbackEventArgsBase)args).Parameter; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetActFramework() { return actFramework; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActFramework(object framework) { ActHelper.SetActFwk((ActFramework)framework); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Act.Shared.Licensing.ProductTier GetProductTier(object licenseManager) { return ((Act.Shared.Licensing.LicenseManager)licenseManager).ProductTier; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasSerialPremiumPlus(object licenseManager) { return ((Act.Shared.Licensing.LicenseManager)licenseManager).IsSerialPremiumPlus; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFeatures(object framework) { return ((ActFramework)framework).Features; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFeatureAllowed(object features, Act.Framework.Features.Feature feature) { return ((Act.Framework.Features.FeatureManager)features).IsAllowed(feature); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetUserId(object user) { return ((Act.Framework.Users.User)user).ID; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyCurrentCulture(object selector) { ((ValroTix.Lang.LanguageSelector)selector).SetCurrentCulture(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultExportType(ExportType type) { ExportSettings.DefaultExportType = type; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogMessage(object logger, object text) { ((ValroTix.Utilities.Logger)logger).Log((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogMessage(object logger, object text, ValroTix.Utilities.LogLevel level) { ((ValroTix.Utilities.Logger)logger).Log((string)text, level); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadCalendarInfo(object sessionManager) { return ((ACTSessionManager)sessionManager).CalendarInfo; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCalendarInfo(object sessionManager) { return ((ACTSessionManager)sessionManager).CalendarInfo; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadActivityFormatUtils(object calendarInfo) { return ((CalendarInfo)calendarInfo).ActivityFormatUtils; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadDateCulture(object formatUtils) { return ((ActivityFormatUtils)formatUtils).DateCulture; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCalendarPreferenceUtils(object calendarInfo) { return ((CalendarInfo)calendarInfo).CalendarPreferenceUtils; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentThread() { return Thread.CurrentThread; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetThreadCulture(object thread, object culture) { ((Thread)thread).CurrentCulture = (CultureInfo)culture; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetThreadUICulture(object thread, object culture) { ((Thread)thread).CurrentUICulture = (CultureInfo)culture; }
        #endregion

        #region Schema, records and lookups
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSchemaSettingsByTableName2(object schema, object tableName) { return ((TableSchema)schema).GetSchemaSettingsByTableName((string)tableName); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkFieldNameByParent(object schema, object tableName, object parentTableName) { return ((TableSchema)schema).GetLinkFieldNameByParentTableName((string)tableName, (string)parentTableName); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChildTableToDisplayValue(object settings) { return ((TableSchemaSettings)settings).ChildTableToDisplay; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTableName(object settings) { return ((TableSchemaSettings)settings).TableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTableDisplayName(object settings) { return ((TableSchemaSettings)settings).TableDisplayName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTableIconEncoded(object settings) { return ((TableSchemaSettings)settings).IconEncoded; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomEntityDescriptor(object manager, object name, FieldNameType nameType) { return ((CustomSubEntityManager<CustomSubEntity>)manager).GetCustomEntityFieldDescriptor((string)name, nameType); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMemberDisplayName(object field) { return ((System.ComponentModel.MemberDescriptor)field).DisplayName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntityName(object entity) { return ((CustomEntity)entity).EntityName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEntity(object entity) { ((MutableEntity)entity).Update(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrameworkContacts(object framework) { return ((ActFramework)framework).Contacts; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrameworkCompanies(object framework) { return ((ActFramework)framework).Companies; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrameworkGroups(object framework) { return ((ActFramework)framework).Groups; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrameworkOpportunities(object framework) { return ((ActFramework)framework).Opportunities; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContactsById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((ContactManager)manager).GetContactsByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompaniesById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((CompanyManager)manager).GetCompaniesByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupsById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((GroupManager)manager).GetGroupsByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunitiesById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((OpportunityManager)manager).GetOpportunitiesByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompanyAt(object list, int index) { return ((CompanyList)list)[index]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupAt(object list, int index) { return ((GroupList)list)[index]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunityAt(object list, int index) { return ((OpportunityList)list)[index]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeLookupEngine(object engine, object framework, object tableManager) { ((LookupEngine)engine).Initialize((ActFramework)framework, (TableManager)tableManager); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadColumnSettings(object manager) { return ((ColumnSettingsManager)manager).LoadConfig(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveColumnPreferences(object manager, object preferences) { ((ColumnSettingsManager)manager).SaveConfig((GirdColumnPreferences)preferences); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCustomizeColumnsCount(object columns) { return ((ICollection)columns).Count; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CRecordType GetColumnRecordType(object column) { return ((CustomizeColumnsObject)column).RecordType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnRecordType(object column, CRecordType recordType) { ((CustomizeColumnsObject)column).RecordType = recordType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnFieldName(object column) { return ((CustomizeColumnsObject)column).FieldName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnFieldName(object column, object fieldName) { ((CustomizeColumnsObject)column).FieldName = (string)fieldName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetQueryLineFieldName(object line, object fieldName) { ((QueryLineItem)line).FieldName = (string)fieldName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetQueryLineOperator(object line, object queryOperator) { ((QueryLineItem)line).OperatorObject = (QueryOperator)queryOperator; }
        #endregion

        #region Page and controls
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PageIsPostBack(object page) { return ((System.Web.UI.Page)page).IsPostBack; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PageIsCallback(object page) { return ((System.Web.UI.Page)page).IsCallback; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterControlState(object page, object control) { ((System.Web.UI.Page)page).RegisterRequiresControlState((Control)control); }

        /// <summary>Raises the control's Init (the base class's OnInit).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseInit(object control, EventArgs e) { base.OnInit(e); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScriptManager(object page) { return ScriptManager.GetCurrent((System.Web.UI.Page)page); }

        /// <summary>The controls a new control of the page is added to: those of its form, else the page's own.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlChildren(object page) { return (((System.Web.UI.Page)page).Form ?? (Control)page).Controls; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddChildControl(object controls, object control) { ((ControlCollection)controls).Add((Control)control); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterPostBackControl2(object scriptManager, object control) { ((ScriptManager)scriptManager).RegisterPostBackControl((Control)control); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlClientId(object control) { return ((Control)control).ClientID; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlUniqueId(object control) { return ((Control)control).UniqueID; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object control, bool enabled) { ((WebControl)control).Enabled = enabled; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object control, bool visible) { ((Control)control).Visible = visible; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHiddenFieldValue(object field) { return ((HiddenField)field).Value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHiddenFieldValue(object field, object value) { ((HiddenField)field).Value = (string)value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCheckBoxChecked(object checkBox) { return ((ASPxCheckBox)checkBox).Checked; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCheckBoxChecked(object checkBox, bool isChecked) { ((ASPxCheckBox)checkBox).Checked = isChecked; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAutoCompleteItems(object comboBox) { return ((ASPxComboBox)comboBox).Items; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddListEditItem(object items, object text) { ((ListEditItemCollection)items).Add((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddListEditItems(object items, object texts) { ((ListEditItemCollection)items).AddRange((IEnumerable)texts); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboBoxSelectedIndex(object comboBox, int index) { ((ASPxComboBox)comboBox).SelectedIndex = index; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextEditText(object comboBox) { return ((ASPxComboBox)comboBox).Text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetButtonClientSideEvents(object button) { return ((ASPxButton)button).ClientSideEvents; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonClickHandler(object clientSideEvents, object script) { ((ButtonClientSideEvents)clientSideEvents).Click = (string)script; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonClientInstanceName(object button, object name) { ((ASPxButton)button).ClientInstanceName = (string)name; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetButtonClientInstanceName(object button) { return ((ASPxButton)button).ClientInstanceName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPopupClientInstanceName(object popup, object name) { ((ASPxPopupControl)popup).ClientInstanceName = (string)name; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPopupClientInstanceName(object popup) { return ((ASPxPopupControl)popup).ClientInstanceName; }
        #endregion

        #region The grid
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridClientInstanceName(object grid, object name) { ((ASPxGridView)grid).ClientInstanceName = (string)name; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridClientInstanceName2(object grid) { return ((ASPxGridView)grid).ClientInstanceName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridClientSideEvents(object grid) { return ((ASPxGridView)grid).ClientSideEvents; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRowDoubleClickHandler(object clientSideEvents, object script) { ((GridViewClientSideEvents)clientSideEvents).RowDblClick = (string)script; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridSettings(object grid) { return ((ASPxGridView)grid).Settings; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHorizontalScrollBarMode(object settings, ScrollBarMode mode) { ((ASPxGridViewSettings)settings).HorizontalScrollBarMode = mode; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetShowFooter(object settings) { return ((ASPxGridViewSettings)settings).ShowFooter; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetShowFilterRow(object settings) { return ((ASPxGridViewSettings)settings).ShowFilterRow; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetShowGroupPanel(object settings) { return ((ASPxGridViewSettings)settings).ShowGroupPanel; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridExportSettings(object grid) { return ((ASPxGridView)grid).SettingsExport; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnableClientSideExportApi(object settings, bool enabled) { ((ASPxGridViewExportSettings)settings).EnableClientSideExportAPI = enabled; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetExcelExportMode(object settings, ExportType type) { ((ASPxGridViewExportSettings)settings).ExcelExportMode = type; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridDetailSettings(object grid) { return ((ASPxGridView)grid).SettingsDetail; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDetailExportMode(object settings, GridViewDetailExportMode mode) { ((ASPxGridViewDetailSettings)settings).ExportMode = mode; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridResizingSettings(object grid) { return ((ASPxGridView)grid).SettingsResizing; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnResizeMode(object settings, ColumnResizeMode mode) { ((ASPxGridViewResizingSettings)settings).ColumnResizeMode = mode; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResizingVisualization(object settings, ResizingMode mode) { ((ASPxGridViewResizingSettings)settings).Visualization = mode; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridColumns(object grid) { return ((ASPxGridView)grid).Columns; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearCollection(object collection) { ((IList)collection).Clear(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoGenerateColumns(object grid, bool autoGenerate) { ((ASPxGridView)grid).AutoGenerateColumns = autoGenerate; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridKeyFieldName(object grid, object fieldName) { ((ASPxGridView)grid).KeyFieldName = (string)fieldName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataWebControlSource(object grid, object dataSource) { ((ASPxGridView)grid).DataSource = dataSource; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindControlData(object grid) { ((ASPxGridView)grid).DataBind(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginGridUpdate(object grid) { ((ASPxGridView)grid).BeginUpdate(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndGridUpdate(object grid) { ((ASPxGridView)grid).EndUpdate(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadGridClientLayout(object grid, object layoutData) { ((ASPxGridView)grid).LoadClientLayout((string)layoutData); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFocusedRowIndex(object grid) { return ((ASPxGridView)grid).FocusedRowIndex; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridDataRow(object grid, int visibleIndex) { return ((ASPxGridView)grid).GetDataRow(visibleIndex); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataRowValue(object row, int index) { return ((DataRow)row)[index]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataSetTables(object dataSet) { return ((DataSet)dataSet).Tables; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataSetTables2(object dataSet) { return ((DataSet)dataSet).Tables; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataTableAt(object tables, int index) { return ((DataTableCollection)tables)[index]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataTableColumns(object table) { return ((DataTable)table).Columns; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataColumnAt(object columns, int index) { return ((DataColumnCollection)columns)[index]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataColumnName(object column) { return ((DataColumn)column).ColumnName; }
        #endregion
    }
}
