/*
 * Lists the cascading dropdown pairs stored in one custom table's schema settings, and lets a
 * client callback delete one of them by its position. Each request first checks that the session
 * framework has a logged-on administrator and takes the table manager from the session. On the
 * first plain request, the page copies the "tn" query value into a hidden field, which later
 * postbacks and callbacks read back. LoadDropdowns turns the table's CascadingDropdownSettings
 * into a four-column DataTable and binds it to the grid. DeleteTableCallback_Callback removes the
 * setting at the posted index, saves the schema and returns any exception text to the client.
 */
using Act.Framework;
using Act.Framework.MutableEntities;
using Act.Web;
using Act.Web.Framework;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web.UI;
using ValroTix.Core;
using ValroTix.Lang;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    public class CascadingDDList : Act.Web.Framework.Page
    {
        #region Variables
        /// <summary>
        /// Session framework, assigned at the start of each Page_Load; a null or logged-off
        /// framework stops the request with an exception.
        /// </summary>
        private ActFramework actFramework;
        /// <summary>
        /// Taken from session state in Page_Load; LoadDropdowns and the delete callback both read
        /// the schema through it.
        /// </summary>
        private TableManager tableManager;
        #endregion

        #region Controls
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hdnTableName;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected ASPxCallback DeleteTableCallback;
        protected System.Web.UI.WebControls.HiddenField hdnSelectedField;
        protected ASPxRoundPanel pnlLoading;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spnLoading;
        protected ASPxRoundPanel pnlForm;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblError;
        protected ASPxRoundPanel pnlLinks;
        protected System.Web.UI.HtmlControls.HtmlAnchor lnkCreateParentLink;
        protected System.Web.UI.HtmlControls.HtmlAnchor lnkEditParentLink;
        protected System.Web.UI.HtmlControls.HtmlAnchor lnkDeleteParentLink;
        protected ASPxRoundPanel pnlTableDetails;
        protected ASPxGridView gridTables;
        #endregion

        #region Event Handlers

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // PreInit runs before controls are created, so the theme applies to every DevExpress
            // control on the page; a missing "Theme" entry yields null through the
            // null-conditional operator.
            ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["Theme"]?.ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            actFramework = ACTSessionManager.Framework;

            #region Verify that user is logged in and is an administrator
            // A null framework and a logged-off one produce the same exception and message.
            if (actFramework != null)
            {
                if (!actFramework.IsLoggedOn)
                    throw new Exception(Strings.WebHelper_ShowNotLoggedInPagePleaseLogin);
            }
            else
                throw new Exception(Strings.WebHelper_ShowNotLoggedInPagePleaseLogin);

            // If the session holds no table manager, this is null, and the first use in
            // LoadDropdowns throws; the catch there shows that message in lblError.
            tableManager = (TableManager)Session[WebConstants.VAR_TABLEMANAGER];

            if (!WebHelper.IsAdmin(actFramework, ACTSessionManager.Framework.LicenseManager))
                throw new Exception("Administrator rights are required.");
            #endregion

            // If this is neither a postback nor a callback, load values from request
            if (!Page.IsPostBack && !Page.IsCallback)
			{
                LoadLanguageStrings();
                // The hidden field posts back with the form, so later postbacks and callbacks read
                // the table name from it rather than from the query string.
                hdnTableName.Value = Request["tn"];
            }

            // Runs on every request, callbacks included, so the grid is rebuilt from the current
            // schema each time; after a delete, the next load shows one row fewer.
            LoadDropdowns();
        }
        #endregion

        #region CascadeEditor
        /// <summary>
        /// Loads languages for this form.
        /// </summary>
        private void LoadLanguageStrings()
        {
            // The culture is set before any Strings lookup, so the texts below resolve in the
            // selected language.
            LanguageSelector.GetInstance().SetCurrentCulture();

            // Default title of screen.
            Page.Title = Strings.ManageCascadingDropdownsForm_LoadLanguageStrings_Manage_Cascading_Dropdowns;

            spnLoading.InnerText = Strings.ParentTablesList_LoadStrings_Your_request_is_being_processed__Please_wait___;

            pnlForm.HeaderText = Strings.CascadeEditorForm_LoadStrings_Manage_Cascading_Dropdowns;
            pnlLinks.HeaderText = Strings.ManageCascadingDropdownsForm_LoadLanguageStrings_Configure_Cascading_Dropdowns;

            lnkCreateParentLink.InnerText = Strings.ManageCascadingDropdownsForm_LoadLanguageStrings_Add_cascading_dropdown;
            lnkEditParentLink.InnerText = Strings.ManageCascadingDropdownsForm_LoadLanguageStrings_Edit_cascading_dropdown;
            lnkDeleteParentLink.InnerText = Strings.ManageCascadingDropdownsForm_LoadLanguageStrings_Delete_cascading_dropdown;

            // Second group title: CascadeDropdowns
            pnlTableDetails.HeaderText = Strings.CascadeEditorForm_LoadStrings_Cascading_dropdowns;
        }
        #endregion

        #region Web Methods

        /// <summary>
        /// Callback event handler for Delete Cascade request.
        /// </summary>
        protected void DeleteTableCallback_Callback(object source, CallbackEventArgs e)
        {
            // An empty result tells the client the call succeeded; on failure it holds the
            // exception text from the catch below.
            e.Result = "";

            try
            {
                // An empty parameter does nothing and still reports success.
                if (e.Parameter == "")
                    return;

                // The index follows the order of CascadingDropdownSettings, which is also the row
                // order LoadDropdowns builds. For example, "1" removes the second setting.
                // Non-numeric or out-of-range values throw and are returned as text.
                int index = int.Parse(e.Parameter);

                // Get schema settings for this table
                TableSchemaSettings tss = (TableSchemaSettings)tableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);
                CascadingDropdownSettings cds = tss.CascadingDropdownSettings[index];
                // The entry is fetched by position, then removed by reference.
                tss.CascadingDropdownSettings.Remove(cds);

                // Without this save, the removal would exist only in the in-memory schema.
                tableManager.SaveSchema();

                e.Result = "";
            }
            catch (Exception ex)
            {
                e.Result = ex.ToString();
            }
        }
        #endregion

        #region Protected Methods

        protected void LoadDropdowns()
        {
            ValroTix.Core.CustomTable ct = null;

            try
            {
                #region Parent Tables

                // Get the CustomTable referenced
                string sTableName = hdnTableName.Value;
                // Matches the table name exactly, case included, and takes the first hit; no match
                // throws below and ends in lblError.
                ct = tableManager.CustomTables.FirstOrDefault(x => x.Table.Name == sTableName);

                if (ct == null)
                    throw new Exception(Strings.ManageCascadingDropdownsForm_LoadDropdowns_Table_not_found__ + sTableName);

                // Get schema settings for this parent table
                DataTable dt = null;
                TableSchemaSettings tss = (TableSchemaSettings)tableManager.Schema.GetSchemaSettingsByTableName(hdnTableName.Value);
                // A table with no settings gets an empty entry added to the in-memory schema; it
                // is written only if a later delete callback saves, and here it yields a grid with
                // no rows.
                if (tss == null)
                {
                    tss = new TableSchemaSettings();
                    tss.TableName = hdnTableName.Value;
                    tss.TableDisplayName = hdnTableName.Value;
                    tableManager.Schema.TableSchemaSettings.Add(tss);
                }

                dt = null;
                dt = new DataTable();
                // These localized strings are used as column names, row indexers, KeyFieldName and
                // column FieldNames, so all of those uses must stay identical.
                dt.Columns.Add(Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field);
                dt.Columns.Add(Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field);
                dt.Columns.Add(Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field_Alias);
                dt.Columns.Add(Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field_Alias);

                foreach (CascadingDropdownSettings cds in tss.CascadingDropdownSettings)
                {
                    DataRow parent = dt.NewRow();

                    #region Source Field
                    // Compares the column name to the alias ignoring case. For example, an alias
                    // "ABC" matches column "abc" and shows that field's DisplayName; with no
                    // match, the raw alias is shown.
                    MutableEntityFieldDescriptor fd = ct.CustomFields.FirstOrDefault(x => x.ColumnName.ToLower() == cds.SourceFieldAlias.ToLower());
                    if (fd != null)
                        parent[Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field] = fd.DisplayName;
                    else
                        parent[Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field] = cds.SourceFieldAlias;
                    #endregion

                    #region Target Field
                    fd = ct.CustomFields.FirstOrDefault(x => x.ColumnName.ToLower() == cds.TargetFieldAlias.ToLower());
                    if (fd != null)
                        parent[Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field] = fd.DisplayName;
                    else
                        parent[Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field] = cds.TargetFieldAlias;
                    #endregion

                    #region Alias columns
                    // The raw aliases are kept in their own columns, so each row still carries the
                    // stored values even when display names were substituted.
                    parent[Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field_Alias] = cds.SourceFieldAlias;
                    parent[Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field_Alias] = cds.TargetFieldAlias;
                    #endregion

                    dt.Rows.Add(parent);
                }

                // Automatic columns are turned off so only the four columns added below appear.
                gridTables.AutoGenerateColumns = false;
                gridTables.DataSource = dt;
                // Rows are keyed by the source alias value.
                gridTables.KeyFieldName = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field_Alias;
                gridTables.DataBind();

                // Adding columns
                gridTables.Columns.Clear();

                GridViewDataColumn c1 = new GridViewDataColumn();
                c1.Name = "";
                c1.FieldName = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field;
                c1.Caption = Strings.CascadeEditorForm_LoadStrings_Source_Field;
                c1.Visible = true;
                gridTables.Columns.Add(c1);

                GridViewDataColumn c2 = new GridViewDataColumn();
                c2.Name = "";
                c2.FieldName = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field;
                c2.Caption = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field;
                c2.Visible = true;
                gridTables.Columns.Add(c2);

                GridViewDataColumn c3 = new GridViewDataColumn();
                c3.Name = "";
                c3.FieldName = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field_Alias;
                c3.Caption = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Source_Field_Alias;
                // The alias columns stay in the grid's column set but are not rendered.
                c3.Visible = false;
                gridTables.Columns.Add(c3);

                GridViewDataColumn c4 = new GridViewDataColumn();
                c4.Name = "";
                c4.FieldName = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field_Alias;
                c4.Caption = Strings.ManageCascadingDropdownsForm_ReloadCascDropdowns_Target_Field_Alias;
                c4.Visible = false;
                gridTables.Columns.Add(c4);
                #endregion
            }
            catch (Exception ex)
			{
                // Any failure above, such as a missing table, is shown as text instead of
                // propagating, and the grid keeps whatever binding it had.
                lblError.InnerText = ex.Message;
			}
        }
        #endregion
    }
}
