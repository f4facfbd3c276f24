/*
 * Adds custom-table features to the ACT! web client once a user logs in. Init checks the license
 * and stores the session manager, a TableManager and a LookupEngine in session state. It then
 * builds the "ct" menu and registers twenty navbar providers plus twenty tab providers for each of
 * the contact, company, group and opportunity layouts. ReloadSchema turns the schema's ordering
 * settings and per-table flags into five ordered lists of table names held in instance fields.
 * Each provider is a fixed slot that reads its own index from one list through a shared helper.
 * Every helper finds the session manager through the ASP.NET session key set at the start of Init,
 * so Init must run first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Linq;
using System.Data.OleDb;

using Act.Framework;
using Act.Framework.Roles;
using Act.Shared.Licensing;
using Act.Web.Framework;
using Act.Web.Framework.Controls;
using Act.Web.Framework.Core;
using Act.Web.Framework.Core.Layouts;


using ValroTix.Lang;
using ValroTix.Core;
using ValroTix.Web.Shared;
using ValroTix.Web.Shared.Utilities;
using ValroTix.Utilities;
using ValroTix.Web.Shared.Resources;

namespace ValroTix.Web.Plugin
{
    /// <summary>
    /// Plugin entry point for the ACT! web framework. State lives in two places. The five list
    /// fields below are rebuilt by ReloadSchema and read by the slot providers. Per-user entries
    /// under the "BRADEVIOVar." keys hold the session manager, the TableManager, the LookupEngine,
    /// theme values and the layout the last tab helper served.
    /// </summary>
    public class ValroTixPlugin : Act.Web.Framework.IWebPlugin
    {
        /// <summary>
        /// Logger instance
        /// </summary>
        private Logger logger;


        /// <summary>
        /// Ordered names of tables that get a tab on the contact layout; contact slot N shows entry
        /// N. ReloadSchema replaces this list with a new instance rather than clearing it, so it is
        /// never null after construction.
        /// </summary>
        List<string> lstContactTabs = new List<string>();
        /// <summary>
        /// Ordered table names for the company layout, read by the CustomCompanyTab slots through
        /// AddCompanyTabs.
        /// </summary>
        List<string> lstCompanyTabs = new List<string>();
        /// <summary>
        /// Ordered table names for the group layout, read by the CustomGroupTab slots through
        /// AddGroupTabs.
        /// </summary>
        List<string> lstGroupTabs = new List<string>();
        /// <summary>
        /// Ordered table names for the opportunity layout, read by the CustomOpportunityTab slots
        /// through AddOpportunityTabs.
        /// </summary>
        List<string> lstOppTabs = new List<string>();
        /// <summary>
        /// Ordered table names for navigation bar buttons; CustomNavBar slot N shows entry N
        /// through AddNavBarButton. Like the tab lists, it is rebuilt each time CustomNavBar0 runs
        /// ReloadSchema.
        /// </summary>
        List<string> lstNavBarTabs = new List<string>();

        /// <summary>
        /// Called by the Framework when an ACT! User has logged in.
        /// Sets up the table manager, lookup engine, menus, navigation bar buttons and layout tabs.
        /// </summary>
        /// <param name="session">The SessionManager containing your ACT! session</param>
        public void Init(ACTSessionManager session)
        {
            // The local manager refers to the same object as the session parameter; later code
            // uses both names for it.
            ACTSessionManager manager;
            TableManager tableManager = null;
            manager = session;
            IWebMenuItem menu = null;

            // Assigned before anything else that can log, including the license messages just
            // below.
            logger = Logger.GetInstance;

            // Every helper in this class reads the manager back from this ASP.NET session key:
            // ReloadSchema, the four tab helpers, AddNavBarButton and IsAdmin. This assignment
            // must therefore stay ahead of the ReloadSchema and IsAdmin calls below. It is stored
            // even when the license check then ends Init.
            HttpContext.Current.Session["BRADEVIOVar.ATSESM"] = manager;

            //--------PREMIUM PLUS CODE START--------//
            LicenseManager lm = manager.Framework.LicenseManager;

            // Both license values are logged before the check, so the log shows why an activation
            // was rejected.
            logger.Log("IsSerialPremiumPlus - " + manager.Framework.LicenseManager.IsSerialPremiumPlus.ToString());
            logger.Log("ProductTier - " + manager.Framework.LicenseManager.ProductTier.ToString());

            // Init continues only when both conditions hold: the tier is PowerPack and
            // IsSerialPremiumPlus is true. A PowerPack tier with IsSerialPremiumPlus false returns
            // here, as does any other tier. In that case no TableManager, menu, navbar button or
            // tab is set up for the session.
            if (!(lm.ProductTier == ProductTier.PowerPack && lm.IsSerialPremiumPlus))
            {
                logger.Log("Premium plus activation not detected.", LogLevel.Warning);
                return; // Stop execution of any other code; user doesn't have Premium Plus!
            }

            //This is necessary to enforce behavior for dates off of a licensed installation
            Thread.CurrentThread.CurrentCulture = session.CalendarInfo.ActivityFormatUtils.DateCulture;
            // The UI culture of the request thread gets the same date culture as the formatting
            // culture. Resource lookups made on this thread therefore use it as well.
            Thread.CurrentThread.CurrentUICulture = session.CalendarInfo.ActivityFormatUtils.DateCulture;

            //If TableManager exists, dispose of the connection before getting it new
            TableManager tableManagerOld = manager.ACTSession["BRADEVIOVar.TBLMAN"] as TableManager;
            // A TableManager left in the ACT session by an earlier login is found under the key
            // the new one is stored under below. Its database connection is closed and disposed
            // before that entry is overwritten.
            if (tableManagerOld != null)
            {
                // A failure here is logged inside DiposeOledbConnection and does not stop Init.
                DiposeOledbConnection(tableManagerOld.DatabaseConnection);
            }

            //Create a TableManager for the new session
            tableManager = new TableManager();

            //Assign the TableManager an ACTFramework property to wait for the ACT!Database to be available
            tableManager.ActFwk = manager.Framework; //The framework is now available
            // ReloadSchema, called further down, runs Initialize(true) on this same instance, so
            // the forced refresh happens there.
            tableManager.Initialize(false); //Perform the table existence check somewhere else        
            // Stored under the key that ReloadSchema and the tab and navbar helpers read. They
            // fetch the TableManager from the session on each call rather than keeping a field.
            manager.ACTSession["BRADEVIOVar.TBLMAN"] = tableManager;

            // The theme entries are reset on each licensed login: the main value to an empty
            // string and the alternate to "Moderno".
            manager.ACTSession["BRADEVIOVar.UiTheme"] = string.Empty;
            manager.ACTSession["BRADEVIOVar.UiThemeAlt"] = "Moderno";
            // FwkHelper is obtained through GetInstance and is given this login's framework and
            // ACT session before anything uses it.
            FwkHelper fwkHelper = FwkHelper.GetInstance;
            fwkHelper.Initialize(manager.Framework);
            fwkHelper.SetActSession(manager.ACTSession);

            // The LookupEngine is built on the TableManager created above, so it has to come after
            // that manager exists. It is kept in the ACT session under its own key.
            LookupEngine lkEng = null;
            lkEng = new LookupEngine();
            lkEng.Initialize(manager.Framework, tableManager);
            manager.ACTSession["BRADEVIOVar.LKUPENG"] = lkEng;

            // Fills the five list fields before any provider is registered. It needs both session
            // entries stored above, so it cannot move ahead of them.
            ReloadSchema();

            //Language setting
            LanguageSelector.GetInstance().SetCurrentCulture();

            // An existing "ct" top-level menu is reused, so a later login in the same session does
            // not add a second top-level entry.
            if (session.Menu.Items["ct"] == null)
            {
                menu = session.Menu.Items.Add("ct", Strings.ActPlugin_OnActLogon_Custom_Tables, ActionType.JavaScript, "", true);
            }
            else
            {
                menu = session.Menu.Items["ct"];
            }

            // The administrative entries appear only when IsAdmin reports the Administrator or
            // Manager role and the ACT database's IsSubscriber flag is false.
            if (IsAdmin() && !manager.Framework.ActDatabase.IsSubscriber)
            {
                // Trace for a "ct" menu that starts empty, assuming AddAt inserts at the given
                // index. The entries go in as Manage(0), TemplateLibrary(1) and Import(2), then
                // ManageTemplates is appended. DemoData is inserted at 3, giving Manage,
                // TemplateLibrary, Import, DemoData, ManageTemplates.
                menu.Items.AddAt(0, "ValroTix.Web.Manage", Strings.ActPlugin_OnActLogon_Manage_Custom_Tables,
                    ActionType.JavaScript,
                    "window.open('../BRADEVIOControls/ManageTables.aspx', '_blank', 'resizable=no,width=800,height=450');", true);

                // This entry runs the page function LaunchViewTemplateLibrary instead of opening a
                // window directly.
                menu.Items.AddAt(1, "ValroTix.Web.TemplateLibrary", Strings.ActPlugin_OnActLogon_Industry_Template_Library, ActionType.JavaScript,
                    "LaunchViewTemplateLibrary()", true);

                // A Caption item has an empty action; it serves as the parent of the spreadsheet
                // import entry added beneath it.
                IWebMenuItem miImport = menu.Items.AddAt(2, "ValroTix.Web.Import", Strings.ActPlugin_OnActLogon_Data_Import, ActionType.Caption, "", true);
                miImport.Items.Add("ValroTix.Web.ImportData", Strings.ActPlugin_OnActLogon_Import_from_spreadsheet, ActionType.JavaScript,
                    "window.open('../BRADEVIOControls/ImportData.aspx', '_blank', 'resizable=no,width=900,height=700');", true);

                // Added with Add rather than AddAt, so it goes to the end of the menu. On a fresh
                // menu, the demo-data caption inserted next at index 3 lands in front of it.
                menu.Items.Add("ValroTix.Web.ManageTemplates", Strings.ActPlugin_OnActLogon_Manage_Templates, ActionType.JavaScript,
                    "window.open('../BRADEVIOControls/TemplateEditor.aspx', '_blank');", true);

                // Caption with two children. One opens ImportSchema.aspx with DemoData=1, the
                // other opens RemoveDemoData.aspx, each in a fixed-size window.
                IWebMenuItem miDemoData = menu.Items.AddAt(3, "ValroTix.Web.DemoData", Strings.ActPlugin_OnActLogon_Demo_data,
                    ActionType.Caption, "", true);
                miDemoData.Items.Add("ValroTix.Web.DemoDataAdd",
                    Strings.ActPlugin_OnActLogon_Add_demo_data, ActionType.JavaScript,
                    "window.open('../BRADEVIOControls/ImportSchema.aspx?DemoData=1', '_blank', 'resizable=no,width=610,height=450');", true);

                miDemoData.Items.Add("ValroTix.Web.DemoDataRemove",
                   Strings.ActPlugin_OnActLogon_Remove_demo_data, ActionType.JavaScript,
                   "window.open('../BRADEVIOControls/RemoveDemoData.aspx', '_blank', 'resizable=no,width=610,height=450');", true);
            }

            // Failures while building the lookup submenu are logged as Critical and swallowed, so
            // the navbar and tab providers below are still registered.
            try
            {
                // The lookup caption is added for every user who passed the license check, admin
                // or not, whenever CustomTables is not null. It can end up with no children when
                // no table has ShowInNavbar set.
                if (tableManager.CustomTables != null)
                {
                    IWebMenuItem lookupMenu;
                    lookupMenu = menu.Items.Add("ValroTix.Web.Lookup", Strings.QueryEditorForm_QueryEditorForm_Load_Query_Editor,
                        ActionType.Caption, "", true);
                    foreach (CustomTable table in tableManager.CustomTables)
                    {
                        // Tables with no schema settings, or with ShowInNavbar false, get no
                        // lookup entry. Each item id appends the table name to the base id; for
                        // example, table PROJ gives "ValroTix.Web.LookupPROJ".
                        TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(table.Table.Name);
                        if (schema != null && schema.ShowInNavbar)
                        {
                            // Each entry opens QueryEditor.aspx in a new window, with the schema's
                            // table name as the TableName query value.
                            lookupMenu.Items.Add("ValroTix.Web.Lookup" + schema.TableName, schema.TableDisplayName,
                                ActionType.JavaScript,
                                "window.open('../BRADEVIOControls/QueryEditor.aspx?TableName=" + schema.TableName + "',  '_blank', 'resizable=no,width=1024,height=400');",
                                true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() writes the exception type, message and stack trace, unlike the
                // ex.Message logged in DiposeOledbConnection.
                logger.Log("Error while adding tables to lookup menu - " + ex.ToString(), LogLevel.Critical);
            }

            try
            {
                // The request address is lowercased first and "default.aspx" is replaced
                // afterwards. An address ending in /APFW/Default.aspx is stored ending in
                // /apfw/Home/HomeShell.aspx, and the inserted text keeps its capitals. An address
                // without "default.aspx" is stored lowercased but otherwise unchanged. Any
                // exception is ignored.
                manager.ACTSession["ValroTix.CurrentURL"] = HttpContext.Current.Request.Url.AbsoluteUri.ToLower().Replace("default.aspx", "Home/HomeShell.aspx");
            }
            catch { }
            
            // Twenty fixed navbar slots, CustomNavBar0 to CustomNavBar19, so lstNavBarTabs entries
            // past index 19 never get a button. CustomNavBar0 is the only provider that calls
            // ReloadSchema; the other slots read the lists as it leaves them.
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar0);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar1);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar2);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar3);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar4);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar5);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar6);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar7);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar8);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar9);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar10);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar11);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar12);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar13);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar14);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar15);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar16);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar17);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar18);
            session.NavBar.AddCustomNavBarItemProvider(CustomNavBar19);

            // Twenty contact tab slots. A slot shows a tab only when lstContactTabs has an entry
            // at its index, so a list of 3 fills slots 0 to 2 and slots 3 to 19 return false.
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab0);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab1);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab2);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab3);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab4);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab5);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab6);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab7);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab8);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab9);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab10);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab11);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab12);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab13);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab14);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab15);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab16);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab17);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab18);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Contact, CustomContactTab19);

            // Twenty company tab slots built from lstCompanyTabs. A company table placed
            // twenty-first or later in that list gets no tab.
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab0);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab1);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab2);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab3);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab4);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab5);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab6);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab7);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab8);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab9);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab10);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab11);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab12);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab13);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab14);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab15);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab16);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab17);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab18);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Company, CustomCompanyTab19);

            // Twenty group tab slots built from lstGroupTabs, with the same index rule as the
            // contact slots.
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab0);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab1);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab2);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab3);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab4);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab5);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab6);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab7);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab8);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab9);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab10);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab11);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab12);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab13);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab14);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab15);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab16);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab17);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab18);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Group, CustomGroupTab19);

            // Twenty opportunity tab slots built from lstOppTabs. These are the last providers
            // registered by Init.
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab0);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab1);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab2);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab3);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab4);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab5);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab6);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab7);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab8);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab9);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab10);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab11);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab12);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab13);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab14);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab15);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab16);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab17);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab18);
            session.LayoutTabs.AddCustomTabProvider(LayoutType.Opportunity, CustomOpportunityTab19);
        }

        #region DB object helper methods

        /// <summary>
        /// Disposes of a connection to an OLE DB-capable database
        /// </summary>
        /// <param name="connection">The connection to close / dispose of</param>
        private void DiposeOledbConnection(OleDbConnection connection)
        {
            // Errors are logged with the message only and not rethrown, so Init goes on to create
            // the new TableManager even if closing the old connection fails.
            try
            {
                //Check for an existing connection to the database and dispose of it accordingly
                if (connection != null)
                {
                    // Close runs before Dispose. Both calls are skipped when the old TableManager
                    // holds no connection.
                    connection.Close();
                }

                if (connection != null)
                {
                    connection.Dispose();
                }
                connection = null;
            }
            catch (Exception ex)
            {
                logger.Log("Error in DiposeOledbConnection - " + ex.Message, LogLevel.Critical);
            }
        }

        #endregion

        #region Custom Code

        /// <summary>
        /// Reloads the table schema and rebuilds the lists of tables shown as tabs and navigation bar buttons
        /// </summary>
        private void ReloadSchema()
        {
            // The manager comes from the ASP.NET session key set at the start of Init, not from a
            // parameter. This method works only in a request whose session has already been
            // through that step.
            ACTSessionManager manager = HttpContext.Current.Session["BRADEVIOVar.ATSESM"]
                as ACTSessionManager;
            TableManager tableManager = manager.ACTSession["BRADEVIOVar.TBLMAN"] as TableManager;

             //Force refresh of data
            tableManager.Initialize(true);

            // Fresh lists replace the old ones, so tables dropped from the settings disappear from
            // every list on the next reload.
            lstContactTabs = new List<string>();
             lstCompanyTabs = new List<string>();
             lstGroupTabs = new List<string>();
             lstOppTabs = new List<string>();
             lstNavBarTabs = new List<string>();

            // With the null-conditional chain, a missing TableOrderSettings or NavbarSettings
            // yields a null count. A null count compared with "> 0" gives false, so the ordering
            // pass is skipped instead of throwing. An empty NavbarSettings skips it too.
            if (tableManager.Schema.TableOrderSettings?.NavbarSettings?.Count > 0)
            {
                // For each display name in the saved order, every schema whose display name
                // matches exactly, case-sensitively, adds its table name, so the list follows the
                // saved order. For example, ["Projects","Assets"] with schemas PROJ "Projects" and
                // ASSET "Assets" gives [PROJ, ASSET]. A name with no match adds nothing, and a
                // name listed twice adds its table twice.
                foreach (string tableDispName in tableManager.Schema.TableOrderSettings.NavbarSettings)
                {
                    foreach (TableSchemaSettings schema in tableManager.Schema.TableSchemaSettings)
                    {
                        if (schema.TableDisplayName == tableDispName)
                        { lstNavBarTabs.Add(schema.TableName); }

                    }
                }
            }
            // Same ordering pass for contact tabs. Entries come in here without checking
            // ShowContactTab, so a table named in the contact ordering stays in the list even if
            // its flag is off.
            if (tableManager.Schema.TableOrderSettings?.ContactSettings?.Count > 0)
            {
                foreach (string tableDispName in tableManager.Schema.TableOrderSettings.ContactSettings)
                {
                    foreach (TableSchemaSettings schema in tableManager.Schema.TableSchemaSettings)
                    {
                        if (schema.TableDisplayName == tableDispName)
                        { lstContactTabs.Add(schema.TableName); }

                    }
                }
            }

            // Company ordering pass, with the same exact, case-sensitive display-name match as the
            // navbar pass.
            if (tableManager.Schema.TableOrderSettings?.CompanySettings?.Count > 0)
            {
                foreach (string tableDispName in tableManager.Schema.TableOrderSettings.CompanySettings)
                {
                    foreach (TableSchemaSettings schema in tableManager.Schema.TableSchemaSettings)
                    {
                        if (schema.TableDisplayName == tableDispName)
                        { lstCompanyTabs.Add(schema.TableName); }

                    }
                }
            }
            // Group ordering pass; a missing or empty GroupSettings leaves lstGroupTabs empty
            // until the second pass below.
            if (tableManager.Schema.TableOrderSettings?.GroupSettings?.Count > 0)
            {
                foreach (string tableDispName in tableManager.Schema.TableOrderSettings.GroupSettings)
                {
                    foreach (TableSchemaSettings schema in tableManager.Schema.TableSchemaSettings)
                    {
                        if (schema.TableDisplayName == tableDispName)
                        { lstGroupTabs.Add(schema.TableName); }

                    }
                }
            }
            // Opportunity ordering pass; it fills lstOppTabs in the order of OpportunitySettings.
            if (tableManager.Schema.TableOrderSettings?.OpportunitySettings?.Count > 0)
            {
                foreach (string tableDispName in tableManager.Schema.TableOrderSettings.OpportunitySettings)
                {
                    foreach (TableSchemaSettings schema in tableManager.Schema.TableSchemaSettings)
                    {
                        if (schema.TableDisplayName == tableDispName)
                        { lstOppTabs.Add(schema.TableName); }

                    }
                }
            }

            // Second pass: a table whose schema sets a Show flag but which the ordering did not
            // list is appended after the ordered entries, in CustomTables order. Example: the
            // ordering gives lstContactTabs [PROJ], and CustomTables holds PROJ and ASSET, both
            // with ShowContactTab. PROJ is found and skipped, ASSET is appended, and the result is
            // [PROJ, ASSET].
            if (tableManager.CustomTables != null)
            {
                foreach (CustomTable table in tableManager.CustomTables)
                {
                    // Custom tables without schema settings are left out of all five lists.
                    TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(table.Table.Name);
                    if (schema != null)
                    {
                        // The value appended is the table's own name, while the duplicate check
                        // compares against schema.TableName. Both sides of the check are
                        // upper-cased, so "Proj" against "PROJ" still counts as already present.
                        string varname = table.Table.Name;

                        // FirstOrDefault returns null when no entry matches, and that is the only
                        // case in which the table is appended.
                        if (schema.ShowContactTab && lstContactTabs.FirstOrDefault(x => x.ToUpper() == schema.TableName.ToUpper()) == null)
                        {
                            lstContactTabs.Add(varname);
                        }
                        if (schema.ShowCompanyTab && lstCompanyTabs.FirstOrDefault(x => x.ToUpper() == schema.TableName.ToUpper()) == null)
                        {
                            lstCompanyTabs.Add(varname);
                        }
                        if (schema.ShowGroupTab && lstGroupTabs.FirstOrDefault(x => x.ToUpper() == schema.TableName.ToUpper()) == null)
                        {
                            lstGroupTabs.Add(varname);
                        }
                        if (schema.ShowOpportunityTab && lstOppTabs.FirstOrDefault(x => x.ToUpper() == schema.TableName.ToUpper()) == null)
                        {
                            lstOppTabs.Add(varname);
                        }
                        // The navbar list follows the same rule using ShowInNavbar.
                        if (schema.ShowInNavbar && lstNavBarTabs.FirstOrDefault(x => x.ToUpper() == schema.TableName.ToUpper()) == null)
                        {
                            lstNavBarTabs.Add(varname);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the twenty contact slots. It looks up the schema for entry iCount, uses its
        /// display name as the tab caption, and builds a grid URL for that table. It records
        /// "Contact" as the current view in the ACT session.
        /// </summary>
        private void AddContactTabs(out string tabName, out string tabURL, int iCount)
        {
            ACTSessionManager manager = HttpContext.Current.Session["BRADEVIOVar.ATSESM"]
                as ACTSessionManager;
            // Repeats the calling slot's bounds check. When the index is out of range, both
            // outputs come back as empty strings.
            if (lstContactTabs.Count > iCount)
            {
                TableManager tableManager = manager.ACTSession["BRADEVIOVar.TBLMAN"] as TableManager;
                string tableName = lstContactTabs[iCount];
                // The tab caption is the display name from the schema found by the stored table
                // name.
                TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(tableName);
                tabName = schema.TableDisplayName;
                HttpRequest request = HttpContext.Current.Request;
                // Protocol-relative base URL. ApplicationPath loses any trailing slash and one is
                // added back, so "/APFW/" and "/APFW" both give "//A/APFW/" for authority A, and
                // the root path "/" gives "//A/".
                string appPath = "//" + request.Url.Authority + request.ApplicationPath.TrimEnd('/') + "/";
                // Example: table PROJ under the root path gives
                // "//A/BRADEVIOControls/BRADEVIOGrid.aspx?TableName=PROJ&GridType=SubEntity".
                tabURL = appPath + "BRADEVIOControls/BRADEVIOGrid.aspx?TableName=" + tableName+"&GridType=SubEntity";
            }
            else
            {
                tabName = "";
                tabURL = "";
            }

            // Written on every call, even when no tab is produced. All four tab helpers write this
            // one key, so it holds the layout of whichever helper ran last.
            manager.ACTSession["BRADEVIOVar.CurrentView"] = "Contact";
        }

        /// <summary>
        /// Company counterpart of AddContactTabs: same schema lookup and grid URL, reading
        /// lstCompanyTabs and recording "Company" as the current view.
        /// </summary>
        private void AddCompanyTabs(out string tabName, out string tabURL, int iCount)
        {
            ACTSessionManager manager = HttpContext.Current.Session["BRADEVIOVar.ATSESM"]
                as ACTSessionManager;
            if (lstCompanyTabs.Count > iCount)
            {
                TableManager tableManager = manager.ACTSession["BRADEVIOVar.TBLMAN"] as TableManager;
                string tableName = lstCompanyTabs[iCount];
                TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(tableName);
                tabName = schema.TableDisplayName;
                HttpRequest request = HttpContext.Current.Request;
                string appPath = "//" + request.Url.Authority + request.ApplicationPath.TrimEnd('/') + "/";
                tabURL = appPath + "BRADEVIOControls/BRADEVIOGrid.aspx?TableName=" + tableName + "&GridType=SubEntity";
            }
            else
            {
                tabName = "";
                tabURL = "";

            }
            manager.ACTSession["BRADEVIOVar.CurrentView"] = "Company";
        }

        /// <summary>
        /// Group counterpart of AddContactTabs: it reads lstGroupTabs and records "Group" as the
        /// current view.
        /// </summary>
        private void AddGroupTabs(out string tabName, out string tabURL, int iCount)
        {
            ACTSessionManager manager = HttpContext.Current.Session["BRADEVIOVar.ATSESM"]
                as ACTSessionManager;
            if (lstGroupTabs.Count > iCount)
            {
                TableManager tableManager = manager.ACTSession["BRADEVIOVar.TBLMAN"] as TableManager;
                string tableName = lstGroupTabs[iCount];
                TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(tableName);
                tabName = schema.TableDisplayName;
                HttpRequest request = HttpContext.Current.Request;
                string appPath = "//" + request.Url.Authority + request.ApplicationPath.TrimEnd('/') + "/";
                tabURL = appPath + "BRADEVIOControls/BRADEVIOGrid.aspx?TableName=" + tableName + "&GridType=SubEntity";
            }
            else
            {
                tabName = "";
                tabURL = "";
            }
            manager.ACTSession["BRADEVIOVar.CurrentView"] = "Group";
        }

        /// <summary>
        /// Opportunity counterpart of AddContactTabs: it reads lstOppTabs and records "Opportunity"
        /// as the current view.
        /// </summary>
        private void AddOpportunityTabs(out string tabName, out string tabURL, int iCount)
        {
            ACTSessionManager manager = HttpContext.Current.Session["BRADEVIOVar.ATSESM"]
                as ACTSessionManager;
            if (lstOppTabs.Count > iCount)
            {
                TableManager tableManager = manager.ACTSession["BRADEVIOVar.TBLMAN"] as TableManager;
                string tableName = lstOppTabs[iCount];
                TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(tableName);
                tabName = schema.TableDisplayName;
                HttpRequest request = HttpContext.Current.Request;
                string appPath = "//" + request.Url.Authority + request.ApplicationPath.TrimEnd('/') + "/";
                tabURL = appPath + "BRADEVIOControls/BRADEVIOGrid.aspx?TableName=" + tableName + "&GridType=SubEntity";
            }
            else
            {
                tabName = "";
                tabURL = "";
            }
            manager.ACTSession["BRADEVIOVar.CurrentView"] = "Opportunity";
        }

        #region Layout Provider

        /// <summary>
        /// Tab slot 0 returns false when the contact list is empty. Otherwise it defers to
        /// AddContactTabs for index 0. Slots 1 to 19 return false when the list has no entry at their own index.
        /// </summary>
        private bool CustomContactTab0(ACTSessionManager session, out string tabName, out string tabURL)
        {
            // C# requires out parameters to be assigned on every path. These defaults cover the
            // early return, and AddContactTabs overwrites them otherwise.
            tabName = "";
            tabURL = "";
            // For slot 0, Count == 0 is the same test as the Count <= N check the other slots use.
            if (lstContactTabs.Count == 0)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            // Tab slots never call ReloadSchema. They read lstContactTabs as Init or CustomNavBar0
            // last built it.
            AddContactTabs(out tabName, out tabURL, 0);

            return true;
        }

        /// <summary>
        /// Slot 1: a list holding one table returns false here; a list of two or more shows the
        /// entry at index 1.
        /// </summary>
        private bool CustomContactTab1(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 1)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 1);

            return true;
        }

        private bool CustomContactTab2(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 2)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 2);

            return true;
        }

        private bool CustomContactTab3(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 3)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 3);

            return true;
        }

        /// <summary>
        /// Slot 4: lstContactTabs needs at least five entries before this tab appears.
        /// </summary>
        private bool CustomContactTab4(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 4)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 4);

            return true;
        }

        private bool CustomContactTab5(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 5)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 5);

            return true;
        }

        private bool CustomContactTab6(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 6)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 6);

            return true;
        }

        private bool CustomContactTab7(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 7)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 7);

            return true;
        }

        private bool CustomContactTab8(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 8)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 8);

            return true;
        }

        private bool CustomContactTab9(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 9)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 9);

            return true;
        }

        /// <summary>
        /// Slot 10 uses the same guard. With 10 tables (indexes 0 to 9) it returns false, and with
        /// 11 it shows index 10.
        /// </summary>
        private bool CustomContactTab10(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 10)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 10);

            return true;
        }

        private bool CustomContactTab11(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 11)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 11);

            return true;
        }

        private bool CustomContactTab12(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 12)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 12);

            return true;
        }

        private bool CustomContactTab13(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 13)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 13);

            return true;
        }

        private bool CustomContactTab14(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 14)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 14);

            return true;
        }

        private bool CustomContactTab15(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 15)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 15);

            return true;
        }

        private bool CustomContactTab16(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 16)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 16);

            return true;
        }

        private bool CustomContactTab17(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 17)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 17);

            return true;
        }

        private bool CustomContactTab18(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 18)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 18);

            return true;
        }

        /// <summary>
        /// Last contact slot. With 25 tables in lstContactTabs it shows index 19, and the remaining
        /// five tables get no contact tab.
        /// </summary>
        private bool CustomContactTab19(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstContactTabs.Count <= 19)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddContactTabs(out tabName, out tabURL, 19);

            return true;
        }

        /// <summary>
        /// Company slots mirror the contact slots. Slot N returns false when lstCompanyTabs.Count
        /// &lt;= N; otherwise AddCompanyTabs fills the name and URL from index N and the slot
        /// returns true.
        /// </summary>
        private bool CustomCompanyTab0(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count == 0)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 0);

            return true;
        }

        private bool CustomCompanyTab1(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 1)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 1);

            return true;
        }

        private bool CustomCompanyTab2(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 2)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 2);

            return true;
        }

        private bool CustomCompanyTab3(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 3)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 3);

            return true;
        }

        private bool CustomCompanyTab4(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 4)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 4);

            return true;
        }

        private bool CustomCompanyTab5(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 5)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 5);

            return true;
        }

        private bool CustomCompanyTab6(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 6)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 6);

            return true;
        }

        private bool CustomCompanyTab7(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 7)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 7);

            return true;
        }

        private bool CustomCompanyTab8(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 8)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 8);

            return true;
        }

        private bool CustomCompanyTab9(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 9)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 9);

            return true;
        }

        private bool CustomCompanyTab10(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 10)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 10);

            return true;
        }

        private bool CustomCompanyTab11(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 11)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 11);

            return true;
        }

        private bool CustomCompanyTab12(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 12)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            // Slot 12: a company list of 12 tables stops at slot 11, so this slot returns false
            // until a thirteenth table is added.
            AddCompanyTabs(out tabName, out tabURL, 12);

            return true;
        }

        private bool CustomCompanyTab13(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 13)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 13);

            return true;
        }

        private bool CustomCompanyTab14(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 14)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 14);

            return true;
        }

        private bool CustomCompanyTab15(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 15)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 15);

            return true;
        }

        private bool CustomCompanyTab16(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 16)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 16);

            return true;
        }

        private bool CustomCompanyTab17(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 17)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 17);

            return true;
        }

        private bool CustomCompanyTab18(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 18)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 18);

            return true;
        }

        /// <summary>
        /// Last company slot; only the first twenty entries of lstCompanyTabs can ever be shown.
        /// </summary>
        private bool CustomCompanyTab19(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstCompanyTabs.Count <= 19)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddCompanyTabs(out tabName, out tabURL, 19);

            return true;
        }

        /// <summary>
        /// Group slots follow the same pattern as the contact and company slots, reading
        /// lstGroupTabs through AddGroupTabs.
        /// </summary>
        private bool CustomGroupTab0(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count == 0)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 0);

            return true;
        }

        private bool CustomGroupTab1(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 1)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 1);

            return true;
        }

        private bool CustomGroupTab2(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 2)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 2);

            return true;
        }

        private bool CustomGroupTab3(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 3)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 3);

            return true;
        }

        private bool CustomGroupTab4(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 4)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 4);

            return true;
        }

        private bool CustomGroupTab5(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 5)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 5);

            return true;
        }

        private bool CustomGroupTab6(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 6)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 6);

            return true;
        }

        private bool CustomGroupTab7(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 7)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 7);

            return true;
        }

        private bool CustomGroupTab8(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 8)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            // Slot 8 shows a tab only when lstGroupTabs has nine or more entries.
            AddGroupTabs(out tabName, out tabURL, 8);

            return true;
        }

        private bool CustomGroupTab9(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 9)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 9);

            return true;
        }

        private bool CustomGroupTab10(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 10)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 10);

            return true;
        }

        private bool CustomGroupTab11(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 11)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 11);

            return true;
        }

        private bool CustomGroupTab12(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 12)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 12);

            return true;
        }

        private bool CustomGroupTab13(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 13)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 13);

            return true;
        }

        private bool CustomGroupTab14(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 14)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 14);

            return true;
        }

        private bool CustomGroupTab15(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 15)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 15);

            return true;
        }

        private bool CustomGroupTab16(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 16)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 16);

            return true;
        }

        private bool CustomGroupTab17(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 17)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 17);

            return true;
        }

        private bool CustomGroupTab18(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 18)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 18);

            return true;
        }

        /// <summary>
        /// Last group slot; entries from index 20 on have no provider.
        /// </summary>
        private bool CustomGroupTab19(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstGroupTabs.Count <= 19)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddGroupTabs(out tabName, out tabURL, 19);

            return true;
        }

        /// <summary>
        /// Opportunity slots follow the same pattern, reading lstOppTabs through
        /// AddOpportunityTabs.
        /// </summary>
        private bool CustomOpportunityTab0(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count == 0)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 0);

            return true;
        }

        private bool CustomOpportunityTab1(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 1)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 1);

            return true;
        }

        private bool CustomOpportunityTab2(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 2)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 2);

            return true;
        }

        private bool CustomOpportunityTab3(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 3)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 3);

            return true;
        }

        private bool CustomOpportunityTab4(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 4)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 4);

            return true;
        }

        private bool CustomOpportunityTab5(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 5)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 5);

            return true;
        }

        private bool CustomOpportunityTab6(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 6)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 6);

            return true;
        }

        private bool CustomOpportunityTab7(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 7)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 7);

            return true;
        }

        private bool CustomOpportunityTab8(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 8)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 8);

            return true;
        }

        private bool CustomOpportunityTab9(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 9)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            // Slot 9: with 9 opportunity tables the last one sits at index 8, so this slot returns
            // false.
            AddOpportunityTabs(out tabName, out tabURL, 9);

            return true;
        }

        private bool CustomOpportunityTab10(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 10)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 10);

            return true;
        }

        private bool CustomOpportunityTab11(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 11)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 11);

            return true;
        }

        private bool CustomOpportunityTab12(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 12)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 12);

            return true;
        }

        private bool CustomOpportunityTab13(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 13)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 13);

            return true;
        }

        private bool CustomOpportunityTab14(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 14)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 14);

            return true;
        }

        private bool CustomOpportunityTab15(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 15)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 15);

            return true;
        }

        private bool CustomOpportunityTab16(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 16)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 16);

            return true;
        }

        private bool CustomOpportunityTab17(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 17)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 17);

            return true;
        }

        private bool CustomOpportunityTab18(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 18)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 18);

            return true;
        }

        /// <summary>
        /// Last opportunity slot and the last tab provider registered by Init.
        /// </summary>
        private bool CustomOpportunityTab19(ACTSessionManager session, out string tabName, out string tabURL)
        {
            tabName = "";
            tabURL = "";
            if (lstOppTabs.Count <= 19)
            {
                tabName = "";
                tabURL = "";
                return false;
            }
            AddOpportunityTabs(out tabName, out tabURL, 19);

            return true;
        }

        #endregion

        /// <summary>
        /// Navbar slot 0, and the only slot that refreshes the lists: it calls ReloadSchema before
        /// anything else. Changes to table settings therefore reach the navbar and the tab slots on
        /// their next call. The fixed outputs are identical in all twenty slots: empty cssclass and
        /// imgUrl, and width "75" and height "50" as strings.
        /// </summary>
        private bool CustomNavBar0(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            // Rebuilds all five lists, not only the navbar list, so the tab slots also see the
            // refreshed data.
            ReloadSchema();

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            // Slot 0 returns false when no table is marked for the navbar. The other slots return
            // false when the list has no entry at their own index.
            if (lstNavBarTabs.Count== 0)
            {
                // id and caption have no default before this point, so the early return must
                // assign them. cssclass, imgUrl, width and height keep the values set above even
                // for an empty slot.
                id = "";
                caption = "";
                action = "";
                return false;
            }
            // AddNavBarButton overwrites the empty default action with the navigation script.
            AddNavBarButton(out id, out caption,out action, 0);
            
            return true;
        }

        /// <summary>
        /// Slots 1 to 19 skip ReloadSchema and compare Count against their own index. With 2
        /// tables, slot 1 shows index 1 and slot 2 returns false.
        /// </summary>
        private bool CustomNavBar1(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 1)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 1);

            return true;
        }

        private bool CustomNavBar2(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 2)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 2);

            return true;
        }

        private bool CustomNavBar3(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 3)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 3);

            return true;
        }

        private bool CustomNavBar4(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 4)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 4);

            return true;
        }

        private bool CustomNavBar5(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 5)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 5);

            return true;
        }

        private bool CustomNavBar6(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 6)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            // Slot 6 needs at least seven entries in lstNavBarTabs.
            AddNavBarButton(out id, out caption, out action, 6);

            return true;
        }

        private bool CustomNavBar7(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 7)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 7);

            return true;
        }

        private bool CustomNavBar8(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 8)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 8);

            return true;
        }

        private bool CustomNavBar9(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 9)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 9);

            return true;
        }

        private bool CustomNavBar10(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 10)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 10);

            return true;
        }

        private bool CustomNavBar11(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 11)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 11);

            return true;
        }

        private bool CustomNavBar12(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 12)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 12);

            return true;
        }

        private bool CustomNavBar13(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 13)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 13);

            return true;
        }

        private bool CustomNavBar14(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 14)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            // Slot 14: a list of 14 tables ends at index 13, so this slot returns false.
            AddNavBarButton(out id, out caption, out action, 14);

            return true;
        }

        private bool CustomNavBar15(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 15)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 15);

            return true;
        }

        private bool CustomNavBar16(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 16)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 16);

            return true;
        }

        private bool CustomNavBar17(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 17)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 17);

            return true;
        }

        private bool CustomNavBar18(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl,
            out string width, out string height, out string caption)
        {

            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 18)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 18);

            return true;
        }

        /// <summary>
        /// Last navbar slot; a lstNavBarTabs entry at index 20 or beyond never produces a button.
        /// </summary>
        private bool CustomNavBar19(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl, 
            out string width, out string height, out string caption)
        {
           
            cssclass = "";
            imgUrl = "";
            width = "75";
            height = "50";
            action = "";

            if (lstNavBarTabs.Count <= 19)
            {
                id = "";
                caption = "";
                action = "";
                return false;
            }
            AddNavBarButton(out id, out caption, out action, 19);

            return true;
        }

        /// <summary>
        /// Builds one navbar button from entry iCount of lstNavBarTabs: an id, the schema's display
        /// name as the caption, and a script that calls SaveAndNavigate with a list-view URL.
        /// Unlike the tab helpers, it does not write the CurrentView session entry.
        /// </summary>
        private void AddNavBarButton(out string id, out string caption, out string action, int iCount)
        {

            ACTSessionManager manager = HttpContext.Current.Session["BRADEVIOVar.ATSESM"] as ACTSessionManager;

            // Repeats the calling slot's bounds check; when the index is out of range, all three
            // outputs are empty strings.
            if (lstNavBarTabs.Count > iCount)
            {
                TableManager tableManager = manager.ACTSession["BRADEVIOVar.TBLMAN"] as TableManager;
                string tableName = lstNavBarTabs[iCount];
                TableSchemaSettings schema = tableManager.Schema.GetSchemaSettingsByTableName(tableName);

                // The "bradevio." prefix keeps button ids distinct from other navbar items. Example:
                // table "PROJ" gives the id "bradevio.PROJ".
                id = "bradevio." + schema.TableName;
                // The caption comes from the schema found by the stored table name, which is the
                // same lookup the tab helpers use.
                caption = schema.TableDisplayName;
                HttpRequest request = HttpContext.Current.Request;
                // Same protocol-relative base as the tab helpers: root path "/" gives "//A/" for
                // authority A.
                string appPath = "//" + request.Url.Authority + request.ApplicationPath.TrimEnd('/') + "/";
                // Example: table PROJ under the root path gives
                // "//A/BRADEVIOControls/ListView.aspx?TableName=PROJ".
                string listUrl = appPath + "BRADEVIOControls/ListView.aspx?TableName=" + tableName;
                // The URL is wrapped in escaped double quotes, producing the script
                // SaveAndNavigate("//A/BRADEVIOControls/ListView.aspx?TableName=PROJ"); for the
                // example above.
                action = "SaveAndNavigate(\"" + listUrl + "\");";
            }
            else
            {
                id = "";
                caption = "";
                action = "";
            }


        }
                        #endregion


        /// <summary>
        /// Verify if the current logged in user has Admin or 
        /// Manager rights
        /// </summary>
        private bool IsAdmin()
        {
            // Reads the manager from the ASP.NET session rather than taking it as a parameter, so
            // Init must have stored it first; Init calls this only after that point.
            ACTSessionManager manager = HttpContext.Current.Session["BRADEVIOVar.ATSESM"]
                as ACTSessionManager;
            // The role is fetched by the current user's RoleID from the framework's role
            // collection, so the comparison below uses the framework's own role objects.
            Role roleObj = manager.Framework.Roles.GetRole(manager.Framework.CurrentUser.Role.RoleID);

            // Returns true only when the role matches the framework's Administrator or Manager
            // role. Every other role returns false and does not see the administrative menu
            // entries.
            if (roleObj != manager.Framework.Roles.Role_Administrator &&
                roleObj != manager.Framework.Roles.Role_Manager)
            {
                return false;
            }
            return true;
        }
    }
}
