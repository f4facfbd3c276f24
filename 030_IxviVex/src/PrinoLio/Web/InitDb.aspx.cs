/*
 * Sets up the PrinoLio database through a PrinoLio business object built from the session's
 * framework. On the first load, Page_Load asks that object whether setup can run, and if not it
 * shows a message and disables the button. Postbacks skip that check. The button handler runs the
 * setup, reports the result in a browser alert and, on success, also registers a script that
 * closes the window.
 */
using System;
using System.Web;
using Act.Web.Framework.Core;
using Act.Framework;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Act.Framework.Configuration;

namespace PrinoLio.Web
{
    /// <summary>
    /// Setup page for the PrinoLio database: the first load checks whether setup can run, and the
    /// button performs it and closes the window on success.
    /// </summary>
    public class InitDb : Act.Web.Framework.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm Form1;
        protected Button btnSave;
        protected Image imgLogo;
        protected Label userMessage;
        protected ScriptManager MainScriptManager;
        protected ScriptManager ScriptManager1;

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Checked first so that an expired session produces an alert instead of failing on
                // the Framework access below.
                if (ACTSessionManager == null)
                    throw new Exception("Session for this page has timed out!");
                bool firstPageLoad = !this.Page.IsPostBack;

                // On postbacks the click handler does the work, and the button's state from the
                // first load is kept.
                if (firstPageLoad)
                {
                    PrinoLio prinoLioBo = new PrinoLio(ACTSessionManager.Framework);
                    if (prinoLioBo.canInitialiseDatabase())
                    {
                        userMessage.Text = "";
                        return;
                    }
                    userMessage.Text = "The database cannot be initialised.";
                    btnSave.Enabled = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are encoded as a JavaScript string, so quotes or
                // line breaks cannot break the alert script.
                ScriptManager.RegisterStartupScript(this, typeof(string), "Exception", String.Format("alert('{0}')", HttpUtility.JavaScriptStringEncode(ex.Message + ex.StackTrace)), true);
            }
        }

        public void btnSave_Click(Object sender, EventArgs e)
        {
            bool bPass = false;
            string sError = "";
            
            // Returns without running setup when any validator on the page has failed.
            if (!Page.IsValid)
                return;

            // save record
            btnSave.Enabled = false;
            try
            {
                PrinoLio prinoLioBo = new PrinoLio(ACTSessionManager.Framework);
                bPass = prinoLioBo.initialiseDatabase(out sError);
            }
            catch (Exception comEx)
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "Exception", "alert('" + "Exception, " + HttpUtility.JavaScriptStringEncode(PrinoLio.GetInnerException(comEx)) + "');", true);
            }
            finally
            {
                // The finally block re-enables the button whether setup passed, failed or threw.
                try
                {
                    btnSave.Enabled = true;
                }
                catch { }
            }

            // If initialiseDatabase threw, bPass stays false and sError stays empty. The "Error"
            // alert is then registered after the "Exception" alert, and because their keys differ
            // both alerts run.
            if (bPass)
            {
                // sError is appended even on success, so setup can pass notes back to the user
                // through it.
                ScriptManager.RegisterStartupScript(this, typeof(string), "Message", "alert('Database initialised. " + HttpUtility.JavaScriptStringEncode(sError) + "');", true);
                // This script uses its own type and key, so it does not replace the alert, and it
                // is registered after the alert.
                ScriptManager.RegisterStartupScript(this, typeof(Page), "clientScript", "window.close();", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "Error", "alert('Failed to initialize database, " + HttpUtility.JavaScriptStringEncode(sError) + ".');", true);
            }
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached to Load before the
        /// page raises it.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
