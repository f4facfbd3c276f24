/*
 * Shows the parent-table links configured for one custom table in a grid, and deletes a link on a
 * grid callback. Page_Load checks that a project is open and that the user is an admin. On the
 * first request it keeps the TABLENAME query value in hdnTableName, so later postbacks and
 * callbacks use the same table. The grid is rebuilt from the TableManager's schema on every
 * request, and a delete removes a link from that same schema and saves it.
 */
using Act.Framework;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Shared;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    public partial class ParentTablesList : Act.Web.Framework.Page
    {
        /// <summary>
        /// Taken from the session manager on each load, then used for the logon and admin checks.
        /// </summary>
        ActFramework fw;
        /// <summary>
        /// Shared TableManager read from session state; both the grid fill and the delete callback
        /// read and change its Schema.
        /// </summary>
        TableManager tm;

        /// <summary>
        /// PreInit Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // A missing "DXTheme" entry gives null because of the null-conditional call.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ((HttpSessionState)((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).ACTSession)["DXTheme"]?.ToString();
        }

        /// <summary>
        /// Page Load Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            fw = (ActFramework)((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).Framework;

            // Any exception thrown here stops the page before the grid is built.
            if (fw == null || !fw.IsLoggedOn)
            {
                throw (new Exception(Strings.ThereIsNoOpenProject));
            }

            //load TableManager
            tm = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];

            // Only admins get past this point, so loadStrings, fillTableList and the callback all
            // run after the check.
            if (!WebHelper.IsAdmin(fw, ((ActFramework)((Act.Web.Framework.Core.SessionManager)this.ACTSessionManager).Framework).LicenseManager))
            {
                throw (new Exception(Strings.YouAreNotAllowedToViewThisPage));
            }

            // Runs only on the first GET; after that the hidden field keeps the table name.
            if (!Page.IsPostBack && !Page.IsCallback)
            {
                //load form's language strings
                loadStrings();

                //Get selected table
                hdnTableName.Value = Page.Request["TABLENAME"];
            }

            //display table's parent tables
            fillTableList();
        }

        /// <summary>
        /// Load language strings into form's controls
        /// </summary>
        private void loadStrings()
        {
            //load Language strings
            LanguageSelector ls = LanguageSelector.GetInstance();
            // The culture must be set before the Strings lookups below so they resolve in the
            // chosen language.
            ls.SetCurrentCulture();

            spnLoading.InnerText = Strings.ParentTablesList_LoadStrings_Your_request_is_being_processed__Please_wait___;
            pnlForm.HeaderText = Strings.ManageCustomTablesForm_LoadLanguageStrings_Manage_Custom_Tables;
            pnlLinks.HeaderText = Strings.ManageParentTablesForm_LoadLanguageStrings_Configure_Parent_Tables;
            lnkCreateParentLink.InnerText = Strings.ParentTablesList_LoadStrings_Create_Parent_Link;
            lnkEditParentLink.InnerText = Strings.ParentTablesList_LoadStrings_Edit_Parent_Link;
            lnkDeleteParentLink.InnerText = Strings.ParentTablesList_LoadStrings_Delete_Parent_Link;
            pnlTableDetails.HeaderText = Strings.ParentTablesList_LoadStrings_Configured_Parent_Tables;
        }

        /// <summary>
        /// Fill List of Parent Tables
        /// </summary>
        private void fillTableList()
        {
            try
            {
                string sTableName = hdnTableName.Value; 
                // The table must be one of the TableManager's custom tables; if not, the catch
                // block shows the message in lblError.
                if (tm.CustomTables.FirstOrDefault(x => x.Table.Name == sTableName) == null)
                {
                    throw new Exception("Table '" + sTableName);
                }

                TableSchemaSettings tblSettings = tm.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);
                // A table with no saved settings gets defaults named after itself, added to the
                // in-memory schema only; SaveSchema is called only from the delete callback.
                if (tblSettings == null)
                {
                    tblSettings = new TableSchemaSettings();
                    tblSettings.TableName = hdnTableName.Value;
                    tblSettings.TableDisplayName = hdnTableName.Value;

                    tm.Schema.TableSchemaSettings.Add(tblSettings);
                }

                DataTable dtTable = null;
                dtTable = new DataTable();
                // The localized captions also serve as the DataTable column names, the grid field
                // names and the key field.
                dtTable.Columns.Add(Strings.ManageParentTablesForm_ReloadParentLinks_Parent_Table);
                dtTable.Columns.Add(Strings.ManageParentTablesForm_ReloadParentLinks_Field_Name);

                DataRow dtRow;
                // Rows are added in ParentTables order, so grid row n shows ParentTables[n].
                foreach (ParentTableLinkSettings parentTableLink in tblSettings.ParentTables)
                {
                    dtRow = dtTable.NewRow();
                    dtRow[Strings.ManageParentTablesForm_ReloadParentLinks_Parent_Table] = parentTableLink.ParentTableName;
                    dtRow[Strings.ManageParentTablesForm_ReloadParentLinks_Field_Name] = parentTableLink.FieldName;

                    dtTable.Rows.Add(dtRow);
                }

                //bind to GridView
                gridTables.AutoGenerateColumns = false;
                gridTables.DataSource = dtTable;
                // The parent table name column is the row key.
                gridTables.KeyFieldName = Strings.ManageParentTablesForm_ReloadParentLinks_Parent_Table;
                gridTables.DataBind();

                // Any existing columns are cleared, then one data column is added for each
                // DataTable column, since AutoGenerateColumns is off.
                gridTables.Columns.Clear();

                DevExpress.Web.GridViewDataColumn dvColumn1 = new DevExpress.Web.GridViewDataColumn();
                dvColumn1.Name = "";
                dvColumn1.FieldName = Strings.ManageParentTablesForm_ReloadParentLinks_Parent_Table;
                dvColumn1.Caption = Strings.ManageParentTablesForm_ReloadParentLinks_Parent_Table;
                dvColumn1.Visible = true;
                gridTables.Columns.Add(dvColumn1);

                DevExpress.Web.GridViewDataColumn dvColumn2 = new DevExpress.Web.GridViewDataColumn();
                dvColumn2.Name = "";
                dvColumn2.FieldName = Strings.ManageParentTablesForm_ReloadParentLinks_Field_Name;
                dvColumn2.Caption = Strings.ManageParentTablesForm_ReloadParentLinks_Field_Name;
                dvColumn2.Visible = true;
                gridTables.Columns.Add(dvColumn2);
            }
            catch (Exception ex)
            {
                // Every failure in building the grid ends here and is shown on the page rather
                // than thrown.
                lblError.InnerText = ex.Message;
            }
        }

        /// <summary>
        /// Handles a delete request from the client; an empty e.Result means success, and any other
        /// text is the exception.
        /// </summary>
        protected void DeleteTableCallback_Callback(object source, DevExpress.Web.CallbackEventArgs e)
        {
            e.Result = "";
            try
            {
                // A "CANCEL" parameter removes nothing and returns the empty result.
                if (e.Parameter == "CANCEL")
                {
                    return;
                }

                // The parameter is a zero-based position, so "1" removes ParentTables[1], the
                // second grid row. Non-numeric or out-of-range values throw and are returned as
                // text.
                int iFieldPosition = int.Parse(e.Parameter);

                var ttts = tm.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);
                var tblSchemaToRemove = ttts.ParentTables[iFieldPosition];
                ttts.ParentTables.Remove(tblSchemaToRemove);

                // Writes the changed schema back to storage; without this the removal would stay
                // in memory only.
                tm.SaveSchema();

                e.Result = "";
            }
            catch (Exception ex)
            {
                // The full exception text, not only the message, is sent back to the client.
                e.Result = ex.ToString();
            }
        }
    }
}
