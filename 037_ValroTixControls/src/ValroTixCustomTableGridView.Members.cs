using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.ActDatabase;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Users;
using Act.Shared.Collections;
using Act.UI;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using ValroTix.Common;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Utilities;

namespace ValroTix.Controls
{
    using Logger = ValroTix.Utilities.Logger;

    /// <summary>
    /// The grid's state, its data and the small helpers its pieces call.
    /// </summary>
    public partial class ValroTixCustomTableGridView
    {
        // Items the set-up code (LoadStrings, InitializeGrid) names that the designer does not lay out; the export
        // buttons are the designer's Excel and CSV buttons, so the licence check of InitializeGrid decides them.
        private readonly BarButtonItem barButtonItem7 = WithTip(new BarButtonItem()), BarButtonEdit = WithTip(new BarButtonItem());
        private readonly BarButtonItem BarButtonCollapse = new BarButtonItem(), BarButtonDocument = new BarButtonItem(), AddinAction = new BarButtonItem();
        private readonly BarButtonItem barButtonItem10 = new BarButtonItem(), barButtonItem36 = new BarButtonItem(), barButtonItem38 = new BarButtonItem(),
            barButtonItem39 = new BarButtonItem(), barButtonItem40 = new BarButtonItem();
        private readonly BarButtonItem linkMenuItem = new BarButtonItem(), unlinkMenuItem = new BarButtonItem(), copyMenuItem = new BarButtonItem(),
            deleteMenuItem = new BarButtonItem(), linkPopupItem = new BarButtonItem(), unlinkPopupItem = new BarButtonItem(), copyPopupItem = new BarButtonItem(),
            deletePopupItem = new BarButtonItem(), saveMenuItem = new BarButtonItem(), cancelMenuItem = new BarButtonItem(), switchToRecentMenuItem = new BarButtonItem();
        private readonly BarStaticItem barStaticItemStatus = WithTip(new BarStaticItem()), sbLabel = new BarStaticItem();
        private BarButtonItem ExportXlsx { get { return barButtonItem6; } }
        private BarButtonItem ExportCsv { get { return btnExportToCSV; } }

        private DataTable dataTable;
        private DataSet relationDataSet;
        private bool columnsCustomized;
        private EditRecordForm editForm;

        public ValroTixCustomTableGridView() : this(null, GridRecordType.Contact, GridLinkType.None) { }

        /// <summary>Raised when a record of the grid was added, changed or deleted.</summary>
        public event EventHandler RecordChanged;
        /// <summary>Set by the host while the add-on's schema is upgraded: the grid then does not reload.</summary>
        public bool IsUpgrading { get; set; }
        /// <summary>The record of the parent table a child grid shows records of, and whether it is saved yet.</summary>
        public CustomSubEntity ParentRecordEntity { get; set; }
        public bool ParentRecordSaved { get; set; }
        public ActApplication ActApplication { get { return Launcher.ActApplication; } }
        public ActFramework ActFramework { get { return ActApplication.ActFramework; } }

        /// <summary>The records the grid shows (column 0: the record's ID); setting them lays the grid out again.</summary>
        public DataTable DataSource
        {
            get { return dataTable; }
            set
            {
                dataTable = value;
                ReloadDGV();
            }
        }

        /// <summary>The record managers of the grid's table and of its child table.</summary>
        internal CustomSubEntityManager<CustomSubEntity> SubEntity { get { return EntityManager(TableName); } }
        internal CustomSubEntityManager<CustomSubEntity> SubEntity2 { get { return EntityManager(childTableName); } }

        CustomSubEntityManager<CustomSubEntity> EntityManager(string tableName)
        {
            CustomEntityDescriptor descriptor = string.IsNullOrEmpty(tableName) ? null : ActFramework.CustomEntities.GetEntityDescriptor(tableName);
            return descriptor == null ? null : ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(descriptor);
        }

