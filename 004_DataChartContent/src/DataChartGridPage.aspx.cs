/*
 * Shows a DataSet cached in session as an Infragistics WebDataGrid and turns contact or user names
 * into links when the data carries a CONTACTID column. The session key is the dashComp query value
 * plus "cached_grid_ds". Page_Load binds the data on the first request, and Grid_ColumnSorted
 * re-sorts and rebinds it on postback. Both set boolDoesDataSetContainContactId before DataBind,
 * because Grid_InitializeRow reads that flag for every row the bind produces.
 */
namespace DataChartContent
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using Infragistics.Web.UI.GridControls;

    using Act.Web.Framework.Core;

    public class DataChartGridPage : PageBase
    {
        #region Form Controls
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected Infragistics.Web.UI.GridControls.WebDataGrid Grid;
        #endregion

        /// <summary>
        /// This is a plain instance field that is not kept between requests, so each path that
        /// binds the grid has to recompute it first; on a postback it starts as false.
        /// </summary>
        private bool boolDoesDataSetContainContactId;

        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                string cacheKeyName = Request.QueryString["dashComp"] + "cached_grid_ds";
                // here we actually use the cached data set to get the data to display
                DataSet ds = (DataSet)SessionManager.ACTSession[cacheKeyName];
                // ds is not null-checked here, so the session entry must already exist for this
                // dashComp value.
                if (ds.Tables[0].Columns.Contains("CONTACTID"))
                {
                    boolDoesDataSetContainContactId = true;
                }
                

                // Int32.Parse throws for a missing or non-numeric width or height, so the caller
                // must pass both as whole numbers, which become pixel units.
                int gridWidth = Int32.Parse(Request.QueryString["width"]);
                int gridHeight = Int32.Parse(Request.QueryString["height"]);
                Grid.Width = (Unit)gridWidth;
                Grid.Height = (Unit)gridHeight;
                Grid.Rows.Clear();
                Grid.DataSource = ds;
                Grid.DataBind();
            }
        }
        #endregion

        private void UltraWebGrid1_InitializeLayout(object sender, Infragistics.WebUI.UltraWebGrid.LayoutEventArgs e)
        {
            if (boolDoesDataSetContainContactId)
            {
                e.Layout.Bands[0].Columns.FromKey("CONTACTID").Hidden = true;
            }
        }

        private void UltraWebGrid1_InitializeRow(object sender, Infragistics.WebUI.UltraWebGrid.RowEventArgs e)
        {
                   
            string contactName = string.Empty;
            string contactIdString = string.Empty;
            Infragistics.WebUI.UltraWebGrid.UltraGridCell gridcell = null;
            if (boolDoesDataSetContainContactId)
            {
                if (e.Row.Cells.FromKey("CONTACTID").Value != null)
                {
                    contactIdString = (e.Row.Cells.FromKey("CONTACTID").Value).ToString();
                }
                if (e.Row.Cells.FromKey("Contact") != null)
                {
                    if (e.Row.Cells.FromKey("Contact").Value != null)
                    {
                        contactName = (e.Row.Cells.FromKey("Contact").Value).ToString();
                    }
                    gridcell = e.Row.Cells.FromKey("Contact");
                }
                else if (e.Row.Cells.FromKey("User Name") != null)
                {
                    if (e.Row.Cells.FromKey("User Name").Value != null)
                    {
                        contactName = (e.Row.Cells.FromKey("User Name").Value).ToString();
                    }
                    gridcell = e.Row.Cells.FromKey("User Name");
                }
                if (!contactName.Equals(string.Empty) && !contactIdString.Equals(string.Empty))
                {
                    string statusTextParm = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(contactName));
                    string contactIdParm = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(contactIdString));
                    //mousedown so can directly adds detail tab from here(mouseclick->itemchanged/mouseup->itemselected) 
                    gridcell.Value = "<a style=\"cursor:pointer;text-decoration:underline;\" onMouseover=\"window.status='" + statusTextParm + "';\" onMouseDown=\"parent.navigateToContact('" + contactIdParm + "');\">" + HttpUtility.HtmlEncode(contactName) + "</a>";
                }
            }
        }

        protected void Grid_InitializeRow(object sender, RowEventArgs e)
        {
            string contactname = string.Empty;
            string contactIdString = string.Empty;

            // Items arrive in column order and contactIdString carries across them, so a link is
            // built only if the CONTACTID column comes before the Contact or User Name column.
            // With CONTACTID=42 followed by Contact="Ann", the Contact item becomes an anchor
            // calling parent.navigateToContact('42'). In the reverse order, the id is still empty
            // when the name is seen and no link is made.
            foreach(GridRecordItem gri in e.Row.Items)
            {
                if (boolDoesDataSetContainContactId)
                {
                    if (gri.Column.Key.Equals("CONTACTID"))
                    {
                        contactIdString = gri.Value.ToString();
                        // The id column is hidden from view, but its value is still read here for
                        // each row.
                        gri.Column.Hidden = true;
                    }

                    if (gri.Column.Key.Equals("Contact"))
                    {
                        if (gri.Value != null)
                        {
                            contactname = gri.Value.ToString();
                        }
                    }
                    else if (gri.Column.Key.Equals("User Name"))
                    {
                        if (gri.Value != null)
                        {
                            contactname = gri.Value.ToString();
                        }
                    }
                    if (!contactname.Equals(string.Empty) && !contactIdString.Equals(string.Empty))
                    {
                        // Only the name column's item is rewritten, even though the name and id
                        // test runs for every item once both are known.
                        if (gri.Column.Key.Equals("Contact") || gri.Column.Key.Equals("User Name"))
                        {
                            // The name is first escaped for a single-quoted JavaScript literal and
                            // then for the double-quoted HTML attribute that holds it; the visible
                            // link text needs only HTML encoding.
                            string statusTextParm = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(contactname));
                            string contactIdParm = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(contactIdString));
                            //mousedown so can directly adds detail tab from here(mouseclick->itemchanged/mouseup->itemselected) 
                            gri.Text = "<a style=\"cursor:pointer;text-decoration:underline;\" onMouseover=\"window.status='" + statusTextParm + "';\" onMouseDown=\"parent.navigateToContact('" + contactIdParm + "');\">" + HttpUtility.HtmlEncode(contactname) + "</a>";
                        }
                    }
                }
            }
        
        }

        protected void Grid_ColumnSorted(object sender, SortingEventArgs e)
        {
            // Only the first sorted column is used, so a multi-column sort falls back to its
            // primary key.
            SortedColumnInfo sortColObj = e.SortedColumns[0];
            try
            {
                string cacheKeyName = Request.QueryString["dashComp"] + "cached_grid_ds";
                DataSet ds = (DataSet)SessionManager.ACTSession[cacheKeyName];
                if (ds != null && ds.Tables[0] != null)
                {
                    // This is recomputed here because the flag set in Page_Load is not kept past
                    // the first request.
                    boolDoesDataSetContainContactId = ds.Tables[0].Columns.Contains("CONTACTID");
                    if (sortColObj.SortDirection == Infragistics.Web.UI.SortDirection.Ascending)
                    {
                        // For a descending sort on a column keyed Amount, the view sort becomes
                        // "Amount desc".
                        ds.Tables[0].DefaultView.Sort = sortColObj.ColumnKey + " asc";
                    }
                    else
                    {
                        ds.Tables[0].DefaultView.Sort = sortColObj.ColumnKey + " desc";
                    }
                    // ToTable copies the rows in view order. Clearing and re-adding them rewrites
                    // the session-cached table itself, so the sorted order stays in session under
                    // the same dashComp key.
                    DataTable sortedDate = ds.Tables[0].DefaultView.ToTable();
                    ds.Tables[0].Rows.Clear();
                    foreach (DataRow dr in sortedDate.Rows)
                    {
                        ds.Tables[0].Rows.Add(dr.ItemArray);
                    }
                    Grid.Rows.Clear();
                    Grid.DataSource = ds;
                    Grid.DataBind();
                }
            }
            catch (Exception)
            {
                // Any failure in the sort path rebinds whatever the session holds under the same
                // key, without recomputing the contact flag.
                string cacheKeyName = Request.QueryString["dashComp"] + "cached_grid_ds";
                var ds = (DataSet)this.SessionManager.ACTSession[cacheKeyName];

                this.Grid.Rows.Clear();
                this.Grid.DataSource = ds;
                this.Grid.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeComponent();
        }

        /// <summary>
        /// This is called from OnInit, so the Load and grid event handlers are attached before
        /// Page_Load runs and before binding raises InitializeRow.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += Page_Load;

            Grid.InitializeRow += Grid_InitializeRow;
            Grid.ColumnSorted += new ColumnSortedHandler(Grid_ColumnSorted);
        }
    }
}
