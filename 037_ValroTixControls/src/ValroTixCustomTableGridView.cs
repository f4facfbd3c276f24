/*
 * Hosts a DevExpress grid that lists the records of one named custom table and keeps the toolbar,
 * tooltips and saved-query picker around it in step. The constructor runs InitializeGrid. For
 * GridLinkType.None grids, OnLoad runs it again with the stored name, record type and link type,
 * then reloads the rows. InitializeGrid resolves the table from the shared TableManager, builds or
 * restores the column preferences and sets up export and query controls. It also keeps
 * customTable, schemaSettings, ActRecordType and lstColumnPreferences for the rest of the class.
 * Choosing a saved query in the combo box sends its filter lines through a LookupEngine, and the
 * first resulting table becomes the grid's data source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Database;
using Act.Framework.Features;
using Act.Framework.MutableEntities;
using DevExpress.Export;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using ValroTix.Common;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Utilities;
using Message = ValroTix.Utilities.Message;

namespace ValroTix.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public partial class ValroTixCustomTableGridView : DevExpress.XtraEditors.XtraUserControl
    {
        public string TableName { get; set; }
        public string ParentTableName { get; set; }
        /// <summary>
        /// Holds the child table name for the linked-grid logic; it starts as an empty string
        /// rather than null.
        /// </summary>
        string childTableName = "";
        GridLinkType GridType;
        string currentKeyName = "";
        bool blnEnableAttachment = true;
        bool blnAllowMultSelect = true;
        bool blnShowToolbar = true;
        /// <summary>
        /// Column layout used when records are looked up. It is replaced by saved preferences or
        /// filled from LoadDefaultFieldSettings during InitializeGrid, and LoadQueriedRecords
        /// passes its Columns to the lookup.
        /// </summary>
        internal GridColumnPreferences lstColumnPreferences { get; set; }
        public Dictionary<string, HashSet<string>> contactFieldSets = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, HashSet<string>> companyFieldSets = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, HashSet<string>> opportunityFieldSets = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, HashSet<string>> groupFieldSets = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, HashSet<string>> activityGridKeys = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, HashSet<string>> expandedGridKeys = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, MutableEntityFieldDescriptor> fieldDescriptors = new Dictionary<string, MutableEntityFieldDescriptor>();
        public List<int> columnIndexes = new List<int>();
        private List<string> columnNames = new List<string>();
        /// <summary>
        /// Row and column indexes from the last mouse press; -1 is the starting value before any
        /// press is recorded.
        /// </summary>
        public int mouseDownRow = -1;
        public int mouseDownColumn = -1;
        /// <summary>
        /// Names of the table's attachment-type fields, rebuilt on each InitializeGrid call after
        /// the table is found.
        /// </summary>
        private List<string> excludedFieldNames;
        private Logger logger = Logger.Instance;
        /// <summary>
        /// Starts as the roaming application-data folder joined directly to the product name.
        /// InitializeGrid reassigns it to a per-table, per-record-type, per-grid-type folder.
        /// </summary>
        private string UserFieldConfigurationPrefix = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValroTix");

        /// <summary>
        /// Shared table registry taken from Launcher; every table, schema and settings lookup in
        /// this class goes through it.
        /// </summary>
        private TableManager tableManager = Launcher.tableManager;
        private LookupEngine lookupEngine;
        private CustomTable customTable;
        private TableSchemaSettings schemaSettings;
        private GridRecordType ActRecordType;
        #region Constructors
        /// <summary>
        /// The parameters shadow the TableName property; the property is set only inside
        /// InitializeGrid, and only once the table is found.
        /// </summary>
        public ValroTixCustomTableGridView(string TableName, GridRecordType type, GridLinkType GridType)
        {
            InitializeComponent();

            // Any setup failure is shown to the user with the full exception text instead of being
            // thrown, so the control is still created, just without a loaded table.
            try
            {
                InitializeGrid(TableName, type, GridType);
            }
            catch (Exception exc)
            {

                DialogResult result = MessageBox.Show(exc.ToString(), Message.MainMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                // The designer hosts the control without a running application, so nothing that
                // touches Launcher may run there.
                if (DesignMode) return;

                // Only unlinked grids load themselves here, reusing the values InitializeGrid
                // stored; an empty TableName means the first initialization never found its table,
                // so nothing is loaded.
                if (GridType == GridLinkType.None)
                {
                    if (string.IsNullOrEmpty(TableName)) return;

                    InitializeGrid(TableName, ActRecordType, GridType);
                    ReloadGridView();
                }
            }
            catch (Exception exc)
            {

                DialogResult result = MessageBox.Show(exc.ToString(), Message.MainMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs in a fixed order: toolbar state and strings first, then table lookup, schema,
        /// column preferences, export and query controls, and finally the lookup engine. An empty
        /// name or an unknown table returns early, leaving the captions set but no grid data,
        /// schema settings or lookup engine.
        /// </summary>
        public void InitializeGrid(string TableName, GridRecordType type, GridLinkType GridType, string ParentTableName = "")
        {
            confirmDeleteItem.Visibility = BarItemVisibility.Always;

            #region BarButton collapse/expand field details 
            // List views hide the details button and drop the status border; every other grid type
            // shows both.
            if (GridType == GridLinkType.ListView)
            {
                barButtonItem7.Visibility = BarItemVisibility.Never;
                barStaticItemStatus.Border = BorderStyles.NoBorder;
            }
            else
            {
                barButtonItem7.Visibility = BarItemVisibility.Always;
                barStaticItemStatus.Border = BorderStyles.Default;
            }
            #endregion

            #region DocumentManager
            BarButtonDocument.Visibility = BarItemVisibility.Never;
            #endregion

            #region Toll Tip strings
            // Captions and tooltips are set before the table-name check, so they are filled in
            // even when no table gets loaded.
            LoadStrings();
            #endregion

            if (string.IsNullOrEmpty(TableName))
                return;

            // ExportSettings is a static DevExpress setting, so this export mode applies to every
            // grid export in the process, not just this control.
            ExportSettings.DefaultExportType = ExportType.WYSIWYG;
            this.ParentTableName = ParentTableName;
            lstColumnPreferences = new GridColumnPreferences();

            #region Datatable load grid control
            // Matches by exact, case-sensitive name and takes the first hit; no match is logged
            // and ends setup.
            customTable = tableManager.CustomTables.Where(c => string.Equals(c.Name, TableName)).FirstOrDefault();
            if (customTable == null)
            {
                logger.Error(string.Concat(Message.TableNotFoundMessage, TableName));
                return;
            }

            var tableFields = Launcher.ActApplication.ActFramework.Fields.GetFields(customTable.EntityName);
            excludedFieldNames = new List<string>();

            // Only attachment fields are collected; every other data type is left out of the
            // exclusion list.
            foreach (FieldDescriptor field in tableFields)
            {
                if (field.DataType == FieldDataType.Attachment)
                    excludedFieldNames.Add(field.Name);
            }

            schemaSettings = tableManager.TableSchema.GetTableSchemaSettings(TableName);
            // A table with no stored schema gets a new entry whose display name equals the table
            // name. It is added to the manager's list, so the caption below always has a value.
            if (schemaSettings == null)
            {
                List<TableSchemaSettings> lstSettings = tableManager.TableSchema.TableSchemaSettings;
                TableSchemaSettings newSettings = new TableSchemaSettings();
                newSettings.TableName = TableName;
                newSettings.DisplayName = TableName;
                lstSettings.Add(newSettings);
                schemaSettings = newSettings;
            }

            // Makes the grid finish its initialization before captions, columns and data are
            // applied to it.
            gridControl.ForceInitialize();
            sbLabel.Caption = schemaSettings.DisplayName;
            sbLabel.ImageOptions.Image = schemaSettings.Image;
            ActRecordType = type;
            this.TableName = TableName;
            this.GridType = GridType;

            #region Columns Preferences Restore
            // The folder is created only when the prefix has a non-empty last path segment. The
            // prefix is then extended with the working directory, table name, record type and grid
            // type.
            if (!string.Equals(Path.GetFileName(UserFieldConfigurationPrefix), ""))
            {
                if (!Directory.Exists(UserFieldConfigurationPrefix))
                    Directory.CreateDirectory(UserFieldConfigurationPrefix);

                UserFieldConfigurationPrefix = Path.Combine(UserFieldConfigurationPrefix, String.Concat(new string[]
                {
                    Launcher.GetWorkingDirectory(Launcher.ActApplication.ActFramework),
                    "\\",TableName,"\\",ActRecordType.ToString(),"\\",GridType.ToString(),"\\"
                }));
            }

            // Any exception while reading saved column settings falls back to the default field
            // settings, so a bad or missing settings file does not stop setup.
            try
            {
                LoadGridColumns(TableName, GridType);
            }
            catch
            {
                lstColumnPreferences.Columns = LoadDefaultFieldSettings(TableName);
            }

            InitializeCustomTable();
            #endregion
            #endregion


            #region Barbuttons
            // One feature flag controls both export buttons, so xlsx and csv export are always
            // enabled or disabled together.
            if (Launcher.ActApplication.ActFramework.Features.IsFeatureAvailable(FeatureManager.DataExchange_ExportToExcel_ListViewsOnly))
            {
                ExportXlsx.Enabled = true;
                ExportCsv.Enabled = true;
            }
            else
            {
                ExportXlsx.Enabled = false;
                ExportCsv.Enabled = false;
            }

            // Only list views show the saved-query picker. It is filled, then cleared to the empty
            // entry, so the full table is shown until a query is chosen.
            if (GridType == GridLinkType.ListView)
            {
                barEditItem2.Visibility = BarItemVisibility.Always;
                LoadQueries();
                barEditItem2.EditValue = string.Empty;
            }
            #endregion

            // Created last, after the table, schema and columns are in place, and refreshed with
            // the current framework and table settings.
            lookupEngine = new LookupEngine();
            lookupEngine.UpdateFormDetailsSettings(Launcher.ActApplication.ActFramework, tableManager);
        }

        /// <summary>
        /// A null result from the settings manager means no saved layout, so defaults are used. A
        /// non-null result replaces the whole preferences object created in InitializeGrid.
        /// </summary>
        private void LoadGridColumns(string TableName, GridLinkType GridType)
        {
            GridColumnPreferences lstColumnPrefs = (GridColumnPreferences)new ColumnSettingsManager(TableName, GridType, Launcher.GetWorkingDirectory(Launcher.ActFramework)).Load();

            if (lstColumnPrefs == null)
            {
                lstColumnPreferences.Columns = LoadDefaultFieldSettings(TableName);
                return;
            }

            lstColumnPreferences = lstColumnPrefs;
        }

        /// <summary>
        /// Only sets UI text, from the localized Strings resources. Each tooltip call expects the
        /// item's SuperTip to be in the layout the two helpers below assume.
        /// </summary>
        private void LoadStrings()
        {
            SetButtonToolTipTitle(btnAdd, Strings.ValroTixCustomTableGridView_ADD_);
            SetButtonToolTipText(btnAdd, Strings.ValroTixCustomTableGridView_ADD_DESCRIPTION_);
            SetButtonToolTipTitle(BarButtonEdit, Strings.ValroTixCustomTableGridView_EDIT_);
            SetButtonToolTipText(BarButtonEdit, Strings.ValroTixCustomTableGridView_EDIT_DESCRIPTION_);
            SetButtonToolTipTitle(barStaticItemStatus, Strings.ValroTixCustomTableGridView_STATUS_);
            SetButtonToolTipText(barStaticItemStatus, Strings.ValroTixCustomTableGridView_STATUS_DESCRIPTION_);
            SetButtonToolTipTitle(groupToggleItem, Strings.ValroTixCustomTableGridView_GROUP_);
            SetButtonToolTipText(groupToggleItem, Strings.ValroTixCustomTableGridView_GROUP_DESCRIPTION_);
            SetButtonToolTipTitle(filterToggleItem, Strings.ValroTixCustomTableGridView_FILTER_);
            SetButtonToolTipText(filterToggleItem, Strings.ValroTixCustomTableGridView_FILTER_DESCRIPTION_);
            SetButtonToolTipTitle(ExportXlsx, Strings.ValroTixCustomTableGridView_EXPORTXLSX_);
            SetButtonToolTipText(ExportXlsx, Strings.ValroTixCustomTableGridView_EXPORTXLSX_DESCRIPTION_);
            SetButtonToolTipTitle(ExportCsv, Strings.ValroTixCustomTableGridView_EXPORTCSV_);
            SetButtonToolTipText(ExportCsv, Strings.ValroTixCustomTableGridView_EXPORTCSV_DESCRIPTION_);

            barButtonItem1.Caption = Strings.ValroTixCustomTableGridView_REFRESH_GRID_;
            confirmDeleteItem.Caption = Strings.ValroTixCustomTableGridView_CONFIRM_DELETE_;
            btnAdd.Caption = Strings.ValroTixCustomTableGridView_ADD_;
            BarButtonEdit.Caption = Strings.ValroTixCustomTableGridView_EDIT_;
            barStaticItemStatus.Caption = Strings.ValroTixCustomTableGridView_STATUS_;
            groupToggleItem.Caption = Strings.ValroTixCustomTableGridView_GROUP_;
            filterToggleItem.Caption = Strings.ValroTixCustomTableGridView_FILTER_;
            toggleSummaryItem.Caption = Strings.ValroTixCustomTableGridView_SUMMARY_;
            ExportXlsx.Caption = Strings.ValroTixCustomTableGridView_EXPORTXLSX_;
            barButtonItem2.Caption = Strings.ValroTixCustomTableGridView_RELOAD_DATA_;
            ExportCsv.Caption = Strings.ValroTixCustomTableGridView_EXPORTCSV_;
            barEditItem2.Caption = Strings.ValroTixCustomTableGridView_QUERIED_RECORDS_;

            SetButtonToolTipTitle(btnAdd, Strings.ValroTixCustomTableGridView_ADD_);
            SetButtonToolTipText(btnAdd, Strings.ValroTixCustomTableGridView_ADD_DESCRIPTION_);
            SetButtonToolTipTitle(barStaticItemStatus, Strings.ValroTixCustomTableGridView_STATUS_);
            SetButtonToolTipText(barStaticItemStatus, Strings.ValroTixCustomTableGridView_STATUS_DESCRIPTION_);
            SetButtonToolTipTitle(groupToggleItem, Strings.ValroTixCustomTableGridView_GROUP_);
            SetButtonToolTipText(groupToggleItem, Strings.ValroTixCustomTableGridView_GROUP_DESCRIPTION_);
            SetButtonToolTipTitle(filterToggleItem, Strings.ValroTixCustomTableGridView_FILTER_);
            SetButtonToolTipText(filterToggleItem, Strings.ValroTixCustomTableGridView_FILTER_DESCRIPTION_);
            SetButtonToolTipTitle(ExportXlsx, Strings.ValroTixCustomTableGridView_EXPORTXLSX_);
            SetButtonToolTipText(ExportXlsx, Strings.ValroTixCustomTableGridView_EXPORTXLSX_DESCRIPTION_);
            SetButtonToolTipTitle(ExportCsv, Strings.ValroTixCustomTableGridView_EXPORTCSV_);
            SetButtonToolTipText(ExportCsv, Strings.ValroTixCustomTableGridView_EXPORTCSV_DESCRIPTION_);

            barButtonItem9.Caption = Strings.ValroTixCustomTableGridView_DELETE_;
            barButtonItem10.Caption = Strings.ValroTixCustomTableGridView_CUSTOM_ACTION_;
            barButtonItem6.Caption = Strings.ValroTixCustomTableGridView_DOCUMENT_;
            barButtonItem36.Caption = Strings.ValroTixCustomTableGridView_HISTORY_ACTION_;
            contextSubItem.Caption = Strings.ValroTixCustomTableGridView_CONTEXT_;
            linkMenuItem.Caption = Strings.ValroTixCustomTableGridView_LINK_TO_;
            unlinkMenuItem.Caption = Strings.ValroTixCustomTableGridView_UNLINK_FROM_;
            copyMenuItem.Caption = Strings.ValroTixCustomTableGridView_COPY_;
            deleteMenuItem.Caption = Strings.ValroTixCustomTableGridView_DELETE_RECORD_;
            barButtonItem38.Caption = Strings.ValroTixCustomTableGridView_YES_;
            barButtonItem39.Caption = Strings.ValroTixCustomTableGridView_NO_;
            BarButtonCollapse.Caption = Strings.ValroTixCustomTableGridView_COLLAPSE_;
            barButtonItem40.Caption = Strings.ValroTixCustomTableGridView_DUPLICATE_;
            AddinAction.Caption = Strings.ValroTixCustomTableGridView_CUSTOM_ADDIN_NAME;
            linkPopupItem.Caption = Strings.ValroTixCustomTableGridView_LINK_TO_;
            unlinkPopupItem.Caption = Strings.ValroTixCustomTableGridView_UNLINK_FROM_;
            copyPopupItem.Caption = Strings.ValroTixCustomTableGridView_COPY_;
            deletePopupItem.Caption = Strings.ValroTixCustomTableGridView_DELETE_RECORD_;
            saveMenuItem.Caption = Strings.ValroTixCustomTableGridView_SAVE_;
            cancelMenuItem.Caption = Strings.ValroTixCustomTableGridView_CANCEL_;
            barButtonItem7.Caption = Strings.ValroTixCustomTableGridView_DETAILS_;
            SetButtonToolTipTitle(barButtonItem7, Strings.ValroTixCustomTableGridView_DETAILS_);
            SetButtonToolTipText(barButtonItem7, Strings.ValroTixCustomTableGridView_DETAILS_DESCRIPTION_);
            switchToRecentMenuItem.Caption = Strings.ValroTixCustomTableGridView_SWITCH_TO_RECENT_;
        }

        /// <summary>
        /// Assumes the SuperTip is present and its first item is a title item; a missing tip or a
        /// different item type throws.
        /// </summary>
        private void SetButtonToolTipTitle(BarItem barButtonItem, string Text)
        {
            ((ToolTipTitleItem)barButtonItem.SuperTip.Items[0]).Text = Text;
        }

        /// <summary>
        /// Assumes the second SuperTip item is a plain tooltip item; a SuperTip with fewer than two
        /// items throws.
        /// </summary>
        private void SetButtonToolTipText(BarItem barButtonItem, string Text)
        {
            ((ToolTipItem)barButtonItem.SuperTip.Items[1]).Text = Text;
        }

        /// <summary>
        /// Rebuilds the picker's list from scratch, with a leading empty entry that means no query.
        /// </summary>
        private void LoadQueries()
        {
            repositoryItemComboBox2.Items.Clear();
            repositoryItemComboBox2.Items.Add(string.Empty);
            repositoryItemComboBox2.TextEditStyle = TextEditStyles.DisableTextEditor;
            // Removing the handler before adding it keeps it attached exactly once when this
            // method runs on repeated initializations.
            repositoryItemComboBox2.SelectedValueChanged -= RepositoryItemComboBox2_SelectedValueChanged;
            repositoryItemComboBox2.SelectedValueChanged += RepositoryItemComboBox2_SelectedValueChanged;

            string[] oQueries = Directory.GetFiles(QueryConfigManager.GetQueriesFolderPath());
            List<string> lstQueryNames = new List<string>();
            for (int iIndex = 0; iIndex < oQueries.Length; iIndex++)
            {
                string strQueryPath = oQueries[iIndex];

                // Only files whose path ends with this marker, compared without regard to case,
                // are treated as saved queries; all others are skipped.
                if (!strQueryPath.EndsWith("[--SPLITTER--]", StringComparison.OrdinalIgnoreCase))
                    continue;

                string strQueryName = Path.GetFileNameWithoutExtension(strQueryPath);
                QueryConfig oQcObject = (QueryConfig)new QueryConfigManager().Load(strQueryPath);

                // A file that fails to load or has no table is skipped rather than ending the
                // scan.
                if (oQcObject == null || oQcObject.Table == null)
                    continue;

                // A query is offered only when its table name matches this grid's table, ignoring
                // case; the file name without extension becomes the list entry.
                if (string.Equals(oQcObject.TableName, TableName, StringComparison.InvariantCultureIgnoreCase))
                    lstQueryNames.Add(strQueryName);
            }
            repositoryItemComboBox2.Items.AddRange(lstQueryNames);
        }
        /// <summary>
        /// Copies the editor's new value onto the bar item first, because LoadQueriedRecords reads
        /// the selection from the bar item.
        /// </summary>
        private void RepositoryItemComboBox2_SelectedValueChanged(object sender, EventArgs e)
        {
            barEditItem2.EditValue = ((DevExpress.XtraEditors.BaseEdit)sender).EditValue;
            LoadQueriedRecords();
        }

        /// <summary>
        /// An empty selection reloads the unfiltered grid. Any other name is rebuilt into a path in
        /// the queries folder by appending a dot, and that file is loaded.
        /// </summary>
        private void LoadQueriedRecords()
        {
            String SelectedQuery = barEditItem2.EditValue.ToString();

            if (SelectedQuery == "")
            {
                ReloadGridView();
                return;
            }

            // A local engine, prepared the same way as the field in InitializeGrid, is used for
            // this lookup.
            LookupEngine lookupEngine = new LookupEngine();
            lookupEngine.UpdateFormDetailsSettings(Launcher.ActApplication.ActFramework, tableManager);

            QueryConfigManager qcmQueryConfigManager = new QueryConfigManager();
            string queryName = Path.Combine(QueryConfigManager.GetQueriesFolderPath(), string.Concat(SelectedQuery, "."));
            QueryConfig oQcObject = (QueryConfig)qcmQueryConfigManager.Load(queryName);
            // A query file that cannot be loaded leaves the current rows unchanged.
            if (oQcObject == null)
                return;

            // Only the first table of the returned data set is bound. The lookup gets the query's
            // filter lines and the current column preferences, so the visible columns shape the
            // result.
            DataSource = lookupEngine.LookupRecordsWithFilter(TableName, oQcObject.QueryLineItems, lstColumnPreferences.Columns).Tables[0];
        }
        #endregion
    }
}
