/*
 * Serves a list page whose body is a grid user control for the table named in the request.
 * Page_PreInit chooses the master page and theme, OnInit loads the grid into PlaceHolder1, and
 * Page_Load may send the visitor to the login page before setting the culture. Reload_Page
 * reinitializes that grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValroTix.Lang;
using ValroTix.Web.Shared;
using ValroTix.Web.Controls.Controls;

namespace ValroTix.Web.Controls
{
   public class ListView : Act.Web.Framework.Page
   {
      protected UpdatePanel UpdatePanel1;
      protected Button ctl00_pageContent_btnRefresh;
      protected PlaceHolder PlaceHolder1;

      #region Event Handlers
      protected void Page_PreInit(object a, EventArgs b)
      {
         string _ = Server.MapPath("../../Content/Devexpress/Material/devex_mat_host.master");
         // The master under Content is used when that file exists on disk, otherwise the one under
         // Soa.
         MasterPageFile = System.IO.File.Exists(_) ? "../../Content/Devexpress/Material/devex_mat_host.master" : "../../Soa/Devexpress/Material/devex_mat_host.master";
         DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["gwtheme"]?.ToString();
      }

      private bool IsSamePage(string sUrl, string sPath)
      {
         // Remove(0, 1) drops the leading "~", so "~/ListView.aspx" is matched as "/ListView.aspx"
         // inside the referrer.
         return sUrl.Contains(sPath.Remove(0, 1));
      }

      protected override void OnInit(EventArgs a)
      {
         base.OnInit(a);
         string sTableName = WebHelper.GetRequestVariable(Page, Constants.SELECTED_TABLE_NAME);
         // Loading the grid in OnInit on every request means it exists before postback events run.
         BRADEVIOGridView _ = (BRADEVIOGridView)Page.LoadControl("Controls/BRADEVIOGridView.ascx");
         _.sTableName = sTableName;
         _.GridType = GridLinkType.Table;
         PlaceHolder1.Controls.Add(_);
      }

      protected void Page_Load(object sender, EventArgs e)
      {
         string sHost = Request.Url.Host.ToLower();
         bool bMaterial = System.IO.File.Exists(Server.MapPath("../../Content/Devexpress/Material/devex_mat_host.master"));

         if (sHost == "host-a.example" || sHost == "host-b.example" || sHost == "host-c.example" || bMaterial)
         {
            string sUrlRef = Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : string.Empty;
            string sPath = Request.AppRelativeCurrentExecutionFilePath;

            // A direct visit has an empty referrer, so it holds no "/nc/" and does not match this
            // page. It is redirected unless a "query" parameter is present.
            if ((!sUrlRef.Contains("/nc/") || sUrlRef.Contains("?page=login")) &&
                !IsSamePage(sUrlRef, sPath) && Request.Params.GetValues("query") == null)
            {
               string sPage = sPath;
               if (Request.QueryString != null && Request.QueryString.Count > 0)
               {
                  sPage += "?" + Request.QueryString.ToString();
               }

               // The current path and query string go into ReturnUrl, and true ends the response
               // here.
               Response.Redirect("Lib/Login.aspx?t=Login&ReturnUrl=" + HttpUtility.UrlEncode(sPage), true);
               return;
            }
         }

         // The culture is only set when no redirect happened.
         LanguageSelector.GetInstance().SetCurrentCulture();
      }//end Page_Load

      public void Reload_Page(object a, EventArgs b)
      {
         // This relies on the grid added in OnInit being the first control in PlaceHolder1.
         BRADEVIOGridView oGrid = (BRADEVIOGridView)PlaceHolder1.Controls[0];
         oGrid.ReinitializeGrid();
      }
      #endregion
   } //end class ListView
} //end namespace ValroTix.Web.Controls
