/*
 * Page that lets an administrator or manager delete the demo custom table and all its data. Every
 * request first pulls the TableManager from session and checks login and admin rights, throwing if
 * either fails. On the first plain request the page sets its localized texts and, if the demo
 * table is missing, warns with a browser alert. Clicking remove runs DemoDataHelper.RemoveDemoData
 * and reports success, or the exception's message, through another alert.
 */
using System;
using Act.Framework;
using Act.Web.Framework;
using ValroTix.Shared;
using ValroTix.Core;
using ValroTix.Export;
using ValroTix.Export.Handler;
using ValroTix.Lang;
using ValroTix.Web.Shared;
using Act.Web;
using Infragistics.Web.UI.GridControls;
using ValroTix.Logger;
using DevExpress.XtraEditors;
using System.Web.UI;
using System.Threading;
using System.Web;

namespace ValroTix.Web.Controls
{
    public partial class RemoveDemoData : Act.Web.Framework.Page
    {
        /// <summary>
        /// These static fields are shared by every request and user in the application domain,
        /// unlike the instance fields below, which are rebuilt on each request.
        /// </summary>
        private static int TableID = 0;
        private static DatabaseSchemaObject Schema = null;
        private static bool LoadDefaultOnly = true;
        private static string CustomError = "";
        private static string TableCreatedMessage = "";
        private static bool BackupExists = false;
        private ActFramework _actFw;
        private TableManager _tableManager;
        private bool _customError = false;

        #region temporary

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The theme is set in PreInit because it must be in place before controls are built.
            // When the session holds no theme, the null-conditional yields null instead of
            // throwing.
            DevExpress.Web.ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["SelectedTheme"]?.ToString();
        }


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Both cultures take the Act date culture, so text and dates formatted on this
            // request's thread follow the user's Act settings.
            System.Threading.Thread.CurrentThread.CurrentCulture = ACTSessionManager.CalendarInfo.ActivityFormatUtils.DateCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ACTSessionManager.CalendarInfo.ActivityFormatUtils.DateCulture;
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the postback checks, so the remove click handler also gets a loaded
            // _tableManager and an unauthorized user is stopped on every request.
            InitializeVariables();

            // Postbacks and callbacks skip relabelling and the missing-table warning, so the alert
            // appears only on the first load.
            if (IsPostBack)
                return;
            if (IsCallback)
                return;

            SetControls();
            btnClose.ClientSideEvents.Click += "";

            //If demo data does not exist we should let the user know
            DemoDataHelper helper = new DemoDataHelper(_tableManager);

            // This only warns; the remove button is still shown and can still be clicked.
            if (!helper.DoesDemoTableExist())
            {
                string sMessage;

                sMessage = Strings.ActPlugin_RemoveDemoData_Your_database_does_not_contain_a_table_called_Mortgage__Deleting_of_demo_data_has_been_cancelled_;
                // A unique key is used because RegisterStartupScript ignores a second script with
                // the same type and key. JavaScriptStringEncode keeps quotes in the localized text
                // from breaking the alert literal.
                this.ClientScript.RegisterStartupScript(this.GetType(), Act.Web.ASPxUtils.GenerateUniqueId(), string.Format("alert('{0}');", System.Web.HttpUtility.JavaScriptStringEncode(sMessage)), true);
            }
        }

        private void SetControls()
        {
            if (!IsPostBack)
            {
                // Called before any Strings lookup below, so every caption comes from the selected
                // language.
                LanguageSelector.GetInstance().SetCurrentCulture();
                ASPxRoundPanel2.HeaderText = Strings.ImportSchema_LoadStrings_Upload_Schema;
                lblConfirm.InnerText = Strings.ActPlugin_RemoveDemoData_The_Mortgage_custom_table_and_all_data_in_it_will_be_deleted__This_process_cannot_be_reversed_without_a_backup__Continue_;
                btnRemove.Text = Strings.WCAPTION_Remove;
                btnClose.Text = Strings.WCAPTION_Close;
            }
        }

        /// <summary>
        /// Checks run in order: session manager present, then Act logged on, then admin rights. The
        /// first two failures share one message.
        /// </summary>
        private void InitializeVariables()
        {
            {
                //
                // If there's a session, then use that right away
                //
                _tableManager = (TableManager)this.Session[WebConstants.VAR_TABLEMANAGER];                     
            }
            if (_tableManager == null)
            {
                throw new Exception(Strings.LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__database__Please_log_in_and_try_again_);
            }

            _actFw = _tableManager.ActFwk;
            if (_actFw == null || !_actFw.IsLoggedOn)
            {
                throw new Exception(Strings.LayoutList_Page_Load_Cannot_manage_custom_tables_while_not_logged_into_an_Act__database__Please_log_in_and_try_again_);
            }
            if (!WebHelper.IsAdmin(_actFw, ACTSessionManager.Framework.LicenseManager))
            {
                throw new Exception(Strings.ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_);
            }
        }

        protected void btnRemove_Click(object sender, EventArgs e)
        {
            string message;
            try
            {
                // A new helper is built for each click, since the page instance lives for one
                // request only.
                DemoDataHelper helper = new DemoDataHelper(_tableManager);
                helper.RemoveDemoData();

                message = Strings.ActPlugin_RemoveDemoData_Demo_data_has_been_removed_successfully_;
            }
            catch (Exception ex)
            {
                // Any failure is caught and its message shown in the alert instead of an error
                // page. The success text is used only if RemoveDemoData returns without throwing.
                message = ex.Message;
            }
            this.ClientScript.RegisterStartupScript(this.GetType(), Act.Web.ASPxUtils.GenerateUniqueId(), string.Format("alert('{0}');", System.Web.HttpUtility.JavaScriptStringEncode(message)), true);
        }

        private void AfterSchemaTaskExecute(IAsyncResult state)
        {
           
        }

    }
}
