/*
 * Builds a filter query over one custom table as a list of criteria lines kept in the session
 * under "QueryConfig", and shows those lines in a batch-editing grid that can be reordered,
 * cleared, opened from file, saved and previewed. OnInit runs on every request: it checks the
 * logon, starts a fresh query on the first request, rebinds the grid to the session list and loads
 * the preview grid control when the table exists. Each button handler and the callback read the
 * session object again, change its line list, store it back and rebind. Opening, saving and
 * previewing convert between the grid's QueryLineItem2 rows, which hold the operator as a string,
 * and the shared QueryLineItem, which holds a QueryOperator. Preview runs the lookup and keeps the
 * resulting DataSet in the session under "Lookup".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using DevExpress.Web;
using DevExpress.Web.Data;
// Web Client references
using Act.Framework;
using Act.Framework.SupplementalFiles;
using Act.Web.Framework;
using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Utilities;
using ValroTix.Web.Shared;
using ValroTix.Web.Controls.Controls;
using ValroTix.Lang;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public partial class QueryEditor : Act.Web.Framework.Page
    {
        /// <summary>
        /// Taken from the session in OnInit; when it is missing, OnInit throws after the grid has
        /// been bound.
        /// </summary>
        private TableManager _TableManager;
        private ActFramework framework;
        /// <summary>
        /// Working copy of the session query, read again from the session in OnInit on every
        /// request.
        /// </summary>
        private WebQueryConfig QueryConfig;
        /// <summary>
        /// Comes from the TableName request value on every request, separately from the table named
        /// inside the session query.
        /// </summary>
        private string strTableName = "";
        /// <summary>
        /// Created only when the requested table is found among the custom tables.
        /// </summary>
        private BRADEVIOGridView grid2;
        private LookupEngine lookup;


        #region "Page Event Handlers"

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Set in PreInit so the theme applies before the DevExpress controls are created; a
            // missing session entry yields null through the null-conditional call.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["BRADEVIOWebTheme"]?.ToString();
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            framework = (ActFramework)ACTSessionManager.Framework;
            // Runs before the logon check, so captions are localized even on a request that then
            // throws.
            SetStrings();

            if (framework == null || !framework.IsLoggedOn)
            {
                throw new Exception("The user is not logged on to the database.");
            }

            // Request's indexer looks through the query string, form, cookies and server
            // variables, and returns null when no value is found.
            strTableName = Request["TableName"];
            _TableManager = (TableManager)ACTSessionManager.ACTSession[WebConstants.VAR_TABLEMANAGER];
            lookup = new LookupEngine();
            // The lookup engine is only initialized with a table manager present; without one,
            // OnInit throws further down before Preview can use it.
            if (_TableManager != null)
            {
                lookup.Initialize((ActFramework)ACTSessionManager.Framework, _TableManager);
            }

            // The handler is wired on every request, as the grid binds on every request. The grid
            // settings run only on the first request. Each first request also starts an empty
            // query in the session, so reopening the page discards the previous query.
            gridCriteria.CustomUnboundColumnData += new DevExpress.Web.ASPxGridViewColumnDataEventHandler(GridQueryEditor_CustomUnboundColumnData);
            if (!IsPostBack)
            {
                // With the row cache off, the grid takes its rows from the bound list, which is
                // why the list is bound again on every request below.
                gridCriteria.EnableRowsCache = false;
                FillOperatorItems();
                gridCriteria.SettingsEditing.Mode = GridViewEditingMode.Batch;
                gridCriteria.SettingsBehavior.AllowSort = false;

                QueryConfig = new WebQueryConfig();
                QueryConfig.TableName = strTableName;
                WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig", QueryConfig);
                // Keeps the table name in a hidden field so the client side can read it; opening a
                // file overwrites it with the file's table.
                hdnTableName.Value = strTableName;
            }

            QueryConfig = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;
            // Rows are keyed by their Guid ID, which grid_OnRowUpdating parses back from e.Keys to
            // find the edited item.
            gridCriteria.KeyFieldName = "ID";
            gridCriteria.DataSource = QueryConfig.QueryLineItems;
            gridCriteria.DataBind();

            if (_TableManager == null)
            {
                throw new Exception(Strings.LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__database__Please_log_in_and_try_again_);
            }

            // Both names are lowercased, so the match ignores case; for example, a request for
            // "Tickets" finds a table named "tickets".
            CustomTable ct =
                _TableManager.CustomTables.Where(x => x.Table.Name.ToLower() == strTableName.ToLower()).FirstOrDefault();
            if (ct != null)
            {
                // The user control is loaded and added again on every request, which keeps it in
                // the control tree so its postback state and events keep working.
                grid2 = (BRADEVIOGridView)Page.LoadControl("../Controls/BRADEVIOGridView.ascx");
                grid2.sTableName = QueryConfig.TableName;
                grid2.GridType = GridLinkType.Query;
                PlaceHolder1.Controls.Add(grid2);
            }
            else
            {
                string noRecordFound = Strings.EditRecord_Page_Load_alert__The_selected_record_was_not_found_in_the_database__It_may_have_already_been_deleted_____window_close___;
                // JavaScriptStringEncode escapes quotes and line breaks, so the localized text can
                // sit inside the single-quoted JavaScript literal.
                string noRecordFoundScript = "window.parent.showAlert('" +
                       System.Web.HttpUtility.JavaScriptStringEncode(noRecordFound) + "');";
                System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page),
                    Strings.EditRecord_Page_Load_alert_Record_not_found__message,
                    noRecordFoundScript, true);
            }
        }

        private void GridQueryEditor_CustomUnboundColumnData(object sender, ASPxGridViewColumnDataEventArgs e)
        {
            // Fills the unbound column at visible position 2 with the string form of the row's
            // Operator field, which the Operator caption in SetStrings labels as Columns[2]; this
            // depends on the grid's column order.
            if (e.Column.VisibleIndex == 2)
            {
                e.Value = e.GetListSourceFieldValue("Operator").ToString();
            }
        }
        #endregion

        private void SetStrings()
        {
            // The culture is set first so that every Strings lookup below returns text in the
            // selected language.
            LanguageSelector.GetInstance().SetCurrentCulture();
            btnNew.ToolTip = (Strings.CAPTION_NEW);
            btnOpen.ToolTip = (Strings.CAPTION_OPEN);
            btnSave.ToolTip = (Strings.CAPTION_SAVE);
            tabControl.TabPages[0].Text = (Strings.CAPTION_Query);
            tabControl.TabPages[1].Text = (Strings.CAPTION_Preview);
            // These indexes follow the column order of gridCriteria in the page markup, and so
            // does the check in grid_OnCellEditorInitialize.
            gridCriteria.Columns[1].Caption = (Strings.AppendFieldForm_LoadStrings_Field_Name);
            gridCriteria.Columns[2].Caption = (Strings.AddQueryFieldForm_AddQueryFieldForm_Load_Operator_);
            gridCriteria.Columns[3].Caption = (Strings.AppendFieldForm_LoadStrings_Value);
            // Only the opening "<u>" tag is stripped from these captions.
            btnAdd.Text = (Strings.CAPTION_ADD.Replace("<u>", ""));
            btnEdit.Text = (Strings.CAPTION_Edit.Replace("<u>", ""));
            btnMoveUp.Text = (Strings.CAPTION_MoveUp.Replace("<u>", ""));
            btnMoveDown.Text = (Strings.CAPTION_MoveDown.Replace("<u>", ""));
            btnRemove.Text = (Strings.CAPTION_Remove.Replace("<u>", ""));
            btnRemoveAll.Text = (Strings.CAPTION_RemoveAll);
            btnPreview.Text = (Strings.CAPTION_Preview);
            btnSave.Text = (Strings.CAPTION_SAVE);
            btnClose.Text = (Strings.WCAPTION_Close);
            Title = Strings.QueryEditorForm_QueryEditorForm_Load_Query_Editor;
        }

        /// <summary>
        /// Empty, because all setup is done in OnInit, before this event.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        { }

        protected void grid_OnCellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
        {
            // Editors on a new row keep their default state, so every column can be filled in.
            if (gridCriteria.IsNewRowEditing)
            {
                return;
            }

            // On existing rows only columns 0, 4 and 5 stay editable; columns 1 to 3, captioned
            // field name, operator and value, are made read-only and disabled.
            if (e.Column.Index == 0 || e.Column.Index == 4 || e.Column.Index == 5)
            {
                e.Editor.Enabled = true;
                return;
            }

            e.Editor.ReadOnly = true;
            e.Editor.Enabled = false;
        }

        protected void grid_OnRowUpdating(object sender, ASPxDataUpdatingEventArgs e)
        {
            QueryConfig = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;
            // Finds the session item by the Guid key that was set as KeyFieldName in OnInit.
            QueryLineItem2 editedItem = QueryConfig.QueryLineItems.FirstOrDefault(x => x.ID == Guid.Parse(e.Keys[0].ToString()));
            // Each of the six fields is overwritten; a missing new value becomes null through the
            // null-conditional call.
            editedItem.LBracket = e.NewValues["LBracket"]?.ToString();
            editedItem.FieldName = e.NewValues["FieldName"]?.ToString();
            editedItem.Value = e.NewValues["Value"]?.ToString();
            editedItem.OperatorObject = e.NewValues["Operator"]?.ToString();
            editedItem.RBracket = e.NewValues["RBracket"]?.ToString();
            editedItem.AndOr = e.NewValues["AndOr"]?.ToString();
            gridCriteria.CancelEdit();
            gridCriteria.DataBind();

            // Cancelling tells the grid not to write the row to its data source itself, because
            // the session list was already updated by hand above.
            e.Cancel = true;
        }

        protected void OpenFileCallback_Callback(object sender, CallbackEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Parameter))
            {
                return;
            }

            // The parameter has the form "action|path", for example "open|Sales.txt" or
            // "save|Sales".
            string[] args = e.Parameter.Split(new char[] { '|' });

            if (args[0] == "open")
            {
                string filePath = args[1];
                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                filePath = WebHelper.RemoveTemplateFilesFolderFromPath(filePath);
                string queryFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(framework, SupplementalType.query));
                // The client path is made relative to the query supplemental folder, and the
                // request is dropped without a message when the combined path leads outside that
                // folder.
                filePath = Path.Combine(queryFolder, filePath);
                if (!IsInsideFolder(queryFolder, filePath))
                {
                    return;
                }

                // LoadConfig returns an object, which is cast to the shared query type.
                ValroTix.Shared.QueryConfig config = (ValroTix.Shared.QueryConfig)new QueryConfigManager().LoadConfig(filePath);

                // Opening replaces the whole session query, including its table name, with a fresh
                // one built from the file.
                QueryConfig = new WebQueryConfig();
                QueryConfig.TableName = config.TableName;
                hdnTableName.Value = QueryConfig.TableName;

                foreach (ValroTix.Shared.QueryLineItem item in config.QueryLineItems)
                {
                    QueryLineItem2 newlineitem = new QueryLineItem2();
                    newlineitem.FieldName = item.FieldName;
                    newlineitem.LBracket = item.LBracket;
                    // The operator is kept as text here, and Save and Preview turn it back with
                    // QueryOperator.FromString, so the two formats must stay compatible.
                    newlineitem.OperatorObject = item.OperatorObject.ToString();
                    newlineitem.RBracket = item.RBracket;
                    newlineitem.AndOr = item.AndOr;
                    newlineitem.Value = item.Value;
                    QueryConfig.QueryLineItems.Add(newlineitem);
                }

                WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig", QueryConfig);
                gridCriteria.KeyFieldName = "ID";
                gridCriteria.DataSource = QueryConfig?.QueryLineItems;
                gridCriteria.DataBind();
            }
            else if (args[0] == "save")
            {
                string filePath = args[1];
                filePath = WebHelper.RemoveTemplateFilesFolderFromPath(filePath);

                // Any ".txt" ending, in any case, is removed first and ".txt" is added again
                // below; for example, "Sales.TXT" and "Sales" are both saved as "Sales.txt" in the
                // query folder.
                if (filePath.ToLower().EndsWith(".txt"))
                {
                    filePath = filePath.Substring(0, filePath.Length - ".txt".Length);
                }

                string queryFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(framework, SupplementalType.query));
                filePath = Path.Combine(queryFolder, filePath) + ".txt";
                if (!IsInsideFolder(queryFolder, filePath))
                {
                    return;
                }

                // Saves whatever query the session holds at this moment, including edits made
                // since the page was opened.
                WebQueryConfig configuration = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;
                ValroTix.Shared.QueryConfig newconfig = new ValroTix.Shared.QueryConfig();
                newconfig.TableName = configuration.TableName;

                foreach (QueryLineItem2 line in configuration.QueryLineItems)
                {
                    newconfig.QueryLineItems.Add(
                                                new ValroTix.Shared.QueryLineItem
                                                {
                                                    LBracket = line.LBracket,
                                                    FieldName = line.FieldName,
                                                    AndOr = line.AndOr,
                                                    RBracket = line.RBracket,
                                                    Value = line.Value,
                                                    OperatorObject = QueryOperator.FromString(line.OperatorObject)
                                                });
                }

                new QueryConfigManager().SaveConfig(newconfig, filePath);
            }
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // GetFullPath resolves "." and ".." segments, and an empty base folder falls back to
            // the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops a sibling folder from matching; without it, "C:\Q"
            // would accept "C:\QOld\a.txt".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(path);
            // The comparison ignores case; for example, base "C:\Q" and path "C:\Q\..\x.txt"
            // resolve to "C:\x.txt", which fails the check.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        protected void btnMoveUp_OnClick(object sender, EventArgs e)
        {
            WebQueryConfig configuration = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;

            // A FocusedRowIndex of -1 means no row has focus, so nothing moves, but the list is
            // still stored and the grid rebound.
            if (gridCriteria.FocusedRowIndex > -1)
            {
                int index = gridCriteria.FocusedRowIndex;
                if (index <= 0 || configuration.QueryLineItems.Count <= 1)
                {
                    return;
                }

                // Remove and reinsert one slot higher; for example, the item at index 2 of 4 ends
                // up at index 1, and the focus follows it.
                QueryLineItem2 item = configuration.QueryLineItems[index];
                configuration.QueryLineItems.RemoveAt(index);
                configuration.QueryLineItems.Insert(index - 1, item);
                gridCriteria.FocusedRowIndex = index - 1;
            }

            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig", configuration);
            gridCriteria.DataBind();
        }

        protected void btnMoveDown_OnClick(object sender, EventArgs e)
        {
            WebQueryConfig configuration = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;

            if (gridCriteria.FocusedRowIndex > -1)
            {
                int index = gridCriteria.FocusedRowIndex;
                // The last row cannot move down; for example, in a list of 3, index 2 returns at
                // once.
                if (configuration.QueryLineItems.Count <= 1 || index == configuration.QueryLineItems.Count - 1)
                {
                    return;
                }

                QueryLineItem2 item = configuration.QueryLineItems[index];
                configuration.QueryLineItems.RemoveAt(index);
                configuration.QueryLineItems.Insert(index + 1, item);
                gridCriteria.FocusedRowIndex = index + 1;
            }

            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig", configuration);
            gridCriteria.DataBind();
        }

        protected void btnDelete_OnClick(object sender, EventArgs e)
        {
            WebQueryConfig configuration = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;

            // Removes only the focused row; when no row has focus, the list is stored back
            // unchanged.
            if (gridCriteria.FocusedRowIndex > -1)
            {
                int index = gridCriteria.FocusedRowIndex;
                if (configuration.QueryLineItems[index] != null)
                {
                    configuration.QueryLineItems.RemoveAt(index);
                }
            }

            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig", configuration);
            gridCriteria.DataBind();
        }

        protected void btnDeleteAll_OnClick(object sender, EventArgs e)
        {
            WebQueryConfig configuration = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;
            // The list is emptied in place, because the grid is bound to this same list.
            configuration.QueryLineItems.Clear();
            // The same object is stored back, so the grid bound to its list sees the empty list
            // when it is rebound.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig", configuration);
            gridCriteria.DataBind();
        }

        protected void btnPreview_OnClick(object sender, EventArgs e)
        {
            WebQueryConfig sessionConfig = WebHelper.GetSessionVariable(ACTSessionManager.ACTSession, "QueryConfig") as WebQueryConfig;
            // Rebinds the grid to the session list before the preview query is built.
            gridCriteria.KeyFieldName = "ID";
            gridCriteria.DataSource = sessionConfig?.QueryLineItems;
            gridCriteria.DataBind();

            // Loads the user's saved lookup column settings for the request's table; when none are
            // saved, the table schema's default field settings are used instead.
            object columnSettings = new ColumnSettingsManager(strTableName, GridLinkType.Lookup,
                framework.CurrentDatabase, framework.CurrentUser.UserLogOn).LoadConfig();
            List<CustomizeColumnsObject> fieldschema = columnSettings != null ? ((GirdColumnPreferences)columnSettings).Columns : null;
            if (fieldschema == null)
            {
                fieldschema = ((TableManager)Session[WebConstants.VAR_TABLEMANAGER]).Schema.GetSchemaSettingsByTableName(strTableName).DefaultFieldSettings;
            }

            // Converts the grid rows to shared query items, the same way Save does, because the
            // lookup engine takes shared items.
            ValroTix.Shared.QueryConfig configuration = new ValroTix.Shared.QueryConfig();
            configuration.TableName = QueryConfig.TableName;

            foreach (QueryLineItem2 line in QueryConfig.QueryLineItems)
            {
                configuration.QueryLineItems.Add(
                                            new ValroTix.Shared.QueryLineItem
                                            {
                                                LBracket = line.LBracket,
                                                FieldName = line.FieldName,
                                                AndOr = line.AndOr,
                                                RBracket = line.RBracket,
                                                Value = line.Value,
                                                OperatorObject = QueryOperator.FromString(line.OperatorObject)
                                            });
            }

            DataSet lookupDataSet = null;
            try
            {
                // Query errors surface here, so a bad query is logged and reported to the user
                // instead of failing the request.
                lookupDataSet = lookup.LookupRecordsWithFilter(QueryConfig.TableName, configuration.QueryLineItems, fieldschema);
            }
            catch (Exception x)
            {
                Logger.GetInstance.Log(x.ToString(), LogLevel.Error);
                string message =
                    Strings.QueryEditorForm_btnPreview_Click_The_query_does_not_appear_to_be_valid__Please_edit_the_query_and_try_again_;
                // The message, with the exception text appended, is encoded for a JavaScript
                // string, and the Preview tab is not opened.
                System.Web.UI.ScriptManager.RegisterStartupScript(Page, Page.GetType(), "PreviewScript",
                    "<script type=\"text/javascript\">window.parent.showAlert('" +
                    HttpUtility.JavaScriptStringEncode(message + " - " + x.Message) + "');</script>", false);
                return;
            }

            // The result is kept in the session under "Lookup" before the preview tab is shown.
            WebHelper.AddOrSetSessionVariable(ACTSessionManager.ACTSession, "Lookup", lookupDataSet);
            tabControl.ActiveTabIndex = 1;
            // Both alert and refresh scripts use the key "PreviewScript" and carry their own
            // script tags, which is why the last argument is false.
            System.Web.UI.ScriptManager.RegisterStartupScript(Page, Page.GetType(), "PreviewScript",
                "<script type=\"text/javascript\">" + grid2.GetGridClientInstanceName() + ".Refresh();</script>", false);
        }
    }
}
