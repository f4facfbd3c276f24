/*
 * A user control that shows one custom table, chosen by sTableName, in a DevExpress grid and sets
 * up its toolbar, export and client-side scripts. The host sets sTableName, GridType and
 * optionally ParentRecordEntity, all of which OnInit reads. OnInit applies the user's culture,
 * checks the license, loads the table's metadata from the session's TableManager, and on the first
 * request configures toolbar controls and client scripts. On postbacks and callbacks it rebinds
 * the grid, either from a DataSet kept in session or, for List grids with a saved query selected,
 * by running that query through the LookupEngine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Act.Framework;
using ValroTix.Core;
using Act.Framework.CustomEntities;
using ValroTix.Web.Shared;
using DevExpress.Web;
using System.Data;
using ValroTix.Shared;
using System.Web.UI.WebControls;
using Act.Shared.Licensing;
using Act.Framework.Features;
using DevExpress.Export;
using ValroTix.Utilities;
using Logger = ValroTix.Utilities.Logger;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls.Controls
{
    using Logger = ValroTix.Utilities.Logger;
	public partial class BRADEVIOGridView : Act.Web.Framework.WebUserControl
	{
		/// <summary>
		/// Backs sTableName; it selects the custom table and schema settings and is part of several
		/// session keys and client scripts.
		/// </summary>
		private string tableName;
		private string parentGridTableName;
		/// <summary>
		/// Chooses the mode (Child, Card, List or Lookup), which decides which controls are enabled
		/// and where the grid's data comes from.
		/// </summary>
		private GridLinkType gridLinkType;
		private ActFramework actFramework;
		private TableManager tableManager;
		private CustomSubEntityList subEntityList;
		private CustomTable customTable;
		private CustomSubEntityManager<CustomSubEntity> subEntityManager;
		private TableSchemaSettings tableSchemaSettings;
		private Logger logger;
		/// <summary>
		/// Set through ParentRecordEntity; on the first request its name and id are copied into
		/// hidden fields that the modal button's script reads.
		/// </summary>
		private CustomSubEntity parentEntity;
		private Boolean parentSaved = false;
		/// <summary>
		/// Created anew on every Init and initialized only when a TableManager is in the session.
		/// </summary>
		LookupEngine lookupEngine;
		/// <summary>
		/// Bound to the grid on postbacks; the first column of its first table becomes the grid's
		/// key field.
		/// </summary>
		DataSet dataSet;

		/// <summary>
		/// The hidden fields carry server values, such as the table name, grid type and parent
		/// record, to the client-side handlers built in ConfigureClientButtons.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField CurrentUrl;
		protected System.Web.UI.WebControls.HiddenField CurrentTableName;
		protected System.Web.UI.WebControls.HiddenField CurrentGridType;
		protected System.Web.UI.WebControls.HiddenField ParentTableName;
		protected System.Web.UI.WebControls.HiddenField ChildTableName;
		protected System.Web.UI.WebControls.HiddenField ParentRecordID;
		protected System.Web.UI.WebControls.HiddenField lblEmailSubjectPrompt;
		protected System.Web.UI.WebControls.HiddenField HiddenField1;
		protected System.Web.UI.WebControls.Button btnSaveColumns;
		protected ASPxCallback BatchActionCallback;
		protected HtmlGenericControl backDiv;
		protected HtmlImage imgLogo;
		protected System.Web.UI.WebControls.Label lblTableName;
		protected ASPxButton btnRefreshGrid;
		protected ASPxButton btShowModal;
		protected ASPxButton btnDelete;
		protected ASPxButton btnAssign;
		protected ASPxImage ASPxImage1;
		protected ASPxLabel lblFilter;
		protected ASPxCheckBox toggleFilter;
		protected ASPxImage ASPxImage2;
		protected ASPxLabel lblGroup;
		protected ASPxCheckBox toggleGroup;
		protected ASPxImage ASPxImage3;
		protected ASPxLabel lblSummary;
		protected ASPxCheckBox toggleSummary;
		protected ASPxLabel lblChild;
		protected ASPxCheckBox toggleChild;
		protected System.Web.UI.WebControls.Button btnDownload;
		protected ASPxButton btnExport;
		protected ASPxButton btnPrint;
		protected System.Web.UI.WebControls.Label lblQuery;
		protected ASPxComboBox cbQuery;
		protected ASPxButton btnCustomizeColumns;
		protected ASPxGridView ASPxGridView1;
		protected ASPxGridViewExporter exporter;
		protected ASPxPopupMenu pmRowMenu;
		protected ASPxPopupControl pmExport;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected ASPxButton btnExportExcel;
		protected ASPxButton btnExportCSV;

		/// <summary>
		/// Must be set before OnInit runs, since Init uses it to look up the table and its schema
		/// settings.
		/// </summary>
		public string sTableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		public string sParentTableName
		{
			get { return parentGridTableName; }
			set { parentGridTableName = value; }
		}

		public GridLinkType GridType
		{
			get { return gridLinkType; }
			set { gridLinkType = value; }
		}

		public CustomSubEntity ParentRecordEntity
		{
			get { return parentEntity; }
			set { parentEntity = value; }
		}

		public Boolean ParentRecordSaved
		{
			get { return parentSaved; }
			set { parentSaved = value; }
		}

		/// <summary>
		/// Returns the value of GetLocalizedShortDateFormat, taken from the calendar preferences of
		/// the current session.
		/// </summary>
		private string ResolveCurrentUrl()
		{
			return (string)GetLocalizedShortDateFormat(GetCalendarPreferenceUtils(GetCalendarInfo(GetSessionManager(this))));
		}

		/// <summary>
		/// Returns the value of GetLocalizedShortTimeFormat, from the same session calendar
		/// preferences.
		/// </summary>
		private string ResolveCurrentTableName()
		{
			return (string)GetLocalizedShortTimeFormat(GetCalendarPreferenceUtils(GetCalendarInfo(GetSessionManager(this))));
		}

		/// <summary>
		/// Joins the two values above around a fixed separator string.
		/// </summary>
		private string BuildGridStateKey()
		{
			return (string)ConcatStrings(ResolveCurrentUrl(), GetStringById(8116), ResolveCurrentTableName());
		}

		/// <summary>
		/// Applies a theme name read from the session; if that session value is null, the ?. passes
		/// null on as the theme.
		/// </summary>
		protected void Page_PreInit(Object sender, EventArgs e)
		{
			SetGlobalTheme(GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(0))?.ToString());
		}

		protected override void OnInit(EventArgs e)
		{
			RegisterControlState(GetControlPage(this), this);
			RaiseInit(this, e);
			RegisterExportScripts();

			try
			{
				// Each step is guarded for null, so thread cultures are set only when the whole
				// chain from session to date culture exists; any exception in this block is
				// ignored and Init goes on.
				object _sessionManager = GetSessionManager(this);
				object _calendarInfo = _sessionManager != null ? ReadCalendarInfo(_sessionManager) : null;
				object _formatUtils = _calendarInfo != null ? GetActivityFormatUtils(_calendarInfo) : null;
				object _culture = _formatUtils != null ? GetDateCulture(_formatUtils) : null;

				if (_culture != null)
				{
					// Both the formatting culture and the UI culture are set, so dates and
					// resources follow the user's calendar preference for the rest of the request.
					SetThreadCulture(GetCurrentThread(), ReadDateCulture(ReadActivityFormatUtils(GetCalendarInfo(GetSessionManager(this)))));
					SetThreadUICulture(GetCurrentThread(), ReadDateCulture(ReadActivityFormatUtils(GetCalendarInfo(GetSessionManager(this)))));
				}
			}
			catch { }

			SetDefaultExportType(ExportType.WYSIWYG);
			ApplyMenuLabels();

			// These fields belong to this instance of the control. Each Init sets them from the
			// current session.
			actFramework = (ActFramework)GetFramework(GetSessionManager(this));
			tableManager = (TableManager)GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(66));
			lookupEngine = new LookupEngine();

			if (tableManager != null)
				InitializeLookupEngine(lookupEngine, GetFramework(GetSessionManager(this)), tableManager);

			var _licenseManager = (LicenseManager)GetLicenseManager(actFramework);

			// Init stops with an exception unless the product tier is Premium and the serial also
			// qualifies as premium plus.
			if (GetProductTier(_licenseManager) != ProductTier.Premium || !HasSerialPremiumPlus(_licenseManager))
				throw new Exception((string)GetStringById(2630));

			SetHiddenFieldValue(CurrentTableName, sTableName);

			// Without a table manager in the session (not logged on, or the session has expired)
			// there is no table to show.
			if (tableManager == null)
				throw new Exception(ValroTix.Lang.Strings.LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__database__Please_log_in_and_try_again_);

			// The first custom table that MatchesSelectedTable accepts, or null if none does.
			customTable = tableManager.CustomTables.Where(MatchesSelectedTable).FirstOrDefault();
			subEntityManager = ((CustomEntityManager)GetCustomEntities(actFramework)).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(customTable));
			tableSchemaSettings = (TableSchemaSettings)GetSchemaSettingsByTableName2(GetTableSchema(tableManager), sTableName);

			SetHiddenFieldValue(CurrentTableName, sTableName);
			SetHiddenFieldValue(CurrentGridType, GridType.ToString());
			SetHiddenFieldValue(ChildTableName, GetChildTableToDisplayValue(tableSchemaSettings));
			SetHorizontalScrollBarMode(GetGridSettings(ASPxGridView1), ScrollBarMode.Auto);

			// Card and List grids record the table name in session under a fixed key; Child grids
			// call Placeholder instead.
			if (GridType == GridLinkType.Child)
				Placeholder();
			else if (GridType == GridLinkType.Card || GridType == GridLinkType.List)
				AddOrSetSessionVariable(GetAppSession(GetSessionManager(this)), GetStringById(7182), sTableName);

			try
			{
				// Everything in this block runs only on the first request. Failures are logged
				// rather than thrown, so the postback branch below still runs on later requests.
				if (!PageIsPostBack(GetControlPage(this)))
				{
					// A lookup grid is only for picking records, so adding, deleting and the
					// child, filter and group toggles are turned off.
					if (GridType == GridLinkType.Lookup)
					{
						SetControlEnabled(btShowModal, false);
						SetControlEnabled(btnDelete, false);
						SetControlEnabled(toggleChild, false);
						SetControlEnabled(toggleFilter, false);
						SetControlEnabled(toggleGroup, false);
					}

					// Clears a per-table session entry and the shared entry from which lookup
					// grids later read their DataSet, so a later postback does not pick up data
					// left from an earlier visit.
					AddOrSetSessionVariable(GetAppSession(GetSessionManager(this)), ConcatStrings(GetStringById(12746), sTableName), null);
					AddOrSetSessionVariable(GetAppSession(GetSessionManager(this)), GetStringById(11584), null);

					if (ParentRecordEntity != null)
					{
						SetHiddenFieldValue(ParentTableName, GetEntityName(ParentRecordEntity));
						SetHiddenFieldValue(ParentRecordID, GetEntityId(ParentRecordEntity).ToString());
					}

					// Only List grids show the query picker. The all-records caption is put at
					// index 0 and selected before the saved queries are added, and the child
					// toggle is disabled when the schema names no child table.
					if (GridType == GridLinkType.List)
					{
						if (StringsEqual(GetChildTableToDisplayValue(tableSchemaSettings), ""))
							SetControlEnabled(toggleChild, false);

						SetControlVisible(cbQuery, true);
						SetControlVisible(lblQuery, true);
						AddListEditItem(GetAutoCompleteItems(cbQuery), GetAllRecordsCaption());
						SetComboBoxSelectedIndex(cbQuery, 0);
						PopulateQueryList();
					}
					else
					{
						SetControlVisible(cbQuery, false);
						SetControlVisible(lblQuery, false);
					}

					// Excel export, including detail rows, is turned on only when the user has the
					// list-view export feature.
					if (IsFeatureAllowed(GetFeatures(actFramework), Act.Framework.Features.FeatureManager.DataExchange_ExportToExcel_ListViewsOnly))
					{
						SetControlEnabled(btnExport, true);
						SetEnableClientSideExportApi(GetGridExportSettings(ASPxGridView1), true);
						SetExcelExportMode(GetGridExportSettings(ASPxGridView1), ExportType.WYSIWYG);
						SetDetailExportMode(GetGridDetailSettings(ASPxGridView1), GridViewDetailExportMode.All);
					}
					else
					{
						SetControlEnabled(btnExport, false);
						SetEnableClientSideExportApi(GetGridExportSettings(ASPxGridView1), false);
					}

					// Client scripts are built before the grid is reinitialized; they embed the
					// hidden-field values set earlier in OnInit.
					ConfigureClientButtons();
					ReinitializeGrid();
				}
			}
			catch (Exception ex)
			{
				LogMessage(logger, ConcatStrings(GetStringById(3960), ex.ToString()), LogLevel.Error);
			}

			// On any later request the grid is rebound here, because a DataSource set on an
			// earlier request does not carry over.
			if (PageIsPostBack(GetControlPage(this)) || PageIsCallback(GetControlPage(this)))
			{
				// The lookup read uses as, so a missing or non-DataSet value gives null; the other
				// branch casts, so a value of another type throws.
				if (GridType == GridLinkType.Lookup)
					dataSet = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(11584)) as DataSet;
				else
					dataSet = (DataSet)GetSessionValue(GetAppSession(GetSessionManager(this)), ConcatStrings(GetStringById(4024), sTableName));

				if (GridType == GridLinkType.Lookup)
				{
					// Lookup grids turn off generated columns and rebuild them from
					// LoadGridColumns on every postback.
					SetAutoGenerateColumns(ASPxGridView1, false);
					ClearCollection(GetGridColumns(ASPxGridView1));
					LoadGridColumns();
				}
				else if (GridType == GridLinkType.List)
				{
					// Starts from the combo box text, then replaces it with the value of the first
					// posted form field whose key ends with a fixed suffix.
					string _queryName = (string)GetTextEditText(cbQuery);
					IEnumerator _enumerator = (IEnumerator)GetCollectionEnumerator(GetRequestForm(GetRequest(this)));

					try
					{
						while (MoveEnumeratorNext(_enumerator))
						{
							var _key = GetEnumeratorCurrent(_enumerator);

							if (_key != null && StringEndsWith(_key.ToString(), GetStringById(12804)))
							{
								_queryName = (string)GetNameValue(GetRequestForm(GetRequest(this)), _key.ToString());
								break;
							}
						}
					}
					finally
					{
						// The form's enumerator is disposed when it supports IDisposable, even if
						// the loop throws.
						var _disposable = _enumerator as IDisposable;
						if (_disposable != null)
							DisposeObject(_disposable);
					}

					// A saved query runs only for a non-empty name that is not the all-records
					// caption and has no characters that are invalid in a file name. Otherwise the
					// session DataSet read above stays bound.
					if (StringsNotEqual(_queryName, "") && StringsNotEqual(_queryName, GetAllRecordsCaption()) && IsPlainFileName(_queryName))
					{
						LoadGridColumns();

						QueryConfigManager _queryMgr = new QueryConfigManager();
						// The query file path is the queries folder joined with the name plus a
						// fixed extension string.
						string _queryPath = (string)CombinePaths(GetQueriesFolderPath(), ConcatStrings(_queryName, GetStringById(11366)));
						QueryConfig _queryConfig = (QueryConfig)LoadQueryConfig(_queryMgr, _queryPath);
						// Column preferences are kept separately for each table, grid type,
						// database and logged-on user.
						var _columnSettingsMgr = new ColumnSettingsManager(sTableName, GridType, (string)GetCurrentDatabase(actFramework), (string)GetUserLogOn(GetCurrentUser(actFramework)));
						GirdColumnPreferences _preferences = (GirdColumnPreferences)LoadColumnSettings(_columnSettingsMgr);

						// When no preferences are saved, or they list no columns, the schema's
						// default field settings are used instead.
						if (_preferences == null || GetCustomizeColumnsCount(_preferences.Columns) == 0)
						{
							_preferences = new GirdColumnPreferences();
							_preferences.Columns = tableSchemaSettings.DefaultFieldSettings;
						}

						dataSet = lookupEngine.LookupRecordsWithFilter(sTableName, _queryConfig.QueryLineItems, _preferences.Columns);
					}
				}

				SetDataWebControlSource(ASPxGridView1, dataSet);
				// For a null DataSet the key field name is null; otherwise it is the name of
				// column 0 of table 0.
				object _keyFieldName = dataSet == null ? null : GetDataColumnName(GetDataColumnAt(GetDataTableColumns(GetDataTableAt(GetDataSetTables(dataSet), 0)), 0));
				SetGridKeyFieldName(ASPxGridView1, _keyFieldName);
				BindControlData(ASPxGridView1);
			}

			SetColumnResizeMode(GetGridResizingSettings(ASPxGridView1), ColumnResizeMode.Control);
			SetResizingVisualization(GetGridResizingSettings(ASPxGridView1), ResizingMode.Postponed);
		}

		/// <summary>
		/// Null returns false; an empty string returns true, but the only caller rules out empty
		/// names first.
		/// </summary>
		private static bool IsPlainFileName(string name)
		{
			return name != null && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// Makes sure the page has a ScriptManager, adding one if none exists, and registers both
		/// export buttons with it as postback controls.
		/// </summary>
		private void RegisterExportScripts()
		{
			var _sm = (ScriptManager)GetScriptManager(GetControlPage(this));
			if (_sm == null)
			{
				_sm = new ScriptManager();
				AddChildControl(GetControlChildren(GetControlPage(this)), _sm);
			}
			RegisterPostBackControl2(_sm, btnExportExcel);
			RegisterPostBackControl2(_sm, btnExportCSV);
		}


		/// <summary>
		/// Returns the instance name ConfigureClientButtons assigns; read before that, it is
		/// whatever the markup set.
		/// </summary>
		public String GetGridClientInstanceName()
		{
			return ASPxGridView1.ClientInstanceName;
		}

		/// <summary>
		/// Appends a fixed suffix to each popup's client id, so every instance of the control gets
		/// its own client-side name.
		/// </summary>
		protected void PopupControl_Init(Object sender, EventArgs e)
		{
			ASPxPopupControl popupControl = sender as ASPxPopupControl;

			SetPopupClientInstanceName(popupControl, ConcatStrings(GetControlClientId(popupControl), GetStringById(12822)));
		}

		/// <summary>
		/// A detail grid's row double-click script embeds the unique id of the ChildTableName
		/// hidden field and the master grid's instance name.
		/// </summary>
		protected void DetailGrid_Init(Object sender, EventArgs e)
		{
			var _gridView = (ASPxGridView)sender;
			SetRowDoubleClickHandler(GetGridClientSideEvents(_gridView), ConcatStringArray(new string[]
			{
				(string)GetStringById(12836),
				(string)GetControlUniqueId(ChildTableName),
				(string)GetStringById(13404),
				(string)GetGridClientInstanceName2(ASPxGridView1),
				(string)GetStringById(13566)
			}));
		}

		/// <summary>
		/// Order matters here: the grid, pmExport and btnExport get their instance names first,
		/// because the scripts built below embed those names. The hidden-field values read here
		/// must already have been set in OnInit.
		/// </summary>
		private void ConfigureClientButtons()
		{
			SetGridClientInstanceName(ASPxGridView1, ConcatStrings(GetControlClientId(ASPxGridView1), GetStringById(12822)));
			string _deleteConfirmation = (string)GetDeleteConfirmationText();

			SetPopupClientInstanceName(pmExport, ConcatStrings(GetControlClientId(pmExport), GetStringById(12822)));
			SetButtonClientInstanceName(btnExport, ConcatStrings(GetControlClientId(btnExport), GetStringById(12822)));

			// Scripts are built by joining fixed strings with the table name, confirmation text
			// and client names.
			SetButtonClickHandler(GetButtonClientSideEvents(btShowModal), ConcatStrings(GetStringById(13608), sTableName, GetStringById(13680)));
			SetButtonClickHandler(GetButtonClientSideEvents(btnDelete), ConcatStrings(GetStringById(13696), _deleteConfirmation, GetStringById(13752)));
			SetButtonClickHandler(GetButtonClientSideEvents(btnRefreshGrid), ConcatStrings(GetStringById(13824), GetGridClientInstanceName2(ASPxGridView1), GetStringById(13854)));

			SetRowDoubleClickHandler(GetGridClientSideEvents(ASPxGridView1), ConcatStringArray(new string[]
			{
				(string)GetStringById(13884),
				(string)GetHiddenFieldValue(CurrentTableName),
				(string)GetStringById(14512),
				(string)GetGridClientInstanceName2(ASPxGridView1),
				(string)GetStringById(14668)
			}));

			// The customize-columns script passes the table name, grid type and btnSaveColumns'
			// unique id, which lets the client post back through that button.
			SetButtonClickHandler(GetButtonClientSideEvents(btnCustomizeColumns), ConcatStringArray(new string[]
			{
				(string)GetStringById(14718),
				(string)GetHiddenFieldValue(CurrentTableName),
				(string)GetStringById(15450),
				(string)GetHiddenFieldValue(CurrentGridType),
				(string)GetStringById(15494),
				(string)GetControlUniqueId(btnSaveColumns),
				(string)GetStringById(16436)
			}));

			SetButtonClickHandler(GetButtonClientSideEvents(btShowModal), ConcatStringArray(new string[]
			{
				(string)GetStringById(16608),
				(string)GetHiddenFieldValue(CurrentGridType),
				(string)GetStringById(16764),
				sTableName,
				(string)GetStringById(16844),
				(string)GetHiddenFieldValue(ParentRecordID),
				(string)GetStringById(17106),
				(string)GetHiddenFieldValue(ParentTableName),
				(string)GetStringById(17414),
				(string)GetGridClientInstanceName2(ASPxGridView1),
				(string)GetStringById(17532),
				(string)GetGridClientInstanceName2(ASPxGridView1),
				(string)GetStringById(17996)
			}));

			// The export script refers to the button's own instance name and the export popup's
			// name.
			SetButtonClickHandler(GetButtonClientSideEvents(btnExport), ConcatStringArray(new string[]
			{
				(string)GetStringById(18144),
				(string)GetButtonClientInstanceName(btnExport),
				(string)GetStringById(18200),
				(string)GetButtonClientInstanceName(btnExport),
				(string)GetStringById(18318),
				(string)GetPopupClientInstanceName(pmExport),
				(string)GetStringById(18474)
			}));
		}
	}
}