        /// <summary>
        /// Fetches the table's records again (all of them; in a record's tab those linked to the current record; in
        /// a child grid those of the parent record) with the columns of the preferences, and shows them.
        /// </summary>
        public void ReloadGridView()
        {
            // No table was found for the grid: there is nothing to fetch, the records shown are laid out again.
            if (lookupEngine == null || customTable == null)
            {
                ReloadDGV();
                return;
            }

            List<CustomizeColumnsObject> columns = lstColumnPreferences == null ? new List<CustomizeColumnsObject>() : lstColumnPreferences.Columns;
            DataSet records;
            ParentTableLinkSettings parentLink = string.IsNullOrEmpty(ParentTableName) || schemaSettings == null ? null : schemaSettings.GetParentSettingsByTableName(ParentTableName);
            if (ParentRecordEntity != null && parentLink != null)
                records = lookupEngine.LookupLinkedRecords(TableName, columns, parentLink.FieldName, ParentRecordEntity.ID.ToString());
            else if (GridType == GridLinkType.SubEntity && CurrentRecord() != null)
                records = lookupEngine.LookupRecordsForEntity(TableName, columns, CurrentRecord());
            else
                records = lookupEngine.LookupAllRecords(TableName, columns);
            DataSource = records.Tables.Count > 0 ? records.Tables[0] : null;
        }

        // The host's current record of the kind the grid's tab belongs to.
        Act.Framework.Entities.Entity CurrentRecord()
        {
            ApplicationState state = ActApplication.ApplicationState;
            switch (ActRecordType)
            {
                case GridRecordType.Company: return state.CurrentCompany;
                case GridRecordType.Group: return state.CurrentGroup;
                case GridRecordType.Opportunity: return state.CurrentOpportunity;
                default: return state.CurrentContact;
            }
        }

        /// <summary>After the columns: the table's record manager and its child table (the schema's child table to show).</summary>
        private void InitializeCustomTable()
        {
            childTableName = schemaSettings == null || string.IsNullOrEmpty(schemaSettings.ChildTableToDisplay) ? "" : schemaSettings.ChildTableToDisplay;
            confirmDeleteItem.Visibility = string.IsNullOrEmpty(childTableName) ? BarItemVisibility.Never : BarItemVisibility.Always;
            currentKeyName = customTable.TableInformation.Select(t => t.IdFieldName).FirstOrDefault() ?? "";
        }

        /// <summary>The child table's records (for the detail rows), fetched with its saved columns.</summary>
        private void LoadChildTableDataSource()
        {
            if (lookupEngine == null || string.IsNullOrEmpty(childTableName))
            {
                relationDataSet = null;
                return;
            }
            relationDataSet = lookupEngine.LookupAllRecords(childTableName, LoadColumnsForGrid(childTableName).Columns);
        }

        #region Column layout of the user
        // The file of the grid's column widths, order, grouping and sorting, in the user's folder of the table.
        private string UserPreferencesFile { get { return Path.Combine(UserFieldConfigurationPrefix, "GridOptions.json"); } }

        /// <summary>Keeps the main view's column widths, order, grouping and sorting for the next time.</summary>
        private void SaveUserPreferences()
        {
            if (string.IsNullOrEmpty(TableName)) return;
            try
            {
                List<GridOptions> options = mainGridView.Columns.Select(c => new GridOptions { FieldNameSortGroup = c.FieldNameSortGroup, Name = c.Name, ColumnEditName = c.ColumnEditName,
                    FieldName = c.FieldName, GroupIndex = c.GroupIndex, Width = c.Width, SortIndex = c.SortIndex, VisibleIndex = c.VisibleIndex }).ToList();
                Directory.CreateDirectory(Path.GetDirectoryName(UserPreferencesFile));
                File.WriteAllText(UserPreferencesFile, JsonConvert.SerializeObject(options));
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message);
            }
        }

        /// <summary>Puts back the column widths, order, grouping and sorting kept for the table's grid.</summary>
        private void LoadUserPreferences()
        {
            if (string.IsNullOrEmpty(TableName) || !File.Exists(UserPreferencesFile)) return;
            try
            {
                foreach (GridOptions option in JsonConvert.DeserializeObject<List<GridOptions>>(File.ReadAllText(UserPreferencesFile)))
                {
                    GridColumn column = mainGridView.Columns.FirstOrDefault(c => c.Name == option.Name);
                    if (column == null) continue;
                    column.Width = option.Width;
                    column.GroupIndex = option.GroupIndex;
                    column.SortIndex = option.SortIndex;
                    if (option.VisibleIndex >= 0) column.VisibleIndex = option.VisibleIndex;
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex.Message);
            }
        }

