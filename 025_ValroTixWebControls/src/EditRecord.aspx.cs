/*
 * Edits one record of a custom table in a web page. Before load, the theme is taken from session
 * and the thread cultures from the session's calendar settings. Page_Load then checks log-on and
 * license and reads the table name, record ID and parent table name from the request. It loads the
 * table's manager and settings, then fetches the record by ID or creates a new one, links it to a
 * parent record held in session, and picks a layout before building the editor. The record lives
 * in session, keyed by table name, so it survives postbacks; the apply-layout button stores the
 * chosen layout as the user's default for this table.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.Shared.Licensing;
using Configuration;
using DevExpress.Web;
using Infragistics.Web.UI.ListControls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValroTix.Controls;
using ValroTix.Core;
using ValroTix.Utilities;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public partial class EditRecord : Act.Web.Framework.Page
    {
        /// <summary>
        /// Read from the request and used as the suffix of the session keys for the record and the
        /// extra values, so each table keeps separate session state.
        /// </summary>
        string TableName;
        /// <summary>
        /// Holds a parent table name: it selects the parent record in session and the parent link
        /// settings for a new record.
        /// </summary>
        string PendingText;
        string FilterText;
        ActFramework activeFramework;
        TableManager TableRegistry;
        List<WebDropDown> dropDowns = new List<WebDropDown>();

        CustomTableLayout currentLayout;

        CustomSubEntityList subEntityList;
        
        CustomTable customTable;
        CustomSubEntityManager<CustomSubEntity> subEntityManager;

        TableSchemaSettings tableSettings;
        Dictionary<string, string> ColumnAliases;
        string TitleField;
        string DescriptionField;
        string StatusField;
        string NameField;
        string CodeField;
        Dictionary<string, object> ExtraValues;
        List<CascadingDropdownSettings> cascadeSettings;
        int LayoutIndex;
        Logger logger;
        List<ReportOptions> fieldMappings;
        int DefaultColumnCount;

        /// <summary>
        /// Stored in session under a fixed prefix plus TableName, so it persists across postbacks;
        /// the as-cast yields null when the entry is absent or holds another type.
        /// </summary>
        public CustomSubEntity Record
        {
            get { return Session[LookupText(8062) + TableName] as CustomSubEntity; }
            set { Session[LookupText(8062) + TableName] = value; }
        }

        private string ReadUserKey()
        {
            return (string)GetLocalizedShortDateFormat(GetCalPrefUtils(GetSessionCalendarInfo(GetSessionManager(this))));
        }

        private string ReadTableKey()
        {
            return (string)GetLocalizedShortTimeFormat(GetCalPrefUtils(GetSessionCalendarInfo(GetSessionManager(this))));
        }

        /// <summary>
        /// Joins the two session-derived format strings with a looked-up separator text between
        /// them.
        /// </summary>
        private string BuildRecordKey()
        {
            return ReadUserKey() + LookupText(8116) + ReadTableKey();
        }
        
        protected void Page_PreInit(object sender, EventArgs e)
        {            
            // The null-conditional passes null to SetGlobalTheme when the session entry is absent.
            SetGlobalTheme(Session[(string)LookupText(0)]?.ToString());
        }
                

        protected override void OnInit(EventArgs e)
        {            
            base.OnInit(e);
            object sessionManager = GetSessionManager(this);
            // Each step is null-guarded, so a missing session manager or calendar info leaves the
            // thread cultures unchanged.
            object calendarInfo = sessionManager == null ? null : GetCalendarInfoFromManager(sessionManager);
            CultureInfo dateCulture = calendarInfo == null ? null : (CultureInfo)GetDateCulture(GetActivityFormatUtils(calendarInfo));
            if (dateCulture != null)
            {
                // Both cultures are set so that formatting and UI resources follow the same
                // culture.
                Thread.CurrentThread.CurrentCulture = dateCulture;
                Thread.CurrentThread.CurrentUICulture = dateCulture;
            }
        }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including postbacks, before the log-on checks.
            BindButtons();
            activeFramework = (ActFramework)GetFramework(GetSessionManager(this));
            SetActFramework(activeFramework);
            // These checks sit outside the try below, so their exceptions are not logged by its
            // catch and leave the method.
            if (activeFramework == null)
                throw new NotLoggedOnException();
            if (!activeFramework.IsLoggedOn)
                throw new NotLoggedOnException();
            LicenseManager licenseManager = (LicenseManager)GetLicenseManager(activeFramework);
            // The product tier and the serial check must both pass, and both failures use the same
            // message.
            if (licenseManager.ProductTier != ProductTier.InteractiveDecisionLine)
                throw new Exception((string)LookupText(2630));
            if (!IsPremiumPlusSerial(licenseManager))
                throw new Exception((string)LookupText(2630));
            try
            {
                // Session values are read before any record logic, because everything below
                // depends on the table manager the web plug-in stored at log-on.
                TableRegistry = (TableManager)Session[Constants.TABLE_MGR];
                
                TableName = (string)ReadRequestVariable(Page, LookupText(32));
                string entityID = (string)ReadRequestVariable(Page, LookupText(8122));
                FilterText = (string)ReadRequestVariable(Page, LookupText(8138));
                PendingText = (string)ReadRequestVariable(Page, LookupText(8170));

                // Only on the first request, the extra values are replaced and the record is
                // cleared, so a record left in session by an earlier visit to this table is not
                // reused; postbacks keep both.
                if (!IsPostBack)
                {
                    ExtraValues = new Dictionary<string, object>();
                    Session[LookupText(8204) + TableName] = ExtraValues;
                    Record = null;
                }

                Title = LookupText(8232) + TableName;

                // Needs TableRegistry set just above; it reads the table name from the request
                // again.
                LoadTableContext();
                

                if (!IsNullOrBlank(entityID))
                {
                    try
                    {
                        // Fetched only when session holds no record, so on postbacks the session
                        // copy, with any edits, is kept.
                        if (Record == null)
                        {
                            CustomEntityList<CustomSubEntity> records = subEntityManager.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { ParseGuid(entityID) });
                            // An empty result makes the indexer throw; the catch logs it, shows a
                            // not-found message through a startup script and returns before the
                            // editor is built.
                            Record = records[0];
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Log(ex.ToString(), LogLevel.Error);
                        ClientScript.RegisterStartupScript(GetType(), (string)LookupText(2514), string.Format((string)LookupText(2534), EncodeForJavaScript(GetRecordNotFoundMessage())));
                        return;
                    }

                }
                else if (Record == null)
                {
                    // With no ID and no record in session, a new entity is created and then tied
                    // to the parent record, if one is held in session under the parent table's
                    // key.
                    Record = subEntityManager.CreateCustomEntity();

                    CustomSubEntity parent = Session[LookupText(8062) + PendingText] as CustomSubEntity;
                    if (parent != null)
                    {
                        ParentTableLinkSettings link = tableSettings.GetParentSettingsByTableName(PendingText);
                        if (link != null)
                        {
                            // The parent link is the custom field whose CustomFieldID equals the
                            // link's FieldName; when there is no parent, link or field, the record
                            // stays unlinked.
                            MutableEntityFieldDescriptor parentReference = customTable.CustomFields.Where(x => x.CustomFieldID == link.FieldName).FirstOrDefault();
                            if (parentReference != null)
                            {                                
                                parentReference.SetValue(Record, parent.ID.ToString());
                            }
                        }

                    }
                }

                // Depends on tableSettings from LoadTableContext.
                LoadLayouts();

                cascadeSettings = tableSettings.CascadingDropdownSettings;
                dropDowns = new List<WebDropDown>();

                // A column missing from the table leaves its field as an empty string. The
                // display names are lowercased.
                TitleField = LowerDisplayName(customTable.CustomFields.Where(x => x.ColumnName.ToLower() == (string)FieldLookupHelper.GetResourceString(19952)).FirstOrDefault());
                StatusField = LowerDisplayName(customTable.CustomFields.Where(x => x.ColumnName.ToLower() == (string)FieldLookupHelper.GetResourceString(19888)).FirstOrDefault());
                NameField = LowerDisplayName(customTable.CustomFields.Where(x => x.ColumnName.ToLower() == (string)FieldLookupHelper.GetResourceString(20968)).FirstOrDefault());
                DescriptionField = LowerDisplayName(customTable.CustomFields.Where(x => x.ColumnName.ToLower() == (string)FieldLookupHelper.GetResourceString(20988)).FirstOrDefault());
                CodeField = LowerDisplayName(customTable.CustomFields.Where(x => x.ColumnName.ToLower() == (string)FieldLookupHelper.GetResourceString(20018)).FirstOrDefault());

                // Runs last because it uses the record, the layout, the cascade settings and the
                // resolved field names.
                BuildEditor();
            }
            catch (Exception ex)
            {
                // Errors are logged and handed to LogPageError instead of being rethrown, so the
                // page still renders.
                logger.Log(@"ERROR STARTING WebEntityEditPage: " + ex.ToString(), LogLevel.Error);

                LogPageError(ex);
            }
        }

        /// <summary>
        /// Loads the user's personal settings for the current database, using an empty settings
        /// object when none are saved.
        /// </summary>
        private void LoadLayouts()
        {
            PersonalSettingsObject psoObject = new PersonalSettingsManager((string)GetCurrentDatabase(activeFramework), (string)GetUserLogOn(GetCurrentUser(activeFramework))).LoadConfig();
            if (psoObject == null)
                psoObject = new PersonalSettingsObject();

            bool layoutRequested = false;
            // Request.Params covers query string, form, cookies and server variables; a matching
            // key means the layout list is left as posted.
            foreach (object key in Request.Params)
            {
                if (key?.ToString() == (string)LookupText(8264))
                    layoutRequested = true;
            }

            if (!layoutRequested)
            {
                cbLayout.Items.Clear();
                // The combo box is refilled only when no layout key was posted.
                tableSettings.Layouts.ForEach(ApplyLayout);
            }

            DefaultLayout defaultLayout = psoObject.DefaultLayouts.FirstOrDefault(IsDefaultLayoutForTable);

            if (!layoutRequested)
            {
                // The user's saved default is selected only if its name matches an item's text
                // exactly.
                foreach (ListEditItem item in cbLayout.Items)
                {
                    if (defaultLayout != null && defaultLayout.LayoutName == item.Text)
                    {
                        cbLayout.Text = item.Text;
                        break;
                    }
                }

                // A table with no layouts is an error; otherwise the layout flagged as default is
                // used when nothing was selected.
                if (tableSettings.Layouts.Count == 0)
                    throw new Exception((string)GetNoDefaultLayoutMessage());

                if (IsNullOrBlank(cbLayout.Text))
                    cbLayout.Text = (string)GetCustomLayoutName(tableSettings.Layouts.FirstOrDefault(x => FieldLookupHelper.ReadIsDefault(x)));
            }

            // Null when no layout passes IsSelectedLayout.
            currentLayout = tableSettings.Layouts.Where(IsSelectedLayout).FirstOrDefault();
        }

        private void BindButtons()
        {
            ApplyCurrentCulture(GetLanguageSelector());
            btnOK.Text = (string)GetOkCaption();
            btnCancel.Text = (string)GetCancelCaption();
        }

        private void LoadTableContext()
        {
            TableName = (string)ReadRequestVariable(Page, LookupText(32));
            // The table is resolved before the sub-entity manager, which is built from its data.
            customTable = TableRegistry.CustomTables.Where(MatchesTableName).FirstOrDefault();
            subEntityManager = ((CustomEntityManager)GetCustomEntities(activeFramework)).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(customTable));
            tableSettings = (TableSchemaSettings)GetSchemaSettingsByTable(GetTableSchema(TableRegistry), TableName);
        }
        
        /// <summary>
        /// Page_Load has already run for this postback, so the saved choice is stored as the
        /// default without changing currentLayout here.
        /// </summary>
        protected void btnApplyLayout_Click(object sender, EventArgs e)
        {
            PersonalSettingsManager personalSettings = new PersonalSettingsManager((string)GetCurrentDatabase(activeFramework), (string)GetUserLogOn(GetCurrentUser(activeFramework)));
            PersonalSettingsObject psoObject = personalSettings.LoadConfig() ?? new PersonalSettingsObject();
            // An existing entry is updated in place and a new one is added only when none matches,
            // so the table keeps a single entry.
            DefaultLayout savedLayout = psoObject.DefaultLayouts.FirstOrDefault(MatchesDefaultLayout);
            if (savedLayout == null)
            {
                psoObject.DefaultLayouts.Add(new DefaultLayout()
                {
                    LayoutName = cbLayout.Text,
                    TableName = TableName,
                });
            }
            else
            {
                savedLayout.LayoutName = cbLayout.Text;
                savedLayout.TableName = TableName;
            }
            // Saves the whole settings object, including the entries for other tables.
            personalSettings.SaveConfig(psoObject);
        }


    }
}
