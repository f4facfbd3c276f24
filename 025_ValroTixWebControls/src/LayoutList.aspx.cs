/*
 * Lists the saved layouts of one custom table and lets an administrator or manager mark one as
 * default or delete it. Page_Load checks the login and admin rights, then takes the TableManager
 * from session. On first load it copies the "tbl" query value into a hidden field. InternalRebind
 * rebuilds the grid from that table's schema settings on every request, callbacks included. The
 * two callbacks take a layout index from the client, change those same settings and persist them
 * with SaveSchema. The hidden table name is the state all three paths share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using DevExpress.Web;
using Act.Framework;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    public partial class LayoutList : Act.Web.Framework.Page
    {
        //
        // _Local Variables
        //
        private ActFramework m_ACTFramework = null;
        /// <summary>
        /// Filled from Session on each load; if it is absent, InternalRebind and the callbacks fail
        /// inside their try blocks and report the exception text instead of throwing out of the
        /// page.
        /// </summary>
        private TableManager m_TableManager = null;


        //
        // _Events
        //
        /// Set Theme Name
        protected void Page_PreInit(Object sender, EventArgs e)
        {
            // A missing ThemeName session entry gives a null theme name rather than an exception.
            DevExpress.Web.ASPxWebControl.GlobalTheme =
              this.ACTSessionManager.ACTSession["ThemeName"]?.ToString();
        }

        /// thePage_Load event processor
        protected void Page_Load(object sender, EventArgs e)
        {
            m_ACTFramework =
              this.ACTSessionManager.Framework;

            // Both checks throw, so a request that is not logged in or lacks admin rights never
            // reaches the table data.
            if (m_ACTFramework == null || !m_ACTFramework.IsLoggedOn)
            {
                throw new Exception(Strings
                  .LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__database__Please_log_in_and_try_again_);
            }

            if (!WebHelper.IsAdmin(m_ACTFramework,
                    m_ACTFramework.LicenseManager))
            {
                throw new Exception(Strings
                  .ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_);
            }

            m_TableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];

            // Postbacks and callbacks rely on hdnTableName already holding the value posted back
            // by the client; only the first request reads it from the query string.
            if ((Page.IsPostBack) || (Page.IsCallback))
            {
                InternalRebind();
            }
            else
            {
                InitializeForm();
                // Must be set before InternalRebind, which reads it; an absent or unknown name
                // fails the CustomTables lookup and the message goes to lblError.
                hdnTableName.Value = Page.Request["tbl"];
                InternalRebind();
            }
        }

        private void InitializeForm()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            hdnDeleteMessage.Value =
              Strings.DesignLayoutForm_lnkDeleteTable_Click_Do_you_really_wish_to_delete_the_layout__;
            spnLoading.InnerText =
              Strings.ParentTablesList_LoadStrings_Your_request_is_being_processed__Please_wait___;

            spnDownload.InnerText = Strings.LayoutList_LoadStrings_Download_Layout_Editor;
            lnkSetAsDefault.Text = Strings.LayoutList_LoadStrings_Set_As_Default;
            lnkDelete.InnerText = Strings.LayoutList_LoadStrings_Delete_Layout;
        }

        /// Rebind table list
        private void InternalRebind()
        {
            try
            {
                string sTableName = (string)hdnTableName.Value;

                // Make sure the table we're looking for exists in TableManager (not necessarily Act!)
                if (m_TableManager.CustomTables.FirstOrDefault(x => x.Table.Name == sTableName) == null)
                {
                    throw new Exception(Strings.ManageField_Validate_Table + sTableName);
                }

                // Get the table schema for this table
                TableSchemaSettings tableSettings = m_TableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);

                // With no stored settings yet, a blank entry named after the table is added to the
                // in-memory schema so the grid renders empty; it is persisted only when a later
                // callback calls SaveSchema.
                if (tableSettings == null)
                {
                    tableSettings = new TableSchemaSettings();
                    tableSettings.TableName = hdnTableName.Value;
                    tableSettings.TableDisplayName = hdnTableName.Value;
                    m_TableManager.Schema.TableSchemaSettings.Add(tableSettings);
                }

                DataTable dt = null;

                dt = new DataTable();
                dt.Columns.Add("Name");
                dt.Columns.Add("IsDefault");
                // Rows follow Layouts order, and the callbacks index Layouts directly with the
                // number they receive, so that number must match this order.
                foreach (CustomTableLayout layout in tableSettings.Layouts)
                {
                    DataRow row = dt.NewRow();
                    row["Name"] = layout.Name;
                    row["IsDefault"] = layout.IsDefault;
                    dt.Rows.Add(row);
                }

                // Actually load table columns 
                gridTables.AutoGenerateColumns = false;
                gridTables.DataSource = dt;
                gridTables.KeyFieldName = "Name";
                gridTables.DataBind();

                // Cleared and re-added on every rebind so the grid ends with exactly these two
                // columns.
                gridTables.Columns.Clear();

                DevExpress.Web.GridViewDataColumn columnZero = new DevExpress.Web.GridViewDataColumn();
                columnZero.Name = "";
                columnZero.FieldName = "Name";
                columnZero.Caption = Strings.DesignLayoutForm_ReloadLayouts_Layout_Name;
                columnZero.Visible = true;
                gridTables.Columns.Add(columnZero);

                DevExpress.Web.GridViewDataColumn columnFirst = new DevExpress.Web.GridViewDataColumn();
                columnFirst.Name = "";
                columnFirst.FieldName = "IsDefault";
                columnFirst.Caption = Strings.DesignLayoutForm_ReloadLayouts_Default_Layout;
                columnFirst.Visible = true;
                gridTables.Columns.Add(columnFirst);
            }
            catch (Exception ex)
            {
                lblError.InnerText = ex.Message;
            }
        }



        //  set as default layout 
        protected void SetAsDefaultCallback_Callback(object sender, CallbackEventArgs e)
        {
            // An empty result tells the client the call succeeded; an empty parameter returns here
            // with nothing changed.
            e.Result = "";

            try
            {

                if (e.Parameter == "")
                {
                    return;
                }

                // A non-numeric parameter or an index outside Layouts throws, and the exception
                // text is returned as the result; for example "2" with three layouts selects the
                // third.
                int indx = int.Parse(e.Parameter);

                // Not null when the table exists, because Page_Load ran InternalRebind for this
                // callback and added settings if they were missing; if the table lookup failed,
                // the null dereference is caught below.
                TableSchemaSettings tableSettings =
                  m_TableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);

                CustomTableLayout layout = tableSettings.Layouts[indx];

                // Clearing every flag first leaves exactly one default; for example, A (default),
                // B, C with index 2 ends with only C marked.
                foreach (CustomTableLayout tempLayout in tableSettings.Layouts)
                {
                    tempLayout.IsDefault = false;
                }

                layout.IsDefault = true;
                m_TableManager.SaveSchema();

            }
            catch (Exception ex)
            {
                e.Result = ex.ToString();
            }
        }

        //  DELETE LAYOUT 
        protected void DeleteTableCallback_Callback(object sender, CallbackEventArgs e)
        {
            e.Result = "";

            try
            {
                if (e.Parameter == "")
                {
                    return;
                }

                int indx = int.Parse(e.Parameter);

                TableSchemaSettings tableSettings =
                  m_TableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);

                CustomTableLayout layout =
                  tableSettings.Layouts[indx];

                // SaveSchema persists the whole schema, including any blank entry InternalRebind
                // added during this request.
                tableSettings.Layouts.Remove(layout);

                m_TableManager.SaveSchema();
                e.Result = "";
            }
            catch (Exception ex)
            {
                e.Result = ex.ToString();
            }
        }

    }
}