        private static void SaveColumnPreferences(ColumnSettingsManager manager, GridColumnPreferences preferences) { manager.SaveConfig(preferences); }
        #endregion

        #region Helpers of the grid's pieces
        static T WithTip<T>(T item) where T : BarItem
        {
            item.SuperTip = new SuperToolTip();
            item.SuperTip.Items.Add(new ToolTipTitleItem());
            item.SuperTip.Items.Add(new ToolTipItem());
            return item;
        }

        private static void NotifyRecordChanged(ValroTixCustomTableGridView grid) { grid.RecordChanged?.Invoke(grid, EventArgs.Empty); }
        private static ActApplication GetActApplication() { return Launcher.ActApplication; }
        private static ActApplication GetHostApplication() { return Launcher.ActApplication; }
        private static ActFramework GetActFramework(ActApplication application) { return application.ActFramework; }
        private static ActFramework GetCurrentFramework() { return Launcher.ActFramework; }
        private static ActDatabaseManager GetFrameworkActDatabase(ActFramework framework) { return framework.ActDatabase; }
        private static bool IsDatabaseSubscriber(ActDatabaseManager database) { return database.IsSubscriber; }
        private static UserManager GetFrameworkUsers(ActFramework framework) { return framework.Users; }
        private static User[] GetUserManagerUsers(UserManager users) { return users.GetAllUsers(); }
        /// <summary>The name the database's personal settings are kept under: the database's.</summary>
        private static string GetConnectionString(ActFramework framework) { return framework.CurrentDatabase; }
        private static PersonalSettingsObject LoadPersonalConfig(PersonalSettingsManager manager) { return manager.LoadConfig(); }
        private static string GenerateRdbPrefix(ActFramework framework) { return PersonalSettingsObject.GeneratePrefixForRDB(framework); }
        private static int IncrementSequentialCounter(SequentialFieldManager manager, string table, string alias, int start, bool useLocalFile) { return manager.IncrementFieldCounter(table, alias, start, useLocalFile); }
        private static int GetSequentialInitialValue(SequentialFieldProperties settings) { return settings.InitialValue; }
        private static int GetSequentialMinimumDigits(SequentialFieldProperties settings) { return settings.MinimumDigits; }
        /// <summary>The host stand-in raises no record events while records are copied, so there is no batch to open.</summary>
        private static void SetBatchMode(ActFramework framework, bool on) { }
        private CustomSubEntityManager<CustomSubEntity> GetCustomTable() { return SubEntity; }
        private CustomSubEntityManager<CustomSubEntity> GetChildCustomTable() { return SubEntity2; }
        private CustomSubEntityManager<CustomSubEntity> GetCustomEntityManager() { return SubEntity; }
        private CustomSubEntityManager<CustomSubEntity> GetChildCustomEntityManager() { return SubEntity2; }
        private CustomSubEntityManager<CustomSubEntity> GetMainEntityManager() { return SubEntity; }
        private CustomSubEntityManager<CustomSubEntity> GetChildEntityManager() { return SubEntity2; }
        private static MutableEntityFieldDescriptor[] GetFieldDescriptors(CustomSubEntityManager<CustomSubEntity> manager) { return manager.GetMutableEntityFieldDescriptors(); }
        private static ContactList FetchSubEntityContacts(MutableEntity entity, SortCriteria[] sort) { return entity.GetContacts(sort); }
        private static CompanyList FetchSubEntityCompanies(MutableEntity entity, SortCriteria[] sort) { return entity.GetCompanies(sort); }
        private static GroupList GetSortedGroups(MutableEntity entity, SortCriteria[] sort) { return entity.GetGroups(sort); }
        private static OpportunityList GetSortedOpportunities(MutableEntity entity, SortCriteria[] sort) { return entity.GetOpportunities(sort); }
        private static void SetCustomSubEntityContacts(CustomSubEntity entity, ContactList list) { entity.SetContacts(list); }
        private static void SetCustomSubEntityCompanies(CustomSubEntity entity, CompanyList list) { entity.SetCompanies(list); }
        private static void SetCustomSubEntityGroups(CustomSubEntity entity, GroupList list) { entity.SetGroups(list); }
        private static void SetCustomSubEntityOpportunities(CustomSubEntity entity, OpportunityList list) { entity.SetOpportunities(list); }
        private static void SetEntityRecordManager(MutableEntity entity, User user) { entity.SetRecordManager(user); }
        private static void SetFormContactList(EditRecordForm form, ContactList contacts) { form.ParentContacts = contacts; }
        private static void SetFormCompanyList(EditRecordForm form, CompanyList companies) { form.ParentCompanies = companies; }
        private static void ReinitializeEditForm(EditRecordForm form) { form.ReinitializeForm(); }
        private static void ReloadEditFormFields(EditRecordForm form) { form.ReloadFieldData(); }
        private static bool IsLayoutReloadRequested(EditRecordForm form) { return form.ReloadLayout; }
        private static void SetAssignFormFlag(ParentLinkForm form, bool assign) { form.IsAssigning = assign; }
        private static void SetRetentionDataSource(RetentionReportForm form, IList rows) { form.DataSource = rows; }
        private static BaseGridController GetDataController(ColumnView view) { return view.DataController; }
        private static IList GetFilteredSortedRows(BaseGridController controller) { return controller.GetAllFilteredAndSortedRows(); }
        private static DevExpress.XtraGrid.Views.Base.BaseView GetFocusedView(GridControl grid) { return grid.FocusedView; }
        private bool IsDetailViewActive(GridView view) { return view != null && view != mainGridView; }
        private static void CloseSplashWaitForm(SplashScreenManager manager) { manager.CloseWaitForm(); }
        /// <summary>The grid shown as a list view gives way to the host's main view.</summary>
        private static void ShowMainView() { ActHelper.ShowMainActView(); }
        /// <summary>The IDs of the records the grid shows.</summary>
        private Guid[] GetIDsFromGrid() { return Enumerable.Range(0, mainGridView.DataRowCount).Select(i => mainGridView.GetDataRow(i)).Where(r => r != null && r[0] is Guid).Select(r => (Guid)r[0]).ToArray(); }
        private static void LogMessage(Logger logger, string text) { logger.LogMessage(text); }
        private static void LogMessageAndRecord(Logger logger, string text, LogLevel level = LogLevel.Error) { logger.Write(text, level); }
        /// <summary>A hidden string of the grid (the obfuscator's table; see ResourceLookup).</summary>
        private static string GetLangEntry(int index) { return ResourceLookup.hpn(index); }
        private static string GetTemplatesFolderPath() { return ActHelper.GetTemplatesFolder(); }
        private static string GetTableDisplayName(TableSchemaSettings settings) { return settings.DisplayName; }
        private static string GetChildTableToDisplay(TableSchemaSettings settings) { return settings.ChildTableToDisplay; }
        private static string GetCustomTablesMenuText() { return Strings.CustomTables; }
        private static string GetAddRecordText() { return LangText("ValroTixCustomTableGridView_AddRecord"); }
        private static string GetEditRecordText() { return LangText("ValroTixCustomTableGridView_EditRecord"); }
        private static string GetDeleteConfirmText() { return LangText("ValroTixCustomTableGridView_DeleteConfirm"); }
        private static string GetDeleteNoteText() { return LangText("ValroTixCustomTableGridView_DeleteNote"); }
        private static string GetReassignConfirmText() { return LangText("ValroTixCustomTableGridView_ReassignConfirm"); }
        private static string GetReloadDgvRecordCountLabel() { return LangText("V4Total"); }
        private static string GetDuplicateConfirmText() { return LangText("ValroTixCustomTableGridView_DuplicateConfirm"); }
        private static string GetDuplicateErrorText() { return LangText("ValroTixCustomTableGridView_DuplicateError"); }
        private static string GetDuplicateSuccessText() { return LangText("ValroTixCustomTableGridView_DuplicateSuccess"); }
        private static string GetAutoIncrementPromptText() { return LangText("ValroTixCustomTableGridView_AutoIncrementPrompt"); }
        private static string GetExcelExportErrorText() { return LangText("ValroTixCustomTableGridView_ExcelExportError"); }
        private static string GetAssignedSuccessMessage() { return LangText("ValroTixCustomTableGridView_AssignedSuccess"); }
        private static string LangText(string name) { return Strings.ResourceManager.GetString(name, Strings.Culture); }
        #endregion
    }
}
