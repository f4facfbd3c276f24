/*
 * Runs a wizard page that takes a schema document, lets an administrator choose which of its
 * tables and extras to import, and applies it to the logged-on Act database in the background.
 * Page_Load and btnUpload_Click write the schema to a temp file named after the database, parse it
 * into the static s, and fill the table checklist through LoadList. ASPxCallback1_Callback starts
 * _SetProgress on a thread-pool thread. That thread locks the database, imports users, picklists,
 * tables, fields and layouts, and reports through the static numTables, importError, importLog and
 * flag fields. timerCallback_Callback is polled for that state, which it returns as one
 * pipe-separated string while draining the log, and once the import succeeds it saves the table
 * manager schema and, for the demo import, adds demo data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using Act.Framework;
using Act.Web.Framework;
using ValroTix.Core;
using Act.Web.Framework.Core;
using ValroTix.Export;
using ValroTix.Shared;
using ValroTix.Lang;
using Act.Framework.Database;
using ValroTix.Web.Shared;
using System.IO;
using Act.Shared.Licensing;
using System.Text;
using Act.Framework.Features;
using Act.Framework.ComponentModel;
using Act.Framework.CustomEntities;
using DevExpress.Web;
using Act.Framework.Users;
using Act.Framework.Roles;
using Act.Framework.Contacts;
using Act.Framework.PickLists;
using Act.Framework.MutableEntities;
using ValroTix.Shared.Classes;

namespace ValroTix.Web.Controls
{
    /// <summary>
    /// This is the import schema page of the Import Schema wizard.
    /// 
    /// Allows the user to import a previously exported ValroTix schema into the current database.
    /// </summary>
    public partial class ImportSchema : Act.Web.Framework.Page
    {
        /// <summary>
        /// Set in Page_Load and set again inside _SetProgress from the session table manager, so
        /// the background thread uses the same framework object as the request that started it.
        /// </summary>
        private ActFramework actFwk;
        /// <summary>
        /// The static fields below are shared by every instance of this page in the application,
        /// not kept per request. That is how the background import thread and the later timer
        /// polls, which run on other page instances, see the same schema, progress, error and log
        /// values.
        /// </summary>
        private TableManager tableManager;

        // Bool indicating that we are importing the demo data
        private static bool isImportingMortgages = false;

        // Number of tables to import in total
        private static int numTables = 0;

        // The database schema to import
        private static DatabaseSchemaObject s;

        // Indicates whether the schema is being imported right now or not
        private static bool isImportingSchemaRightNow = true;

        // Error that happened while importing the schema
        private static String importError = "";

        // Log information about how importing the schema is going
        private static String importLog = "";

        // Indicates whether the schema import process has finished
        private static bool schemaImportFinished;

        // Applies the theme stored in the session
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The null-conditional yields null when the session holds no theme, so the control
            // theme is then set to null.
            ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["Theme"]?.ToString();
        }

        protected override void OnInit(EventArgs e)
        {
            // The base initialisation runs first, and only then are both thread cultures switched.
            // Strings and dates built later in this request then follow the user's date culture.
            base.OnInit(e);
            // The same culture object is used for formatting (CurrentCulture) and for resource
            // lookup (CurrentUICulture) on this request thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = ACTSessionManager.CalendarInfo.ActivityFormatUtils.DateCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ACTSessionManager.CalendarInfo.ActivityFormatUtils.DateCulture;
        }

        /// <summary>
        /// Loads needed page settings and sets up the page strings to be displayed in the preferred language
        /// </summary>
        /// <param name="sender">Object that sent the message</param>
        /// <param name="e">Arguments of the message</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loads settings needed by this web page
            tableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];
            // The table manager is read from session before the logon check, so it must already be
            // in session when this page is opened.
            actFwk = (ActFramework)tableManager.ActFwk;

            //****************************************************************************
            // Checks that a user with sufficient rights is logged into the database
            // *****************************************************************************
            if (actFwk == null || !actFwk.IsLoggedOn)
                throw new Exception(Strings.LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__database__Please_log_in_and_try_again_);

            // Only users that WebHelper.IsAdmin accepts get past this point, and any other user
            // gets an exception before any control is set up.
            if (!WebHelper.IsAdmin(ACTSessionManager.Framework, actFwk.LicenseManager))
                throw new Exception(
                    Strings.ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_);

            // The three ways to open the page are handled only on the first plain request. On
            // postbacks and callbacks the schema and checklist prepared here are reused.
            if (!IsPostBack && !IsCallback)
            {
                // Control texts are set before any branch changes spnConfirm2, so the demo
                // branch's message below replaces the default confirmation text.
                SetInteractiveInterface();

                // The "Ext" request variable, when equal to "true", means the schema text is
                // already waiting in session under ImportSchemaRelativeFilePath.
                string ext = (string)WebHelper.GetRequestVariable(Page, "Ext");

                // The demo branch wins over the Ext branch when both request variables are
                // present.
                if ((string)WebHelper.GetRequestVariable(Page, MSessionVars.IsImportingMortgages) == "true")
                {
                    // The static flag stays true for later requests, and _SetProgress and
                    // timerCallback_Callback read it to reload the built-in schema and add demo
                    // data.
                    isImportingMortgages = true;

                    // When the demo table already exists, only an alert is registered: no schema
                    // is loaded and the upload panel keeps its markup visibility.
                    if (new DemoDataHelper(tableManager).DoesDemoTableExist())
                    {
                        string message = Strings.ActPlugin_AddDemoData_Your_database_already_includes_a_table_called_Support__Adding_of_demo_data_will_has_been_cancelled_;
                        // JavaScriptStringEncode escapes quotes and line breaks in the localized
                        // message, so it can sit inside the single-quoted alert call.
                        ClientScript.RegisterStartupScript(GetType(), "DemoDataExists",
                            string.Format("alert('{0}');", HttpUtility.JavaScriptStringEncode(message)));
                    }
                    else
                    {
                        // The built-in schema text is embedded in the application rather than
                        // uploaded.
                        string mortgageSchema = SchemaFiles.Mortgage;
                        // The temp file name is the current database name plus ".valrotixschema"
                        // in the system temp folder. Two imports into the same database therefore
                        // use the same file.
                        String schemaTempFile = Path.Combine(Path.GetTempPath(),
                            actFwk.CurrentDatabase + ".valrotixschema");

                        // Any earlier file is deleted first so the write below starts from a fresh
                        // file.
                        if (File.Exists(schemaTempFile))
                            File.Delete(schemaTempFile);

                        File.WriteAllText(schemaTempFile, mortgageSchema);
                        // Passing the file path with true parses the file just written. The result
                        // is stored in the static s for the background import.
                        s = (DatabaseSchemaObject) new SchemaSerializer().LoadScript(schemaTempFile, true);
                        LoadList(s);

                        // The session value is cleared after use. A reload with Ext=true would
                        // then find it empty and throw at the check below.
                        WebHelper.AddOrSetSessionVariable(Session, MSessionVars.ImportSchemaRelativeFilePath, "");
                        // Shows the wizard and hides the upload step, as after a successful manual
                        // upload.
                        UpdatePanel1.Visible = true;
                        pgUpload.Visible = false;
                        // Hiding the first two tabs skips table selection and extra options for
                        // the demo, leaving the confirmation step where every table chosen by
                        // LoadList is imported.
                        pageControl.TabPages[0].Visible = false;
                        pageControl.TabPages[1].Visible = false;
                        spnConfirm2.InnerText =
                            Strings.ImportSchemaForm_ExportSchemaForm_Load_Please_press_the_Next_button_to_lock_the_database_and_import_the_Mortgage_custom_table_in_your_database_;
                    }
                }
                else if (ext == "true")
                {
                    // The value stored in session under this key is written below as the file's
                    // contents, not opened as a path.
                    string schemaText = WebHelper.GetSessionVariableString(Session, MSessionVars.ImportSchemaRelativeFilePath);

                    // An empty or missing value throws here, before any temp file is touched.
                    if (string.IsNullOrEmpty(schemaText))
                        throw new ArgumentException("Please select a file to upload.");

                    String schemaTempFile = Path.Combine(Path.GetTempPath(),
                        actFwk.CurrentDatabase + ".valrotixschema");

                    if (File.Exists(schemaTempFile))
                        File.Delete(schemaTempFile);

                    // File.WriteAllText writes the session text with its default encoding, and the
                    // parser then reads the file back from disk.
                    File.WriteAllText(schemaTempFile, schemaText);
                    s = (DatabaseSchemaObject) new SchemaSerializer().LoadScript(schemaTempFile, true);
                    LoadList(s);

                    // Clearing the session value means this branch can consume a given schema only
                    // once.
                    WebHelper.AddOrSetSessionVariable(Session, MSessionVars.ImportSchemaRelativeFilePath, "");
                    UpdatePanel1.Visible = true;
                    pgUpload.Visible = false;
                }
                else
                {
                    // With no schema yet, only the upload step is shown, and clearing the finished
                    // flag keeps a stale result from a previous run from triggering a schema save
                    // on the next poll.
                    UpdatePanel1.Visible = false;
                    pgUpload.Visible = true;
                    schemaImportFinished = false;
                }
            }

            // The start button is enabled only when the active tab is third from the end. With
            // five tab pages that is index 2 (5 - 2 = 3); any other index disables it and shows
            // imgBeginProcess instead.
            if (pageControl.TabPages.Count - pageControl.ActiveTabIndex != 3)
            {
                btnNextPersonalConfirm.Enabled = false;
                imgBeginProcess.Visible = true;
            }
            else
            {
                btnNextPersonalConfirm.Enabled = true;
                imgBeginProcess.Visible = false;
            }

            // One progress step per selected table plus one. With three tables ticked the maximum
            // is 4, while numTables from the timer poll counts up through the tables.
            ASPxProgressBar1.Maximum = cklbTables.SelectedItems.Count + 1;
        }

        // Sets up the page strings to be displayed in the preferred language
        private void SetInteractiveInterface()
        {
            // The culture is set before the Strings lookups below so every label resolves in the
            // selected language.
            LanguageSelector.GetInstance().SetCurrentCulture();

            // Labels are grouped by wizard step: upload, table choice, extra options,
            // confirmation, progress and finish.
            ASPxRoundPanel2.HeaderText = Strings.ImportSchema_LoadStrings_Upload_Schema;
            spnSchemaFile.InnerText = Strings.ImportSchema_LoadStrings_Schema_File_;
            btnUpload.Text = Strings.ImportSchema_LoadStrings_Upload;

            ASPxRoundPanel3.HeaderText = Strings.ImportSchema_LoadStrings_Tables_To_Import;
            spnTableToImport.InnerText = Strings.ImportSchema_LoadStrings_Tables_to_import_;
            ASPxButton2.Text = Strings.ManageParentTables_LoadStrings_Next;

            ASPxRoundPanel4.HeaderText = Strings.ImportSchemaForm_LoadLanguageStrings_Additional_Import_Options;
            ckbImportUsers.Text = Strings.ImportSchemaForm_LoadLanguageStrings_Import_Users;
            ckbImportScripts.Text = Strings.ImportSchema_LoadStrings_Import_scripts;
            ckbImportActLayouts.Text = Strings.ImportSchema_LoadStrings_Import_Act__layouts;
            ckbImportCustomTableLayouts.Text = Strings.ImportSchemaForm_LoadLanguageStrings_Import_custom_table_layouts;
            ASPxButton3.Text = Strings.ManageParentTables_LoadStrings_Back;
            ASPxButton4.Text = Strings.ManageParentTables_LoadStrings_Next;

            ASPxRoundPanel1.HeaderText = Strings.ImportDataForm_LoadLanguageStrings_Confirmation;
            spnConfirm2.InnerText =
                Strings
                    .ImportSchema_LoadStrings_All_necessary_information_about_the_schema_has_been_collected__Please_press_the__Next__button_to_begin_importing_;
            btnBack2.Text = Strings.ManageParentTables_LoadStrings_Back;
            btnNextPersonalConfirm.Text = Strings.ManageParentTables_LoadStrings_Next;

            pnlProgress.HeaderText = Strings.ManageTableForm_LoadStrings_Processing_Table_Changes;
            spnProgress.InnerText = Strings.ImportSchema_LoadStrings_Schema_is_being_imported__Please_wait___;
            btnBackProgress.Text = Strings.ManageParentTables_LoadStrings_Back;
            btnNextProgress.Text = Strings.ManageParentTables_LoadStrings_Next;

            pnlFinish.HeaderText = Strings.ManageTables_LoadStrings_Import_Schema;
            spnConfirm.InnerText = Strings.ImportSchema_LoadStrings_The_schema_has_been_imported_successfully_;
            spnFinish.InnerText = Strings.ImportSchema_LoadStrings_To_close_this_wizard__click_Finish_;
            btnFinish.Text = Strings.ManageCustomTables_LoadStrings_Finish;
        }

        /// <summary>
        /// Uploads a schema file
        /// </summary>
        /// <param name="sender">Object that sent the message</param>
        /// <param name="e">Arguments of the message</param>
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // Any failure while saving or parsing the upload is shown in lblUploadError, and the
            // panels below stay unchanged because they are switched only after parsing succeeds.
            try
            {
                // The same per-database temp file name is used as in Page_Load, so an upload
                // replaces a schema written there.
                String tempFile = Path.Combine(Path.GetTempPath(), actFwk.CurrentDatabase + ".valrotixschema");

                if (File.Exists(tempFile))
                    File.Delete(tempFile);

                // The uploaded file is saved to disk so the serializer can read it by path.
                FileUpload1.SaveAs(tempFile);
                s = (DatabaseSchemaObject) new SchemaSerializer().LoadScript(tempFile, true);

                UpdatePanel1.Visible = true;
                pgUpload.Visible = false;
                // LoadList fills the checklist and resets the shared progress fields for the new
                // schema.
                LoadList(s);
            }
            catch (Exception exc)
            {
                lblUploadError.Text = exc.Message;
            }
        }

        // Loads the list of tables contained in the schema
        private void LoadList(DatabaseSchemaObject s)
        {
            // Clearing first keeps tables from a previous schema out of the list. Duplicate table
            // names in the schema give duplicate list items.
            cklbTables.Items.Clear();

            foreach (TableSchemaForExport t in s.TableSchemas)
            {
                ListEditItem li = new ListEditItem();
                li.Text = t.TableName;
                li.Value = t.TableName;
                // Every table starts selected, so the import covers the whole schema unless the
                // user clears some.
                li.Selected = true;
                cklbTables.Items.Add(li);
            }
            // The shared counters are reset here because this is the last step before a new import
            // can start. The background thread also calls this method for the demo schema, which
            // sets numTables back to zero.
            numTables = 0;
            isImportingSchemaRightNow = true;
            importError = "";
        }

        /// <summary>
        /// Processes server-side callback events invoked from web controls on the form
        /// </summary>
        /// <param name="sender">WebControl that sent the request</param>
        /// <param name="ev">Parameters of the callback</param>
        protected void ASPxCallback1_Callback(object sender, CallbackEventArgs ev)
        {
            // An "Error" parameter returns without starting an import and leaves ev.Result unset.
            if (ev.Parameter == "Error")
                return;

            // The running flag is raised before the work is queued, so a timer poll arriving
            // before the thread starts already reports the import as running.
            isImportingSchemaRightNow = true;
            (new Action(_SetProgress)).BeginInvoke((asyncResult) => { }, null);

            // The callback answers right away with an empty result, and progress reaches the
            // client only through timerCallback_Callback.
            ev.Result = "";
        }

        /// <summary>
        /// Does the whole import on a background thread. Any exception is kept in importError
        /// instead of reaching the caller, and the finally block always clears the running flag and
        /// unlocks the database.
        /// </summary>
        private void _SetProgress()
        {
            try
            {
                // Thread-pool threads do not carry the request culture, so it is set again here
                // for the localized log messages.
                LanguageSelector.GetInstance().SetCurrentCulture();
                TableManager tableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];
                // The table manager is read from this page's Session again at the start of the
                // thread, and the framework it holds replaces actFwk.
                actFwk = (ActFramework)tableManager.ActFwk;

                // Lock the database
                actFwk.Database.LockDatabase(DatabaseLockReason.InternalMaintenance);

                // Schema change notifications stay suspended while tables and fields are created,
                // and are resumed after the table loop and again in finally.
                actFwk.Fields.SuspendSchemaChangeNotification();

                // Load custom entity fields, the first time in current thread
                ValroTix.Shared.ActHelper.SetActFwk(actFwk);

                // For the demo import the built-in schema is parsed again here, now by passing the
                // schema text with false. LoadList then reselects every table and resets numTables
                // and importError.
                if (isImportingMortgages) // Is importing Mortgages?
                {
                    string mortgageSchema = SchemaFiles.Mortgage;
                    s = (DatabaseSchemaObject) new SchemaSerializer().LoadScript(mortgageSchema, false);
                    LoadList(s);
                }

                // The checkbox states and the table selection are read from this page instance as
                // they stood when the callback request was processed.
                if (ckbImportUsers.Checked)
                {
                    // Import each user in the file to the database
                    foreach (ValroTix.Export.DatabaseUser user in s.Users)
                    {
                        // If there is already a user with this log on name in the database, then skip it
                        if (actFwk.Users.Users.Where(
                                    x => x.UserLogOn.ToLower() == user.UserLogOn.ToLower()).FirstOrDefault() != null)
                        {
                            log(Strings.ImportSchemaForm_Bg_DoWork_User_already_exists);
                            continue;
                        }

                        // The role is looked up by the role ID stored in the schema. The user's
                        // status name must parse to a Status member, or Enum.Parse throws and the
                        // whole import stops with that error.
                        Role role = actFwk.Roles.GetRole(user.RoleID);
                        // Each imported user gets a new contact named after its display name,
                        // created and saved before the user that refers to it.
                        Contact contact = actFwk.Contacts.CreateContact();
                        contact.FullName = user.DisplayName;
                        contact.Update();

                        // Users are created with an empty password.
                        User newUser = actFwk.Users.CreateUser(user.UserLogOn, "", role, contact, (Status)
                                Enum.Parse(typeof(Status), user.Status),
                            user.AllowHandheldDeviceSync, user.UseAccountingLink);
                        newUser.AllowDelete = user.AllowDelete;
                        newUser.CanChangePassword = user.CanChangePassword;
                        newUser.DisplayName = newUser.DisplayName;
                        newUser.ManageSyncSubscriptionList = user.ManageSyncSubscriptionList;
                        newUser.MustChangePassword = user.MustChangePassword;
                        newUser.PasswordExpires = user.PasswordExpires;

                        // Permission changes that throw are ignored, so a user is still logged as
                        // added even when its export permission could not be set.
                        try
                        {
                            if (user.AllowExport)
                            {
                                newUser.AddPermission(FeatureManager.DataExchange_ExportData);
                            }
                            else
                            {
                                newUser.RemovePermission(FeatureManager.DataExchange_ExportData);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (user.AllowRemoteAdmin)
                            {
                                newUser.AddPermission(FeatureManager.Database_ManageRemoteDatabases);
                            }
                            else
                            {
                                newUser.RemovePermission(FeatureManager.Database_ManageRemoteDatabases);
                            }
                        }
                        catch
                        {
                        }

                        log(Strings.ImportSchema_Bg_DoWork_User_added_);
                    }
                }

                // Picklists are imported before any table so that linked dropdown fields created
                // later can find their picklist by name.
                log(Strings.ImportSchema_Bg_DoWork_Importing_picklists);

                foreach (ValroTix.Export.ActPickList picklist in s.Picklists)
                {
                    log(Strings.ImportSchema_Bg_DoWork_Importing_picklist__ + picklist.PicklistName);

                    // Picklists are matched by name only. An existing picklist keeps its own items
                    // and settings and is not merged with the imported one.
                    Act.Framework.PickLists.PickList pickList = actFwk.PickLists.GetPickListByName(picklist.PicklistName);

                    // If the picklist already exists, then don't add it
                    if (pickList != null)
                    {
                        log(Strings.ImportSchemaForm_Bg_DoWork_Picklist_already_exists);
                        continue;
                    }

                    // Imported picklists are always created as character picklists, whatever the
                    // source picklist was.
                    pickList = actFwk.PickLists.CreatePickList(PickListType.Character, picklist.PicklistName);
                    pickList.IsAutoInsert = picklist.AutomaticallyAddItems;
                    pickList.IsEditable = picklist.AllowEdit;

                    List<string> colLabelNames = new List<string>();

                    foreach (PickListItemValue val in picklist.Items)
                    {
                        // Items are de-duplicated by the string form of their value, and the first
                        // wins: values "A", "B", "A" give two items.
                        string pickListItemValue = val.Value.ToString();

                        if (colLabelNames.Contains(pickListItemValue))
                            continue;

                        colLabelNames.Add(pickListItemValue);

                        Act.Framework.PickLists.PickListItem item =
                            new Act.Framework.PickLists.PickListItem(val.Value, val.Description.ToString());

                        pickList.Items.Add(item);
                    }

                    // The picklist is saved once, after all its items have been added.
                    actFwk.PickLists.UpdatePickList(pickList);

                    log(Strings.ImportSchemaForm_Bg_DoWork_Picklist_created_);
                }

                // Tables are imported in checklist selection order, and numTables is raised before
                // each table so the timer poll shows which table is in progress.
                foreach (object selectedItem in cklbTables.SelectedItems)
                {
                    numTables++;
                    // A two second pause comes before each table, so ten selected tables take at
                    // least twenty seconds.
                    Thread.Sleep(2000);
                    string tableName = selectedItem.ToString();

                    log(Strings.ImportSchema_Bg_DoWork_Processing_table__ + tableName);

                    // The selected item's text is matched to the schema table by case-insensitive
                    // name on the next lines, and this record type is reassigned inside each
                    // branch of the field loop.
                    CRecordType tRecordType = CRecordType.Contact; //default but this is a value to register new fields

                    // Match by table name
                    TableSchemaForExport t = s.TableSchemas.Where(x => x.TableName.ToLower() == tableName.ToLower()).FirstOrDefault();

                    // Base entity tables are not created as custom tables
                    if (t.TableName != "Contacts" &&
                        t.TableName != "Groups" && t.TableName != "Companies" && t.TableName != "Opportunities" && t.TableName != "Memos")
                    {
                        // The five base entity tables are skipped here; any other name is matched
                        // against existing custom tables case-insensitively, and a match is reused
                        // instead of created.
                        CustomTable ct = tableManager.CustomTables.Where(x => x.Table.Name.ToLower() == t.TableName.ToLower()).FirstOrDefault();
                        TableSchemaSettings tSchema =
                            tableManager.Schema.GetSchemaSettingsByTableName(t.TableName);

                        // A settings entry is added when the table manager has none for this name,
                        // so tSchema is set before the field copies below.
                        if (tSchema == null)
                        {
                            tableManager.Schema.TableSchemaSettings.Add(new TableSchemaSettings() { TableName = t.TableName, TableDisplayName = t.TableDisplayName });
                            tSchema =
                            tableManager.Schema.GetSchemaSettingsByTableName(t.TableName);
                        }

                        // If the custom table does not exist already, then create it
                        if (ct == null)
                        {
                            List<ParentEntity> parents = new List<ParentEntity>();

                            // The parent starts as Contacts and each linked flag overwrites it, so
                            // after these checks it holds the last linked parent, or Contacts when
                            // no flag is set.
                            ParentEntity parent = ParentEntity.Contacts;

                            if (t.LinkedToContacts)
                            {
                                parents.Add(ParentEntity.Contacts);
                                parent = ParentEntity.Contacts;
                            }

                            if (t.LinkedToGroups)
                            {
                                parents.Add(ParentEntity.Groups);
                                parent = ParentEntity.Groups;
                            }

                            if (t.LinkedToCompanies)
                            {
                                parents.Add(ParentEntity.Companies);
                                parent = ParentEntity.Companies;
                            }

                            if (t.LinkedToOpportunities)
                            {
                                parents.Add(ParentEntity.Opportunities);
                                parent = ParentEntity.Opportunities;
                            }

                            // Combine all the linked parents
                            foreach (ParentEntity p in parents)
                            {
                                if (parent != p)
                                    parent |= p;
                            }

                            // A null display name falls back to the table name. The schema is
                            // refreshed and the tables reloaded right after, so the new table can
                            // be found by the field loop's lookup.
                            actFwk.CustomEntities.CreateCustomSubEntity(t.TableName,
                                t.TableDisplayName == null ? t.TableName : t.TableDisplayName, parent, true);
                            actFwk.Fields.RefreshSchema(true);
                            tableManager.ReloadTables();

                            // Try to get the custom table's settings
                            if (tSchema == null)
                            {
                                TableSchemaSettings settings = new TableSchemaSettings();
                                settings.TableName = t.TableName;
                                tableManager.Schema.TableSchemaSettings.Add(settings);
                                tSchema = settings;
                            }
                        }

                        // Settings from the schema overwrite those of an existing table too, not
                        // only of a new one.
                        tSchema.TableDisplayName = t.TableDisplayName;
                        tSchema.EmailFields = t.EmailFields;
                        tSchema.IconEncoded = t.IconEncoded;
                        tSchema.ParentTables = t.ParentTables;
                        tSchema.PictureFields = t.PictureFields;
                        tSchema.ShowCompanyTab = t.ShowCompanyTab;
                        tSchema.ShowContactTab = t.ShowContactTab;
                        tSchema.ShowGroupTab = t.ShowGroupTab;
                        tSchema.ShowInNavbar = t.ShowInNavbar;
                        tSchema.ActivityFields = t.ActivityFields;
                        tSchema.LinkFields = t.LinkFields;
                        tSchema.ProgressFields = t.ProgressFields;

                        // When the script or layout options are unticked, the table keeps its
                        // current script and layouts.
                        if (ckbImportScripts.Checked)
                            tSchema.Script = t.Script;

                        if (ckbImportCustomTableLayouts.Checked)
                            tSchema.Layouts = t.Layouts;

                        tSchema.DefaultFieldSettings = t.DefaultFieldSettings;
                    }

                    // Sort the fields by display name
                    t.Fields.Sort((TableField b, TableField a) => a.FieldDisplayName.CompareTo(b.FieldDisplayName));

                    // The sort above compares its arguments in swapped order, so fields are
                    // created in descending display-name order, for example "Zip" before "Age".
                    int fieldCount = 0;

                    // Import each table field
                    foreach (TableField tf in t.Fields)
                    {
                        fieldCount++;
                        // fieldCount starts at one, so the third of ten fields logs "Row 3(10).".
                        log(Strings.ImportSchema_Bg_DoWork_Creating_field__ + tf.FieldDisplayName + " Row " + fieldCount + "(" + t.Fields.Count + ").");

                        Act.Framework.Database.FieldDescriptor fd = null;

                        // Relationship fields are skipped on the five base entity tables.
                        if (tableName == "Contacts" || tableName == "Companies" || tableName == "Groups" ||
                            tableName == "Memos" || tableName == "Opportunities")
                        {
                            if (tf.FieldType.ToString() == "Relationship")
                                continue;
                        }

                        if (tableName == "Contacts")
                        {
                            // Each base table branch parses the field type name into
                            // FieldDataType. A name with no matching member throws and ends the
                            // whole import with that error.
                            tRecordType = CRecordType.Contact;
                            Act.Framework.Database.FieldDataType dt =
                                (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString());

                            MutableEntityFieldDescriptor f = null;

                            // Phone fields are looked up under the name that GetRealPhoneFieldName
                            // returns, and other fields under their display name. A field that is
                            // found is not created again.
                            if (dt == FieldDataType.Phone)
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(
                                        tf.FieldDisplayName));
                            else
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    tf.FieldDisplayName);

                            if (f != null)
                                continue;

                            // Phone fields become phone templates instead of fields. After the
                            // template is saved the loop continues, so no FieldDescriptor is
                            // built.
                            if (dt == FieldDataType.Phone)
                            {
                                string phoneTemplateName =
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(tf.FieldDisplayName);

                                try
                                {
                                    PhoneTemplate pt = new PhoneTemplate(phoneTemplateName, (RecordType)
                                        Enum.Parse(typeof(RecordType), tRecordType.ToString()));

                                    TemplateManager tm = new TemplateManager(actFwk);
                                    tm.GetPhoneTemplates(RecordType.Contact);
                                    tm.Save(pt);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    // A template that already exists is skipped by matching "is
                                    // already defined" in the message, and any other error ends
                                    // the import.
                                    if (ex.Message.Contains("is already defined"))
                                        continue;
                                    throw ex;
                                }
                            }
                            else
                            {
                                // A contact field descriptor is built from the display name, field
                                // name and parsed type. Its attributes are filled and it is saved
                                // below.
                                fd = new FieldDescriptor(tf.FieldDisplayName, tf.FieldName, RecordType.Contact, dt);
                            }
                        }
                        else if (tableName == "Companies")
                        {
                            // The company, group, opportunity and memo branches repeat the contact
                            // branch with their own record type for the template and the
                            // descriptor.
                            tRecordType = CRecordType.Company;
                            Act.Framework.Database.FieldDataType dt =
                                (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString());

                            MutableEntityFieldDescriptor f = null;

                            if (dt == FieldDataType.Phone)
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(
                                        tf.FieldDisplayName));
                            else
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    tf.FieldDisplayName);

                            if (f != null)
                                continue;

                            if (dt == FieldDataType.Phone)
                            {
                                string phoneTemplateName =
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(tf.FieldDisplayName);

                                try
                                {
                                    PhoneTemplate pt = new PhoneTemplate(phoneTemplateName, (RecordType)
                                        Enum.Parse(typeof(RecordType), tRecordType.ToString()));

                                    // The template is saved with a fresh TemplateManager for this
                                    // framework.
                                    new TemplateManager(actFwk).Save(pt);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    if (ex.Message.Contains("is already defined"))
                                        continue;
                                    throw ex;
                                }
                            }
                            else
                            {
                                // The type name is parsed a second time here, giving the same
                                // value as dt.
                                fd = new FieldDescriptor(tf.FieldDisplayName, tf.FieldName, RecordType.Company, (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString()));
                            }
                        }
                        else if (tableName == "Groups")
                        {
                            tRecordType = CRecordType.Group;
                            Act.Framework.Database.FieldDataType dt =
                                (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString());

                            MutableEntityFieldDescriptor f = null;

                            if (dt == FieldDataType.Phone)
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(
                                        tf.FieldDisplayName));
                            else
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    tf.FieldDisplayName);

                            if (f != null)
                                continue;

                            if (dt == FieldDataType.Phone)
                            {
                                string phoneTemplateName =
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(tf.FieldDisplayName);

                                try
                                {
                                    PhoneTemplate pt = new PhoneTemplate(phoneTemplateName, (RecordType)
                                        Enum.Parse(typeof(RecordType), tRecordType.ToString()));

                                    new TemplateManager(actFwk).Save(pt);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    if (ex.Message.Contains("is already defined"))
                                        continue;
                                    throw ex;
                                }
                            }
                            else
                            {
                                fd = new FieldDescriptor(tf.FieldDisplayName, tf.FieldName, RecordType.Group, (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString()));
                            }
                        }
                        else if (tableName == "Opportunities")
                        {
                            tRecordType = CRecordType.Opportunity;
                            Act.Framework.Database.FieldDataType dt =
                                (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString());

                            MutableEntityFieldDescriptor f = null;

                            if (dt == FieldDataType.Phone)
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(
                                        tf.FieldDisplayName));
                            else
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    tf.FieldDisplayName);

                            if (f != null)
                                continue;

                            if (dt == FieldDataType.Phone)
                            {
                                string phoneTemplateName =
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(tf.FieldDisplayName);

                                try
                                {
                                    PhoneTemplate pt = new PhoneTemplate(phoneTemplateName, (RecordType)
                                        Enum.Parse(typeof(RecordType), tRecordType.ToString()));

                                    new TemplateManager(actFwk).Save(pt);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    if (ex.Message.Contains("is already defined"))
                                        continue;
                                    throw ex;
                                }
                            }
                            else
                            {
                                fd = new FieldDescriptor(tf.FieldDisplayName, tf.FieldName, RecordType.Opportunity, (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString()));
                            }
                        }
                        else if (tableName == "Memos")
                        {
                            tRecordType = CRecordType.Memo;
                            Act.Framework.Database.FieldDataType dt =
                                (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString());

                            MutableEntityFieldDescriptor f = null;

                            if (dt == FieldDataType.Phone)
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(
                                        tf.FieldDisplayName));
                            else
                                f = ValroTix.Shared.ActHelper.GetContactFieldByDisplayName(
                                    tf.FieldDisplayName);

                            if (f != null)
                                continue;

                            if (dt == FieldDataType.Phone)
                            {
                                string phoneTemplateName =
                                    ValroTix.Shared.ActHelper.GetRealPhoneFieldName(tf.FieldDisplayName);

                                try
                                {
                                    PhoneTemplate pt = new PhoneTemplate(phoneTemplateName, (RecordType)
                                        Enum.Parse(typeof(RecordType), tRecordType.ToString()));

                                    new TemplateManager(actFwk).Save(pt);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    if (ex.Message.Contains("is already defined"))
                                        continue;
                                    throw ex;
                                }
                            }
                            else
                            {
                                fd = new FieldDescriptor(tf.FieldDisplayName, tf.FieldName, RecordType.Memo, (Act.Framework.Database.FieldDataType)
                                    Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                        tf.FieldType.ToString()));
                            }
                        }
                        else
                        {
                            // Any other table name is treated as a custom table and found by
                            // case-insensitive name among the tables reloaded above.
                            tRecordType = CRecordType.CustomTable;
                            CustomTable table = tableManager.CustomTables.Where(x => x.Table.Name.ToLower() == tableName.ToLower()).FirstOrDefault();

                            // An existing field with the same display name in the custom table is
                            // left as it is.
                            if (ValroTix.Shared.ActHelper.GetCustomTableFieldByDisplayName(table.Table, tf.FieldDisplayName) != null)
                                continue;

                            fd = new FieldDescriptor(tf.FieldDisplayName, tf.FieldName,
                                table.Table, (Act.Framework.Database.FieldDataType)
                                Enum.Parse(typeof(Act.Framework.Database.FieldDataType),
                                    tf.FieldType.ToString()));
                        }

                        // Calculated fields and phone fields are neither given attributes nor
                        // saved: only the descriptor built above is left for them.
                        if (!tf.IsCalculated && tf.FieldType != CustomFieldType.Phone)
                        {
                            fd.AllowEmpty = tf.IsAllowBlank;
                            fd.IsTracked = tf.IsTracked;

                            // Date, time, number and annual event fields always get the schema
                            // default value.
                            switch (fd.FieldDataType)
                            {
                                case FieldDataType.Date:
                                case FieldDataType.DateTime:
                                case FieldDataType.Time:
                                case FieldDataType.Number:
                                case FieldDataType.AnnualEvent:

                                    fd.Attributes[FieldProperty.DefaultValue] =
                                        new DefaultValueAttribute(tf.DefaultValue);

                                    break;
                                default:
                                    break;
                            }

                            // For other types outside the excluded list, the default is replaced
                            // only when the descriptor already carries a default value attribute.
                            switch (fd.FieldDataType)
                            {
                                case FieldDataType.Picture:
                                case FieldDataType.Memo:
                                case FieldDataType.Currency:
                                case FieldDataType.Decimal:
                                case FieldDataType.Url:
                                case FieldDataType.Email:
                                case FieldDataType.Address:
                                case FieldDataType.Binary:
                                    break;
                                default:

                                    if (fd.Attributes.Contains(FieldProperty.DefaultValue))
                                        fd.Attributes[FieldProperty.DefaultValue] =
                                            new DefaultValueAttribute(tf.DefaultValue);

                                    break;
                            }

                            // Currency and decimal fields take left and right precision from the
                            // schema, while the types listed next keep their length as it is.
                            switch (fd.FieldDataType)
                            {
                                case FieldDataType.Currency:
                                case FieldDataType.Decimal:

                                    fd.Attributes[FieldProperty.Precision] =
                                        new DecimalPrecisionAttribute(tf.LeftPrecision, tf.RightPrecision);

                                    break;
                                case FieldDataType.YesNo:
                                case FieldDataType.Picture:
                                case FieldDataType.Memo:
                                case FieldDataType.Url:
                                case FieldDataType.Email:
                                case FieldDataType.Address:
                                case FieldDataType.Binary:
                                    break;
                                default:

                                    // Length is set only for a positive schema length and only
                                    // when the descriptor already has a length attribute; a length
                                    // of 0 keeps the descriptor's own length.
                                    if (tf.Length > 0 && fd.Attributes.Contains(FieldProperty.Length))
                                        fd.Attributes[FieldProperty.Length] = new LengthAttribute(tf.Length);

                                    break;
                            }

                            if (tf.IsLinkedDropdown)
                            {
                                // The picklist is found by name, which relies on the picklists
                                // imported earlier in this method.
                                PickList pickList = actFwk.PickLists.GetPickListByName(tf.LinkedDropdown);

                                fd.Attributes[FieldProperty.PickList] =
                                    new PickListAttribute(pickList, tf.IsLimitedToList,
                                        tf.IsAllowMultiSelect, tf.IsTypeAhead, tf.IsDescriptionVisible);
                            }

                            // Relationship fields reach this point only on custom tables, and they
                            // are never saved.
                            try
                            {
                                if (tf.FieldType != CustomFieldType.Relationship)
                                    actFwk.Fields.Save(fd);
                            }
                            catch (Exception exc)
                            {
                                // A duplicate-name error is detected by matching the localized
                                // messages against the lower-cased exception text. Any other save
                                // error ends the import.
                                if (!exc.Message.ToLower().Contains(Strings.ManageField_SubmitFieldBtn_A_field_with_this_name_already_exists_)
                                    && !exc.Message.ToLower().Contains(Strings.ManageField_SubmitFieldBtn_identical_name_within_the_same_database_))
                                    throw exc;
                            }

                            // Clearing the descriptor means no field settings carry over into the
                            // next loop pass.
                            fd = null;
                        }
                    }

                    ((TableManager)Session[WebConstants.VAR_TABLEMANAGER]).ReloadTables();
                    ((TableManager)Session[WebConstants.VAR_TABLEMANAGER]).ReloadBaseEntityFields();
                }

                // Notifications resume only after every table is done, and the refresh lets the
                // base entity field reload see the new fields.
                actFwk.Fields.ResumeSchemaChangeNotification();
                actFwk.Fields.RefreshSchema();
                tableManager.ReloadBaseEntityFields();

                // Layouts are written as files into the folder that GetLayoutsFolder returns,
                // after every table and field exists.
                if (ckbImportActLayouts.Checked)
                {
                    string activeLayoutFolder = ValroTix.Shared.ActHelper.GetLayoutsFolder();

                    foreach (ActLayout activeLayout in s.ActLayouts)
                    {
                        // The layout name from the schema is joined onto the layouts folder. A
                        // rooted or ".." name can resolve elsewhere, so it is checked on the next
                        // step.
                        String layoutPath = Path.Combine(activeLayoutFolder, activeLayout.LayoutName);

                        // Layouts are only written into the layouts folder
                        if (!IsInsideFolder(activeLayoutFolder, layoutPath))
                            continue;

                        String encodedData =
                            LayoutExportManager.EncodeLayoutForImport(tableManager, activeLayout.LayoutType,
                                activeLayout.LayoutData);
                        // File.WriteAllText replaces a layout file of the same name, and the text
                        // is written as UTF-8.
                        File.WriteAllText(layoutPath, encodedData,
                            Encoding.UTF8);
                    }
                }

                // The finished flag is set only when every step succeeds, and it makes the next
                // timer poll save the table schema.
                schemaImportFinished = true;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is sent to the client by the next
                // timer poll.
                importError = ex.ToString();
            }
            finally
            {
                // The running flag is cleared first, so the client stops waiting even if unlocking
                // throws.
                isImportingSchemaRightNow = false;
                actFwk.Database.UnlockDatabase();
                // Notifications are resumed and the schema refreshed again here, so both also
                // happen after a failure.
                actFwk.Fields.ResumeSchemaChangeNotification();
                actFwk.Fields.RefreshSchema();
            }
        }

        // Returns whether the given path resolves to a location inside the given folder
        private static bool IsInsideFolder(string folder, string path)
        {
            // A single trailing separator is added so a sibling such as "C:\LayoutsOld" does not
            // pass as inside "C:\Layouts". An empty folder or path counts as the current
            // directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string pathFull = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);

            // The check is case-insensitive on resolved full paths: "C:\Layouts\a.cly" is inside
            // "C:\Layouts", while "C:\Layouts\..\x.cly" resolves to "C:\x.cly" and is not.
            return pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void log(String logToAdd)
        {
            // Each entry is the short date, ": ", the short time, a tab, the message and a
            // newline, appended to the shared log until the next timer poll takes it.
            importLog = importLog + DateTime.Now.ToShortDateString() + ": " + DateTime.Now.ToShortTimeString() + "\t" + logToAdd + Environment.NewLine;
        }

        /// <summary>
        /// Processes the timer that gives callback periodically notifying us of the progress
        /// for the schema import's work and updates the client-side controls 
        /// </summary>
        /// <param name="sender">WebControl that sent the request</param>
        /// <param name="e">Parameters of the callback</param>
        protected void timerCallback_Callback(object sender, CallbackEventArgs e)
        {
            // The reply is the running flag, table count, error text and new log lines joined by
            // "|". Booleans print as "True" or "False", for example "True|2||...". Error and log
            // text can contain "|" themselves.
            e.Result = isImportingSchemaRightNow + "|" +
                       numTables + "|" + importError + "|" + importLog;

            // The log is emptied after each poll, so every reply holds only the lines added since
            // the previous poll.
            importLog = "";

            // When the import has succeeded, the first poll that sees it saves the table manager
            // schema, and then clears the flag so this runs only once.
            if (schemaImportFinished == true)
            {
                tableManager.SaveSchema();

                try
                {
                    // Demo data is added only for the demo import, and any failure while adding it
                    // is ignored.
                    if (isImportingMortgages)
                        new DemoDataHelper(tableManager).AddDemoData();
                }
                catch
                {
                }

                schemaImportFinished = false;
            }
        }
    }
}
