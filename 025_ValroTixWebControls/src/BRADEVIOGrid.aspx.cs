/*
 * Hosts one grid user control that the request's GridType and Tablename values choose.
 * Page_PreInit sets the DevExpress global theme from the session before any controls are built.
 * OnInit makes sure a ScriptManager exists, then loads BRADEVIOGridView, configures it and puts it
 * into PlaceHolder1. Page_Load sets the current culture. Reload_Page assumes OnInit has already
 * added the grid as the placeholder's first child.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using ValroTix.Web.Shared;
using ValroTix.Web.Controls.Controls;
using ValroTix.Lang;

namespace ValroTix.Web.Controls
{
    public partial class BRADEVIOGrid : Act.Web.Framework.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Button ctl00_pageContent_btnRefresh;
        protected PlaceHolder PlaceHolder1;

        protected void Page_PreInit(Object sender, EventArgs e)
        {
            // ASPx Theme
            DevExpress.Web.ASPxWebControl.GlobalTheme = this.ACTSessionManager.ACTSession["DevExTheme"]?.ToString();
        }
        protected override void OnInit(EventArgs e)
        {
            BRADEVIOGridView newGrid;
            GridLinkType gridType;
            string sTableName;

            base.OnInit(e);

            // A page may hold only one ScriptManager, so one is added only when none exists yet.
            if (ScriptManager.GetCurrent(this.Page) == null)
            {
                this.form1.Controls.Add(new ScriptManager());
            }

            // Enum.Parse throws if the request value (GridType, as the web plug-in's tabs pass it) is missing or not a GridLinkType name.
            gridType = (GridLinkType)Enum.Parse(typeof(GridLinkType),WebHelper.GetRequestVariable(this, "GridType"));
            sTableName = (WebHelper.GetRequestVariable(this, "Tablename"));
            newGrid = (BRADEVIOGridView)LoadControl(@"Controls/BRADEVIOGridView.ascx");
            newGrid.sTableName = sTableName;
            newGrid.GridType = gridType;
            // The control is rebuilt on every request, postbacks included, so it is in the tree
            // before view state and postback events are handled.
            this.PlaceHolder1.Controls.Add(newGrid);
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            LanguageSelector languageSel = LanguageSelector.GetInstance();
            languageSel.SetCurrentCulture();
        }

        public void Reload_Page(object sender, EventArgs e)
        {
            // This cast works only while the grid stays the placeholder's first and only control.
            BRADEVIOGridView aGridView = (BRADEVIOGridView)this.PlaceHolder1.Controls[0];
            aGridView.ReinitializeGrid();
        }

    }
}
