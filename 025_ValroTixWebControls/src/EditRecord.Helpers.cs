using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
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
using Act.Shared.Collections;
using Act.Web.Framework;
using DevExpress.Web;
using DevExpress.XtraLayout;
using Infragistics.Web.UI.ListControls;
using ValroTix.Core;
using ValroTix.Web.Controls.Controls;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    // The other half of EditRecord's one-line helpers (its files call them; ValroTix.Web.Controls.cs holds the first
    // ones): each takes and returns object where its callers cast, and does the single step its name says. Those it
    // shares with the other of the grid and the record page are in RecordCalls.
    public partial class EditRecord
    {
        #region Start-up
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeEditors()
        {
            // The page starts with no drop-down editors; BuildEditor adds them as it makes them.
            dropDowns = new List<WebDropDown>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeStaticState()
        {
            ComparisonHelpers.InitializeRuntime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoggerInstance() { return ValroTix.Utilities.Logger.GetInstance; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogSimpleMessage(object logger, object text) { ((ValroTix.Utilities.Logger)logger).Log((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyCurrentCulture(object selector) { ((ValroTix.Lang.LanguageSelector)selector).SetCurrentCulture(); }
        #endregion

        #region Session, request, framework
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActFramework(object framework) { ValroTix.Shared.ActHelper.SetActFwk((ActFramework)framework); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPremiumPlusSerial(object licenseManager) { return ((Act.Shared.Licensing.LicenseManager)licenseManager).IsSerialPremiumPlus; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUserId(object user) { return ((Act.Framework.Users.User)user).ID; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUserContact(object user) { return ((Act.Framework.Users.User)user).Contact; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUsersSource(object framework) { return ((ActFramework)framework).Users; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUsers(object userManager) { return ((Act.Framework.Users.UserManager)userManager).Users; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadRequestVariable(object page, object name) { return WebHelper.GetRequestVariable((System.Web.UI.Page)page, (string)name); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessionString(object session, object name) { return WebHelper.GetSessionVariableString((HttpSessionState)session, (string)name); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StoreSessionVariable(object session, object name, object value) { WebHelper.AddOrSetSessionVariable((HttpSessionState)session, (string)name, value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessionItem(object session, object name) { return ((HttpSessionState)session)[(string)name]; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSessionItem(object session, object name, object value) { ((HttpSessionState)session)[(string)name] = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWebObjectValue(object value) { return WebHelper.GetObjectValue(value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCalendarInfoFromManager(object sessionManager) { return ((ACTSessionManager)sessionManager).CalendarInfo; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSessionCalendarInfo(object sessionManager) { return ((ACTSessionManager)sessionManager).CalendarInfo; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCalPrefUtils(object calendarInfo) { return ((CalendarInfo)calendarInfo).CalendarPreferenceUtils; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentTime() { return DateTime.Now; }
        #endregion

        #region Texts
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOkCaption() { return ValroTix.Lang.Strings.CAPTION_OK; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCancelCaption() { return ValroTix.Lang.Strings.CAPTION_CANCEL; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoDefaultLayoutMessage() { return ValroTix.Lang.Strings.EditRecord_LoadLayout_No_default_layout_was_found_for_this_table__Please_create_a_layout_by_navigating_to_Custom_Tables___Manage_Custom_Tables___Design_Layouts_; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRecordNotFoundMessage() { return ValroTix.Lang.Strings.EditRecord_Page_Load_alert_Record_not_found__message; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetSaveErrorMessage() { return ValroTix.Lang.Strings.EditRecord_btnOK_Click_Error_occured_while_saving_record__; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetSaveErrorMessage2() { return ValroTix.Lang.Strings.EditRecord_WriteStringToAct_Error_saving_value_for_the_field__; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetBlankNotAllowedMessage() { return ValroTix.Lang.Strings.EditRecord_btnOK_Click_The_field__0__does_not_allow_blank_values_; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncodeForJavaScript(object text) { return HttpUtility.JavaScriptStringEncode((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqual(object left, object right) { return (string)left == (string)right; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringStartsWith(object text, object prefix) { return ((string)text).StartsWith((string)prefix); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object text) { return ((string)text).ToLower(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue) { return ((string)text).Replace((string)oldValue, (string)newValue); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrBlank(object text) { return string.IsNullOrWhiteSpace((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text) { return ((string)text).Length; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLabelWidth(int characters) { return WebHelper.CalculateLabelWidth(characters); }
        #endregion

        #region Schema, fields and records
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSchemaSettingsByTable(object schema, object tableName) { return ((TableSchema)schema).GetSchemaSettingsByTableName((string)tableName); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomEntityName(object descriptor) { return ((CustomEntityDescriptor)descriptor).Name; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCustomSubEntityCount(object list) { return ((CustomEntityList<CustomSubEntity>)list).Count; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLinkedToContacts(object customTable) { return ((CustomTable)customTable).LinkedToContacts; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLinkedToCompanies(object customTable) { return ((CustomTable)customTable).LinkedToCompanies; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLinkedToGroups(object customTable) { return ((CustomTable)customTable).LinkedToGroups; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLinkedToOpportunities(object customTable) { return ((CustomTable)customTable).LinkedToOpportunities; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomLayoutName(object layout) { return ((CustomTableLayout)layout).Name; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutTableName(object defaultLayout) { return ((ValroTix.Controls.DefaultLayout)defaultLayout).TableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParentSettingsByAlias(object settings, object alias) { return ((TableSchemaSettings)settings).GetParentSettingsByFieldAlias((string)alias); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParentTableName(object link) { return ((ParentTableLinkSettings)link).ParentTableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEmailFieldName(object settings, object alias) { return ((TableSchemaSettings)settings).IsEmailField((string)alias); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLinkFieldName(object settings, object alias) { return ((TableSchemaSettings)settings).IsLinkField((string)alias); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsActivityFieldName(object settings, object alias) { return ((TableSchemaSettings)settings).IsActivityField((string)alias); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPictureFieldName(object settings, object alias) { return ((TableSchemaSettings)settings).IsPictureField((string)alias); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldAlias(object field) { return ((Act.Framework.ComponentModel.DBFieldDescriptor)field).Alias; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnName(object field) { return ((Act.Framework.ComponentModel.DBFieldDescriptor)field).ColumnName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDisplayName(object field) { return ((System.ComponentModel.PropertyDescriptor)field).DisplayName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Act.Framework.Database.FieldDataType GetFieldDataType(object field) { return ((Act.Framework.ComponentModel.DBFieldDescriptor)field).ACTFieldType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetPropertyType(object field) { return ((System.ComponentModel.PropertyDescriptor)field).PropertyType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPropertyReadOnly(object field) { return ((System.ComponentModel.PropertyDescriptor)field).IsReadOnly; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPropertyValue(object field, object record) { return ((System.ComponentModel.PropertyDescriptor)field).GetValue(record); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPropertyValue(object field, object record, object value) { ((System.ComponentModel.PropertyDescriptor)field).SetValue(record, value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldDescriptor(object fieldProperties) { return ComparisonHelpers.GetFieldDescriptor(fieldProperties); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAllowEmpty(object field) { return ((Act.Framework.Database.FieldDescriptor)field).AllowEmpty; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPickListLinked(object fieldProperties) { return ((ExtendedFieldProperties)fieldProperties).IsPickListLinked; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetLimitedToList(object fieldProperties) { return ((ExtendedFieldProperties)fieldProperties).IsLimitedToList; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetMultiSelect(object fieldProperties) { return ((ExtendedFieldProperties)fieldProperties).IsMultiSelect; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultValue(object fieldProperties) { return ((ExtendedFieldProperties)fieldProperties).DefaultValue; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRightDecimals(object fieldProperties) { return ((ExtendedFieldProperties)fieldProperties).RightDecimals; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPickListItemValue(object item) { return ((PickListItemValue)item).Value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPickListItemDescription(object item) { return ((PickListItemValue)item).Description; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkFieldTable(object linkField) { return ((LinkFieldProperties)linkField).TableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAutoResize(object pictureField) { return ((PictureFieldProperties)pictureField).AutoResize; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPictureWidth(object pictureField) { return ((PictureFieldProperties)pictureField).Width; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPictureHeight(object pictureField) { return ((PictureFieldProperties)pictureField).Height; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSequenceInitialValue(object sequentialField) { return ((SequentialFieldProperties)sequentialField).InitialValue; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSequenceMinimumDigits(object sequentialField) { return ((SequentialFieldProperties)sequentialField).MinimumDigits; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSequencePrefix(object sequentialField) { return ((SequentialFieldProperties)sequentialField).Prefix; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSequenceSuffix(object sequentialField) { return ((SequentialFieldProperties)sequentialField).Suffix; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IncrementSequentialCounter(object manager, object tableName, object fieldAlias, int startingNumber, bool useLocalFile) { return ((SequentialFieldManager)manager).IncrementFieldCounter((string)tableName, (string)fieldAlias, startingNumber, useLocalFile); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEntityNew(object record) { return ((MutableEntity)record).IsNew; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCreatedDate(object record) { return ((MutableEntity)record).CreateDate; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLastModified(object record) { return ((MutableEntity)record).EditDate; }

        /// <summary>The name of the user who manages the record (its creator until another is set).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetRecordManager(object record) { return ManagerName((MutableEntity)record); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetRecordCreator(object record) { return ManagerName((MutableEntity)record); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetLastEditor(object record) { return ManagerName((MutableEntity)record); }

        private string ManagerName(MutableEntity record)
        {
            Act.Framework.Users.User user = activeFramework.Users.GetUser(record.RecordManagerID);
            return user == null ? "" : user.Contact?.ToString() ?? user.DisplayName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetContactCompanyId(object contact) { return ((Contact)contact).CompanyID; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetContactsSource(object framework) { return ((ActFramework)framework).Contacts; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompaniesSource(object framework) { return ((ActFramework)framework).Companies; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupsSource(object framework) { return ((ActFramework)framework).Groups; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunitiesSource(object framework) { return ((ActFramework)framework).Opportunities; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FetchContactsById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((ContactManager)manager).GetContactsByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FetchCompaniesById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((CompanyManager)manager).GetCompaniesByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FetchGroupsById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((GroupManager)manager).GetGroupsByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FetchOpportunitiesById(object manager, SortCriteria[] sortCriteria, Guid[] ids) { return ((OpportunityManager)manager).GetOpportunitiesByID(sortCriteria, ids); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSubEntityContacts(object record) { ((MutableEntity)record).ClearContacts(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSubEntityCompanies(object record) { ((MutableEntity)record).ClearCompanies(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSubEntityGroups(object record) { ((MutableEntity)record).ClearGroups(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSubEntityOpportunities(object record) { ((MutableEntity)record).ClearOpportunities(); }
        #endregion

        #region Layout items and controls
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPostBackRequest(object page) { return ((System.Web.UI.Page)page).IsPostBack; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPageCallback(object page) { return ((System.Web.UI.Page)page).IsCallback; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadUserControl(object page, object path) { return ((TemplateControl)page).LoadControl((string)path); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlId(object control, object id) { ((Control)control).ID = (string)id; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlId(object control) { return ((Control)control).ID; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlWidth(object control, Unit width) { ((WebControl)control).Width = width; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlHeightUnit(object control, Unit height) { ((WebControl)control).Height = height; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWebControlFont(object control) { return ((WebControl)control).Font; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFontInfoBold(object font, bool bold) { ((FontInfo)font).Bold = bold; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFontOverline(object font, bool overline) { ((FontInfo)font).Overline = overline; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutItemName(object layoutItem) { return ((BaseLayoutItem)layoutItem).Name; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutItemText(object layoutItem) { return ((BaseLayoutItem)layoutItem).Text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutItemTypeName(object layoutItem) { return ((BaseLayoutItem)layoutItem).TypeName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLayoutItemTextVisible(object layoutItem) { return ((BaseLayoutItem)layoutItem).TextVisible; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppearanceItemCaption(object layoutItem) { return ((BaseLayoutItem)layoutItem).AppearanceItemCaption; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppearanceObjectFont(object appearance) { return ((DevExpress.Utils.AppearanceObject)appearance).Font; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFontBold(object font) { return font != null && ((Font)font).Bold; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLayoutItemControl(object item, object control) { ((ValroTixLayoutItem)item).LayoutItem = (Control)control; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemLabel(object item, object text) { ((ValroTixLayoutItem)item).Label = (string)text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelAssociatedControlId(object item, object id) { ((ValroTixLayoutItem)item).SetLabelAssociatedControlID((string)id); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void HideItemLabel(object item) { ((ValroTixLayoutItem)item).HideLabel(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLayoutItemHeight(object item, object height) { ((ValroTixLayoutItem)item).SetHeight((string)height); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSessionManager(object control, object sessionManager) { ((WebUserControl)control).ACTSessionManager = (ACTSessionManager)sessionManager; }
        #endregion

        #region Editors
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetReadOnly(object editor, bool readOnly) { ((ASPxEditBase)editor).ReadOnly = readOnly; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEditValue(object editor, object value) { ((ASPxEditBase)editor).Value = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextEditText(object editor, object text) { ((ASPxEditBase)editor).Text = (string)text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextDisplayFormat(object editor, object format) { ((ASPxEditBase)editor).DisplayFormatString = (string)format; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCheckBoxText(object checkBox, object text) { ((ASPxCheckBox)checkBox).Text = (string)text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateEditFormat(object dateEdit, EditFormat format) { ((ASPxDateEdit)dateEdit).EditFormat = format; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateEditFormatString(object dateEdit, object format) { ((ASPxDateEdit)dateEdit).EditFormatString = (string)format; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateEditDate(object dateEdit, DateTime date) { ((ASPxDateEdit)dateEdit).Date = date; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpinEditAllowNull(object spinEdit, bool allowNull) { ((ASPxSpinEdit)spinEdit).AllowNull = allowNull; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpinEditNumberType(object spinEdit, SpinEditNumberType numberType) { ((ASPxSpinEdit)spinEdit).NumberType = numberType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpinEditDecimalPlaces(object spinEdit, int decimalPlaces) { ((ASPxSpinEdit)spinEdit).DecimalPlaces = decimalPlaces; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSpinEditDecimalPlaces(object spinEdit) { return ((ASPxSpinEdit)spinEdit).DecimalPlaces; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrackBarMin(object trackBar, decimal value) { ((ASPxTrackBar)trackBar).MinValue = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrackBarMax(object trackBar, decimal value) { ((ASPxTrackBar)trackBar).MaxValue = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrackBarStep(object trackBar, decimal step) { ((ASPxTrackBar)trackBar).Step = step; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrackBarScalePosition(object trackBar, ScalePosition position) { ((ASPxTrackBar)trackBar).ScalePosition = position; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrackBarScaleLabelFormat(object trackBar, object format) { ((ASPxTrackBar)trackBar).ScaleLabelFormatString = (string)format; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDropDownItems(object dropDown) { return ((WebDropDown)dropDown).Items; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDropDownItem(object items, object item) { ((DropDownItemCollection)items).Add((DropDownItem)item); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownAnimationType(object dropDown, DropDownAnimationTypes type) { ((WebDropDown)dropDown).DropDownAnimationType = type; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoFiltering(object dropDown, AutoFiltering filtering) { ((WebDropDown)dropDown).EnableAutoFiltering = filtering; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoFilterQueryType(object dropDown, AutoFilterQueryTypes queryType) { ((WebDropDown)dropDown).AutoFilterQueryType = queryType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCloseDropDownOnSelect(object dropDown, bool close) { ((WebDropDown)dropDown).EnableClosingDropDownOnSelect = close; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultipleSelection(object dropDown, bool multiple) { ((WebDropDown)dropDown).EnableMultipleSelection = multiple; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultipleSelectionType(object dropDown, DropDownMultipleSelectionType type) { ((WebDropDown)dropDown).MultipleSelectionType = type; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultiSelectDelimiter(object dropDown, object delimiter) { ((WebDropDown)dropDown).MultiSelectValueDelimiter = (string)delimiter; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownWidth(object dropDown, Unit width) { ((WebDropDown)dropDown).DropDownContainerWidth = width; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownDisplayMode(object dropDown, DropDownDisplayMode mode) { ((WebDropDown)dropDown).DisplayMode = mode; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownTextField(object dropDown, object text) { ((WebDropDown)dropDown).CurrentValue = (string)text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomValuesEnabled(object dropDown, bool enabled) { ((WebDropDown)dropDown).EnableCustomValues = enabled; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCustomValueSelection(object dropDown, bool enabled) { ((WebDropDown)dropDown).EnableCustomValueSelection = enabled; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeepFocusOnSelection(object dropDown, bool keep) { ((WebDropDown)dropDown).KeepFocusOnSelection = keep; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentValue(object dropDown, object value) { ((WebDropDown)dropDown).CurrentValue = (string)value; }

        /// <summary>Hands a stored value on to a drop-down: its items of those values are selected.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForwardValue(object value, object dropDown) { FillDropDownItems(value, dropDown); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClientEvents(object dropDown) { return ((WebDropDown)dropDown).ClientEvents; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSelectionChangedScript(object clientEvents, object script) { ((DropDownClientEvents)clientEvents).SelectionChanged = (string)script; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAutoPostBackFlags(object dropDown) { return ((WebDropDown)dropDown).AutoPostBackFlags; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectionChangedPostBack(object flags, Infragistics.Web.UI.AutoPostBackFlag flag) { ((DropDownAutoPostBackFlags)flags).SelectionChanged = flag; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectionChangedHandler(object dropDown, DropDownSelectionChangedEventHandler handler) { ((WebDropDown)dropDown).SelectionChanged += handler; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSelectionChangedHandler(object dropDown, DropDownSelectionChangedEventHandler handler) { ((WebDropDown)dropDown).SelectionChanged -= handler; }
        #endregion

        #region 025's own field controls
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridTableName(object grid, object tableName) { ((BRADEVIOGridView)grid).sTableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridParentTableName(object grid, object tableName) { ((BRADEVIOGridView)grid).sParentTableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridType(object grid, GridLinkType type) { ((BRADEVIOGridView)grid).GridType = type; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridParentRecordEntity(object grid, object record) { ((BRADEVIOGridView)grid).ParentRecordEntity = (CustomSubEntity)record; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContactPickerTableName(object picker, object tableName) { ((BRADEVIOContactPicker)picker).TableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContactPickerValue(object picker, object contacts) { ((BRADEVIOContactPicker)picker).EditValue = (ContactList)contacts; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCompanyPickerTable(object picker, object tableName) { ((BRADEVIOCompanyPicker)picker).TableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCompanyPickerValue(object picker, object companies) { ((BRADEVIOCompanyPicker)picker).EditValue = (CompanyList)companies; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupPickerTable(object picker, object tableName) { ((BRADEVIOGroupPicker)picker).TableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupPickerValue(object picker, object groups) { ((BRADEVIOGroupPicker)picker).EditValue = (GroupList)groups; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOpportunityPickerTable(object picker, object tableName) { ((BRADEVIOOppPicker)picker).TableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOpportunityPickerValue(object picker, object opportunities) { ((BRADEVIOOppPicker)picker).EditValue = (OpportunityList)opportunities; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLinkControlTable(object control, object tableName) { ((BRADEVIOLinkControl)control).TableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLinkControlFieldAlias(object control, object alias) { ((BRADEVIOLinkControl)control).FieldAlias = (string)alias; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLinkControlPickerType(object control, PickerType pickerType) { ((BRADEVIOLinkControl)control).PickerType = pickerType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLinkControlValue(object control, object value) { ((BRADEVIOLinkControl)control).EditValue = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivityControlTable(object control, object tableName) { ((BRADEVIOActivityControl)control).TableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivityFieldAlias(object control, object alias) { ((BRADEVIOActivityControl)control).FieldAlias = (string)alias; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivityPickerType(object control, PickerType pickerType) { ((BRADEVIOActivityControl)control).PickerType = pickerType; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetActivityControlValue(object control, object value) { ((BRADEVIOActivityControl)control).EditValue = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLinkToParentValue(object control, object value) { ((BRADEVIOLinkToParent)control).EditValue = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinkToParentValue(object control) { return ((BRADEVIOLinkToParent)control).EditValue; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEmailControlWidth(object control, object width) { ((BRADEVIOEmailControl)control).Width = (string)width; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEmailControlValue(object control, object value) { ((BRADEVIOEmailControl)control).Value = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUrlControlWidth(object control, object width) { ((BRADEVIOUrlControl)control).Width = (string)width; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUrlControlValue(object control, object value) { ((BRADEVIOUrlControl)control).Value = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageControlTable(object control, object tableName) { ((BRADEVIOImageControl)control).TableName = (string)tableName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageResize(object control, bool resize) { ((BRADEVIOImageControl)control).Resize = resize; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageControlWidth(object control, int width) { ((BRADEVIOImageControl)control).Width = width; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageControlHeight(object control, int height) { ((BRADEVIOImageControl)control).Height = height; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageFrameWidth(object control, object width) { ((BRADEVIOImageControl)control).ImageFrameWidth = (string)width; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageControlValue(object control, object value) { ((BRADEVIOImageControl)control).EditValue = value; }
        #endregion
    }
}
