/*
 * Drives a grid user control that shows one table's records, depending on whether it acts as
 * parent, child or dynamic grid. Page_Load reapplies the filter, group, summary and detail toggles
 * on every request from the posted form. ReinitializeGrid sets paging, header and buttons, records
 * a same-host referrer that btnBack_Click later redirects to, and binds data except for dynamic
 * grids. Client layouts and saved column choices are stored per database and user. Excel and CSV
 * exports run through the same cell handler, which turns check-box values into localized text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraPrinting;
using ValroTix.Core;
using ValroTix.Shared;
using ValroTix.Web.Shared;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOGridView : Act.Web.Framework.WebUserControl
    {
        protected void btnExportXLSX_Click(Object sender, EventArgs e)
        {
            XlsxExportOptionsEx exportOptions = null;

            exportOptions = new XlsxExportOptionsEx();
            exportOptions.ExportType = DevExpress.Export.ExportType.WYSIWYG;
            exportOptions.TextExportMode = TextExportMode.Text;

            // Removing before adding keeps exactly one RenderExportCell subscription on the
            // exporter, so repeated clicks on the same exporter instance do not write each check
            // cell more than once.
            exporter.RenderBrick -= this.RenderExportCell;
            exporter.RenderBrick += this.RenderExportCell;

            // The file name is the table name plus a localized suffix; the true argument asks for
            // the file to be sent as a download.
            exporter.WriteXlsxToResponse(sTableName + GetStringById(2418), true, exportOptions);
        }

        protected void btnExportCSV_Click(Object sender, EventArgs e)
        {
            CsvExportOptionsEx exportOptions = null;

            exportOptions = new CsvExportOptionsEx();
            exportOptions.ExportType = DevExpress.Export.ExportType.WYSIWYG;
            exportOptions.TextExportMode = TextExportMode.Text;

            exporter.RenderBrick -= this.RenderExportCell;
            exporter.RenderBrick += this.RenderExportCell;

            // Same pipeline as the Excel export, so both formats give check-box columns the same
            // localized text.
            exporter.WriteCsvToResponse(sTableName + GetStringById(2394), true, exportOptions);
        }

        /// <summary>
        /// Changes only data cells of check-box columns; headers and other columns keep the
        /// exporter's own text.
        /// </summary>
        private void RenderExportCell(object sender, ASPxGridViewExportRenderingEventArgs e)
        {
            if (!(e.Column is GridViewDataCheckColumn))
            {
                return;
            }

            if (e.RowType == GridViewRowType.Header)
            {
                return;
            }

            if (e.Value == null)
            {
                // A null value is printed with the same text as false.
                e.Text = (string)GetStringById(1554);
                return;
            }

            if (e.Value is bool)
            {
                e.Text = (string)(Convert.ToBoolean(e.Value) ? GetStringById(1280) : GetStringById(1554));
                return;
            }

            // Values that are neither null nor bool are lowercased and compared with a fixed
            // resource string; only an exact match gives the true text, and anything else gives
            // the false text.
            e.Text = (string)(e.Value.ToString().ToLower() == (string)GetStringById(18542) ? GetStringById(1280) : GetStringById(1554));
        }

        private void PopulateQueryList()
        {
            List<String> ListQuery;
            String[] arrQueryFiles;
            int i;
            String strFile;
            String strQueryName;
            QueryConfig config = null;

            // The framework has to be set first, because the queries folder path is read through
            // it.
            SetActFramework(actFramework);

            // Directory.GetFiles throws if the folder does not exist, so a missing queries folder
            // stops the whole method.
            arrQueryFiles = Directory.GetFiles((string)GetQueriesFolderPath());
            ListQuery = new List<string>();

            for (i = 0; i < arrQueryFiles.Length; i++)
            {
                strFile = arrQueryFiles[i];

                // Files without the expected ending, compared without regard to case, are skipped
                // before their config is loaded.
                if (!EndsWithIgnoreCase(strFile, GetStringById(18552)))
                {
                    continue;
                }

                strQueryName = Path.GetFileNameWithoutExtension(strFile);

                // A config that fails to load as null, or that has no table name, is skipped
                // instead of aborting the loop.
                config = (QueryConfig)LoadQueryConfig(new QueryConfigManager(), strFile);

                if (config != null && GetQueryTableName(config) != null)
                {
                    // Only queries for this grid's table are listed, for example a file named
                    // "Open Items" plus the suffix adds "Open Items" when its table name matches
                    // sTableName in any letter case.
                    if (string.Equals((string)GetQueryTableNameValue(config), sTableName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        ListQuery.Add(strQueryName);
                    }
                }
            }

            AddListEditItems(cbQuery.Items, ListQuery);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Built only on the first request, so postbacks keep the value already in the
                // field; a missing session entry adds nothing after the host.
                CurrentUrl.Value = Request.Url.Scheme + GetStringById(18566) + Request.Url.Host + Session[(string)GetStringById(18576)]?.ToString();
            }

            // Runs on postbacks too, because the grid settings follow the toggle values posted
            // with each request.
            ApplyGridSettings();
        }

        protected void Grid_ClientLayout(Object sender, ASPxClientLayoutArgs e)
        {
            string sPath;
            string sFileName;

            // The folder is per database and per user, under the ApplicationData folder of the
            // account running the site; a null current user adds nothing to the path.
            sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + GetStringById(456) +
                GetCurrentDatabase(actFramework) + GetStringById(518) + GetCurrentUser(actFramework)?.ToString();

            // One layout file per table and grid type, so parent and child grids of the same table
            // keep separate layouts.
            sFileName = sTableName + GetStringById(524) + GridType.ToString() + GetStringById(18594);

            // The folder is created on loading as well as saving, so the load branch can always
            // run.
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }

            sFileName = Path.Combine(sPath, sFileName);

            if (e.LayoutMode == ClientLayoutMode.Saving)
            {
                // Saving overwrites any earlier layout for this table and grid type.
                File.WriteAllText(sFileName, e.LayoutData);
                return;
            }

            if (e.LayoutMode == ClientLayoutMode.Loading)
            {
                // With no saved file the layout data is left as the grid supplied it.
                if (File.Exists(sFileName))
                {
                    e.LayoutData = File.ReadAllText(sFileName);
                }
            }
        }

        private void ApplyGridSettings()
        {
            Boolean bToggleFilter;
            Boolean bToggleChild;
            Boolean bToggleGroup;
            Boolean bToggleSummary;

            // Each feature is on only when its toggle posted the expected value, so a request that
            // did not post the toggles turns all four off.
            bToggleFilter = Request.Form[toggleFilter.UniqueID] == (string)GetStringById(10566);
            bToggleGroup = Request.Form[toggleGroup.UniqueID] == (string)GetStringById(10566);
            bToggleChild = Request.Form[toggleChild.UniqueID] == (string)GetStringById(10566);
            bToggleSummary = Request.Form[toggleSummary.UniqueID] == (string)GetStringById(10566);

            ASPxGridView1.Settings.ShowFilterRowMenu = bToggleFilter;
            ASPxGridView1.Settings.ShowFilterRow = bToggleFilter;
            ASPxGridView1.Settings.ShowHeaderFilterButton = bToggleFilter;
            ASPxGridView1.SettingsSearchPanel.Visible = bToggleFilter;
            ASPxGridView1.FilterEnabled = bToggleFilter;

            ASPxGridView1.Settings.ShowFooter = bToggleSummary;
            ASPxGridView1.Settings.ShowGroupFooter = bToggleSummary ? GridViewGroupFooterMode.VisibleAlways : GridViewGroupFooterMode.Hidden;

            // Clearing the filter and search text stops a hidden filter row or search panel from
            // still narrowing the rows.
            if (!ASPxGridView1.FilterEnabled)
            {
                ASPxGridView1.FilterExpression = "";
                ASPxGridView1.SearchPanelFilter = "";
            }

            if (bToggleFilter)
            {
                foreach (GridViewDataColumn dataCol in ASPxGridView1.DataColumns)
                {
                    dataCol.SettingsHeaderFilter.Mode = GridHeaderFilterMode.CheckedList;
                }
            }

            ASPxGridView1.Settings.ShowGroupPanel = bToggleGroup;

            // Turning grouping off removes every existing group, because the group panel that
            // could undo grouping is hidden.
            if (!bToggleGroup && ASPxGridView1.GroupCount > 0)
            {
                foreach (GridViewDataColumn dataCol in ASPxGridView1.DataColumns)
                {
                    dataCol.GroupIndex = -1;
                    dataCol.UnGroup();
                }
            }

            ASPxGridView1.SettingsDetail.ShowDetailRow = bToggleChild;

            // The column layout is refreshed only while the session has no entry for this table,
            // so later requests reuse what is stored.
            if (bToggleChild && Session[GetStringById(12746) + sTableName] == null)
            {
                RefreshColumnLayout();
            }
        }

        private void Placeholder()
        {
        }

        private void ApplyMenuLabels()
        {
            // The culture is applied first so every label below is read in the selected language.
            ApplyCurrentCulture(GetLanguageSelector());

            this.lblFilter.Text = (string)GetQuickFilterLabel();
            this.lblGroup.Text = (string)GetGroupLabel();
            this.lblSummary.Text = (string)GetSummaryLabel();

            btShowModal.Text = (string)GetAddLabel();

            this.btnDelete.Text = (string)GetDeleteLabel();

            this.btnCustomizeColumns.Text = (string)GetCustomizeColumnsCaption();

            this.lblEmailSubjectPrompt.Value = (string)GetEmailSubjectPrompt();

            this.lblQuery.Text = (string)GetQueryCaption();

            btnExport.Text = (string)GetExportLabel();

            // Menu items are set by position, so the order of items in the popup menu markup must
            // match these indexes.
            pmRowMenu.Items[0].Text = (string)GetGoToLabel();
            pmRowMenu.Items[0].Items[0].Text = (string)GetContactsLabel();
            pmRowMenu.Items[0].Items[1].Text = (string)GetCompaniesLabel();
            pmRowMenu.Items[0].Items[2].Text = (string)GetGroupsLabel();
            pmRowMenu.Items[0].Items[3].Text = (string)GetOpportunitiesLabel();

            pmRowMenu.Items[1].Text = (string)GetEditLabel();
            pmRowMenu.Items[1].Items[0].Text = (string)GetDuplicateLabel();
            pmRowMenu.Items[1].Items[1].Text = (string)GetReplaceFieldValuesLabel();
            pmRowMenu.Items[1].Items[2].Text = (string)GetCopyFieldValuesLabel();
            pmRowMenu.Items[1].Items[3].Text = (string)GetSwapFieldValuesLabel();
            pmRowMenu.Items[1].Items[4].Text = (string)GetAppendValueLabel();

            pmRowMenu.Items[2].Text = (string)GetReassignLinkedRecordsLabel();
            pmRowMenu.Items[2].Items[0].Text = (string)GetContactsLabel();
            pmRowMenu.Items[2].Items[1].Text = (string)GetCompaniesLabel();
            pmRowMenu.Items[2].Items[2].Text = (string)GetGroupsLabel();
            pmRowMenu.Items[2].Items[3].Text = (string)GetOpportunitiesLabel();

            pmRowMenu.Items[3].Text = (string)GetMergeToLabel();
            pmRowMenu.Items[3].Items[0].Text = (string)GetEmailLabel();
            pmRowMenu.Items[3].Items[1].Text = (string)GetWordLabel();
        }

        public void ReinitializeGrid()
        {
            string sReferrer;
            string sImage;

            // Only absolute http or https referrers from the same host are kept; others leave the
            // stored back address unchanged.
            if (Request.UrlReferrer != null && Request.UrlReferrer.IsAbsoluteUri &&
                (Request.UrlReferrer.Scheme == Uri.UriSchemeHttp || Request.UrlReferrer.Scheme == Uri.UriSchemeHttps) &&
                string.Equals(Request.UrlReferrer.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase))
            {
                sReferrer = Request.UrlReferrer?.ToString() ?? "";

                // Referrers containing a fixed resource string are not stored, so such pages do
                // not become the back target; btnBack_Click reads this session entry.
                if (!sReferrer.ToLower().Contains((string)GetStringById(18606)))
                {
                    Session[(string)GetStringById(18632)] = sReferrer;
                }
            }

            if (GridType == GridLinkType.Child || GridType == GridLinkType.Dynamic)
            {
                // Child and dynamic grids load 50 rows at a time as the user scrolls, with a
                // page-size selector that also offers all rows.
                ASPxGridView1.SettingsPager.Mode = GridViewPagerMode.EndlessPaging;
                ASPxGridView1.SettingsPager.PageSize = 50;
                ASPxGridView1.SettingsPager.Position = System.Web.UI.WebControls.PagerPosition.Top;
                ASPxGridView1.SettingsPager.PageSizeItemSettings.Visible = true;
                ASPxGridView1.SettingsPager.PageSizeItemSettings.ShowAllItem = true;

                lblTableName.Text = (string)GetTableDisplayName(tableSchemaSettings);

                // The icon is set only when the schema holds an encoded image; otherwise imgLogo
                // keeps its markup source.
                if (!string.IsNullOrEmpty((string)GetTableIconEncoded(tableSchemaSettings)))
                {
                    sImage = (string)GetStringById(5430) + GetTableIconEncoded(tableSchemaSettings);

                    imgLogo.Src = sImage;
                }
            }
            else
            {
                ASPxGridView1.SettingsPager.Mode = GridViewPagerMode.ShowPager;

                // Parent grids hide the back area, since only child and dynamic grids are reached
                // from another grid.
                backDiv.Visible = false;
            }

            if (GridType != GridLinkType.Parent)
            {
                btnAssign.Visible = false;
                // Non-parent grids hide the assign button and give the delete button a different
                // style value than parent grids.
                btnDelete.Style[(string)GetStringById(18666)] = (string)GetStringById(18704);
            }
            else
            {
                btnAssign.Visible = true;
                btnDelete.Style[(string)GetStringById(18666)] = (string)GetStringById(18694);
            }

            if (GridType == GridLinkType.Dynamic)
            {
                // Dynamic grids get their paging and header here but are not bound to data in this
                // method.
                return;
            }

            BindGridData();
        }

        public void btnSaveColumns_Click(Object sender, EventArgs e)
        {
            String sHost;
            List<CustomizeColumnsObject> ListColumns = null;

            sHost = Request.Url.Host.ToLower();

            // The column choices come from the session; when none are stored nothing is saved and
            // the page stays as it is.
            ListColumns = (List<CustomizeColumnsObject>)Session[(string)GetStringById(1506)];

            if (ListColumns == null)
            {
                return;
            }

            // Preferences are keyed by table, grid type, database and user logon, matching the
            // scope used for client layouts.
            ColumnSettingsManager columnSettingsManager = new ColumnSettingsManager(sTableName, GridType,
                (string)GetCurrentDatabase(actFramework), (string)GetUserLogOn(GetCurrentUser(actFramework)));

            GirdColumnPreferences girdColumnPreferences = new GirdColumnPreferences() { Columns = ListColumns };

            SaveColumnPreferences(columnSettingsManager, girdColumnPreferences);

            if (!sHost.EndsWith((string)GetStringById(18716)) && !sHost.EndsWith((string)GetStringById(18736)))
            {
                // Redirecting to the same URL reloads the page with the new columns; with true the
                // response ends here, so the return is not reached.
                Response.Redirect(HttpContext.Current.Request.Url.AbsoluteUri, true);
                return;
            }

            if (GridType == GridLinkType.Child)
            {
                // Both branches use the same script key, so only one of these scripts is
                // registered per request.
                ScriptManager.RegisterStartupScript(this, this.GetType(), (string)GetStringById(18762), (string)GetStringById(18788), true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), (string)GetStringById(18762), (string)GetStringById(18844), true);
            }
        }

        public void btnBack_Click(Object sender, EventArgs e)
        {
            // Nothing happens when the session holds no back address, for example after the session
            // expires or when the referrer was never stored.
            String mst = Session[(string)GetStringById(18632)]?.ToString();
            if (string.IsNullOrEmpty(mst))
            {
                return;
            }
            // With true the response ends right after the redirect.
            Response.Redirect(mst, true);
        }
    }
}
