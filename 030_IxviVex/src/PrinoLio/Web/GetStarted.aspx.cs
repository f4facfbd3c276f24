/*
 * Code-behind for a setup page that links the current user to an SMS account. On the first load it
 * fills a fixed region list and calls LoadPreferences, which gets the user's account settings from
 * the server (or builds new ones) and shows or hides panels for the trial, live and unassigned
 * states. LoadPreferences stores the settings in Session["account_settings"], the stored password
 * in Session["prinolioActPass"] and the loaded region in Session["regions"]. The save,
 * change-region and new-trial handlers read these entries back on later postbacks. Server calls go
 * through PrinoLio and are waited on synchronously with .Result, and errors are shown as a
 * JavaScript alert whose text passes through JsString.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Policy;
using System.Web.UI.WebControls.Expressions;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Net.Http.Formatting;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using Act.Framework.Contacts;

namespace PrinoLio.Web
{
    public partial class GetStarted : Act.Web.Framework.Page
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
        }

        /// <summary>
        /// OnInit attaches this method to Load. A null session manager is turned into an exception,
        /// so the user gets an alert instead of a page built without a session. Lists and
        /// preferences load only on the first request, because refilling them on postback would
        /// clear the region list and overwrite the email the user posted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (ACTSessionManager == null) throw new Exception("");

                if (!Page.IsPostBack)
                {
                    LoadLocations();
                    LoadPreferences();
                }
            }
            catch (Exception ex)
            {
                // The error text is JavaScript-encoded before it goes inside the single-quoted
                // alert literal, so quotes or line breaks in the message cannot end the string
                // early.
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "message", "alert('Error:" + JsString(PrinoLio.GetInnerException(ex)) + "');", true);
            }
        }

        /// <summary>
        /// Items.Add(string) makes each entry's value equal to its text. LoadPreferences relies on
        /// this when it selects the stored location with FindByValue. The empty first entry stands
        /// for no region chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadLocations()
        {
            // Clearing first keeps the entries from being added twice if this method runs again.
            location.Items.Clear();
            location.Items.Add("");
            location.Items.Add("Australia");
            location.Items.Add("United States & Canada");
            location.Items.Add("Europe - (Please contact Contoso Messaging to confirm if we support SMS in your country.) ");
            location.Items.Add("Other regions - Email us for instructions");
            location.Items.Add("AU");
            location.Items.Add("New Zealand");
            location.Items.Add("Other regions");
            location.Items.Add("United Kingdom");
            location.Items.Add("Asia");
        }

        /// <summary>
        /// Copies the email, region and password onto the session's settings, or onto fresh ones
        /// from NewAccount when the session holds none. It sends them with SavePreferences, stores
        /// the region locally and redirects to the SMS summary page. It returns at once if any page
        /// validator fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void btnSave_Click(Object sender, EventArgs e)
        {
            bool valid = this.Page.IsValid;

            if (!valid) return;

            AccountSettings account_settings = Session["account_settings"] as AccountSettings;

            try
            {
                PrinoLio sprinolio = new PrinoLio(ACTSessionManager.Framework);

                if (account_settings == null)
                    account_settings = sprinolio.NewAccount();

                if (account_settings != null)
                {
                    account_settings.email = email.Text;
                    account_settings.location = location.Text;
                    // TypedOrStored gets both the typed text and the session key where
                    // LoadPreferences left the loaded password, and picks between them.
                    account_settings.actPass = PrinoLio.TypedOrStored(actPass.Text, Session, "prinolioActPass");
                }

                // .Result blocks the request until the save finishes, and a failed save throws
                // here and lands in the catch below.
                string return_message = PrinoLio.SavePreferences(account_settings).Result;

                // The region is written locally only after the server save has returned, so a
                // failed save leaves the stored region as it was.
                sprinolio.SetMySMSRegion(account_settings.location);
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "message", "top.location.href = '" + JsString(return_message) + "';", true);
                Response.Redirect("~/webforms/management/smssummary.aspx");
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "message", "alert('Error:" + JsString(PrinoLio.GetInnerException(ex)) + "');", true);
            }
        }

        /// <summary>
        /// Warns when the user picks a region other than the one loaded into Session["regions"].
        /// Nothing happens when the choice equals the loaded region or when no region was loaded.
        /// For example, with "Australia" loaded and a password present, choosing "New Zealand"
        /// clears the password and shows the alert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void location_SelectedIndexChanged(object sender, EventArgs e)
        {
            string regions = Session["regions"] as string;
            string val = location.SelectedValue;

            if (regions == val || string.IsNullOrWhiteSpace(regions)) return;

            string region_message = "";

            // The warning and the reset apply only when a password exists, either typed in the box
            // or kept in the session.
            if (!string.IsNullOrEmpty(actPass.Text) || !string.IsNullOrEmpty(Session["prinolioActPass"] as string))
            {
                region_message += "- Please note that selecting a region other than the one we have given you may affect your ability to send SMS and also to receive responses and even prevent the account from being set up (if the country selected is not within the region we register as supported by the SMS provider). We do not support SMS in Ireland for example.";
                actPass.Text = "";  //reset password if a prior account country specific password is available 
                // The session copy is removed as well, because a blank box on the next save would
                // otherwise pick up the stored password again.
                Session.Remove("prinolioActPass");
            }

            // The message is fixed literal text, so it is placed in the alert without encoding.
            if (!string.IsNullOrWhiteSpace(region_message)) ScriptManager.RegisterStartupScript(this.Page, typeof(string), "showpopup", "alert('" + region_message + "');", true);
        }

        /// <summary>
        /// Releases the current region so that another can be chosen. It builds a complete
        /// AccountSettings from the current user, the form fields and the session's id, key and
        /// send limit, then sends it to DisableAccount. It then clears the local region and redraws
        /// the page without asking the server. It does nothing when no region was loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void lnkChange_Click(object sender, EventArgs e)
        {
            string region = Session["regions"] as string;

            if (string.IsNullOrWhiteSpace(region)) return;

            AccountSettings account_settings = Session["account_settings"] as AccountSettings;

            try
            {
                //change region
                Guid? id = null;
                // If reading the id fails, the inner try keeps the change going; id then stays
                // null.
                try
                {
                    if (account_settings != null && account_settings.id.HasValue)
                    {
                        id = account_settings.id.Value;
                    }
                }
                catch { }

                PrinoLio sa = new PrinoLio(ACTSessionManager.Framework);

                // With no session settings the send limit defaults to 500 and the key to an empty
                // string. The secret is always sent empty.
                int? maxSend = account_settings == null ? 500 : account_settings.maxSend;
                string key = account_settings == null ? "" : account_settings.mmKey;
                string secret = "";

                account_settings = new AccountSettings
                {
                    actUserId = ACTSessionManager.Framework.CurrentUser.ID,
                    actSerial = sa.getActSerialNumber(),
                    actDbName = ACTSessionManager.Framework.CurrentDatabase,
                    actPass = PrinoLio.TypedOrStored(actPass.Text, Session, "prinolioActPass"),
                    actUrl = sa.GetActWebApiUrl(),
                    actUser = ACTSessionManager.Framework.CurrentUser.UserLogOn,
                    company = "",
                    contact = "",
                    email = email.Text,
                    location = location.Text,
                    mmKey = key,
                    mmSecret = secret,
                    phone = "",
                    maxSend = maxSend,
                    id = id
                };

                string return_message = PrinoLio.DisableAccount(account_settings).Result;

                sa.SetMySMSRegion("");
                // Passing false skips GetMySMSRegion and the server lookup, so LoadPreferences
                // starts from NewAccount. The page then shows the new-account state, with the
                // region list enabled and the change link hidden.
                LoadPreferences(false);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "message", "alert('Error:" + JsString(PrinoLio.GetInnerException(ex)) + "');", true);
            }
        }


        /// <summary>
        /// Builds the page state from the user's account settings. With loadFromServer, it asks the
        /// server for settings matching the web API URL, database, logon, user id and the locally
        /// stored region. A null result, or one without an id, is replaced by NewAccount and
        /// treated as new. It then fills the form, writes the session entries, picks the panels for
        /// the account state and turns each finished setup step's label black.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPreferences(bool loadFromServer = true)
        {
            bool databaseReady = false;
            bool detailsSet = false;
            bool accountReady = false;

            PrinoLio sa = new PrinoLio(ACTSessionManager.Framework);

            string storedRegion = loadFromServer ? sa.GetMySMSRegion() : null;
            Contact userContact = ACTSessionManager.Framework.CurrentUser.Contact;

            bool newAccount = false;

            //try existing account on the server
            AccountSettings account_settings = loadFromServer ? PrinoLio.LoadPreferences(sa.GetActWebApiUrl(), ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.UserLogOn, ACTSessionManager.Framework.CurrentUser.ID, storedRegion).Result : null;

            if (account_settings == null || !account_settings.id.HasValue)
            {
                newAccount = true;
                account_settings = sa.NewAccount();
            }

            if (account_settings != null)
            {
                // The loaded region is kept so that later handlers can tell whether the user has
                // moved off it.
                Session["regions"] = account_settings.location;

                email.Text = account_settings.email;
                // The password box is left empty; the stored password stays in the session and
                // is used when the box is left blank.
                Session["prinolioActPass"] = account_settings.actPass;

                try
                {
                    // FindByValue returns null when the stored location is not in the fixed list.
                    // The exception this causes is swallowed and the selection is left as it was.
                    if (!string.IsNullOrWhiteSpace(account_settings.location)) location.Items.FindByValue(account_settings.location).Selected = true;
                    else location.ClearSelection();
                }
                catch { }

                // The trial and live panels start hidden, and the state branch below turns on the
                // one that applies.
                pnlInTrial.Visible = false;
                if (pnlInTrialEU != null) pnlInTrialEU.Visible = false;
                pnlLiveAccount.Visible = false;

                // A new account may choose its region. An existing account has the region locked
                // and must use the change link to release it.
                if (newAccount)
                {
                    location.Enabled = true;
                    lnkChange.Visible = false;
                }
                else
                {
                    // Step two counts as done only for an existing account that has an email.
                    if (!string.IsNullOrWhiteSpace(account_settings.email))
                    {
                        lblMyDetailsHeading.Text = "ACT! SMS SETTINGS";
                        lblMyDetailsDescription.Text = "Here you can review your ACT! SMS settings. To contact support please email <a href=\"mailto:support@contoso-messaging.example\">support@contoso-messaging.example</a>.";
                        detailsSet = true;
                    }

                    location.Enabled = false;
                    lnkChange.Visible = true;
                }
            }

            // Three account states are checked in order: first the trial flag, then a key or
            // secret being present, and otherwise no account.
            if (account_settings.isTrial == true)
            {
                //# Trial user in signup process. Show signup option for the region
                lblTrial.Text = account_settings.trialStatus;
                pnlCreateTrial.Visible = false;

                // Regions that have an account signup page get the standard trial panel; all other
                // regions get the EU variant.
                if (PrinoLio.RegionHasAccountSignupPage(account_settings.location)) pnlInTrial.Visible = true; else pnlInTrialEU.Visible = true;

                btnNewTrial.Visible = false;
                accountReady = true;
            }
            else if (!string.IsNullOrWhiteSpace(account_settings.mmKey) || !string.IsNullOrWhiteSpace((string)account_settings.mmSecret))
            {
                //# Active account for region. Show Account Details
                lblTrial.Visible = false;
                pnlPrivacyTerms.Visible = false;
                pnlCreateTrial.Visible = false;
                pnlInTrial.Visible = false;
                pnlInTrialEU.Visible = false;
                btnNewTrial.Visible = false;
                pnlLiveAccount.Visible = true;
                accountReady = true;
            }
            else
            {
                //# No SMS account assigned - Show option to create trial
                lblTrial.Text = "Trial has ended for this email.";
                pnlCreateTrial.Visible = true;
                pnlInTrial.Visible = false;
                pnlInTrialEU.Visible = false;
                btnNewTrial.Visible = true;
                // The new-trial button is shown but stays disabled when the settings came from
                // NewAccount rather than from the server.
                btnNewTrial.Enabled = !newAccount;
            }

            // Database state: a valid database completes step one, a database that can be
            // initialised gets an empty message, and in any other case saving is disabled.
            if (sa.isValidDatabase())
            {
                lblATHeading.Text = "Contoso Messaging";
                lblATDescription.Text = "PrinoLio is developed by Contoso Messaging, Strategic Alliance Partner - <a target=\"_blank\" href=\"http://www.contoso-messaging.example\" title=\"Contoso Messaging home\">Click here to go to Contoso Messaging home page</a>.  Act! SMS integrates with our SMS gateway services giving you end to end Act! SMS solutions.  Ask us about getting an integrated voice broadcast gateway also.";
                btnAT.Visible = false;
                userMessage.Visible = false;
                databaseReady = true;
            }
            else if (sa.canInitialiseDatabase())
            {
                userMessage.Text = "";
            }
            else
            {
                userMessage.Text = "You have not yet been assigned an SMS account.<br /><br />To create an SMS account, please enter your details below and then Save or enter your existing SMS account credentials.";
                btnSave.Enabled = false;
            }

            // Stored after all the branches, so that handlers on later postbacks work on the same
            // settings shown here.
            Session["account_settings"] = account_settings;

            if (databaseReady) lblOne.ForeColor = System.Drawing.Color.Black;
            if (detailsSet) lblTwo.ForeColor = System.Drawing.Color.Black;
            if (accountReady) lblThree.ForeColor = System.Drawing.Color.Black;

            // Only when all three steps are done does the completion panel replace the product
            // description.
            if (databaseReady && detailsSet && accountReady)
            {
                pnlSetupComplete.Visible = true;
                pnlProductDescription.Visible = false;
                return;
            }

            pnlSetupComplete.Visible = false;
            pnlProductDescription.Visible = true;
        }

        /// <summary>
        /// Page_Load is attached before base.OnInit runs, so it is in place before the page's load
        /// phase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string. JavaScriptStringEncode escapes quotes,
        /// backslashes and control characters, so the result can sit safely inside a quoted script
        /// literal.
        /// </summary>
        private static string JsString(object value)
        {
            return HttpUtility.JavaScriptStringEncode(Convert.ToString(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void btnAT_Click(object sender, EventArgs e)
        {
            // Passing false means the current response is not ended at once, and the rest of the
            // page lifecycle still runs.
            this.Response.Redirect("http://www.contoso-messaging.example", false);
        }

        /// <summary>
        /// Asks the server to create a trial for the session's settings, or for NewAccount ones. An
        /// empty reply means success: the region is stored locally, a confirmation alert is queued,
        /// a leading "trial start" menu entry is removed, the remembered menu tab is reset and the
        /// page is reloaded. Any other reply is shown as the alert text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void btnNewTrial_Click(object sender, EventArgs e)
        {
            bool valid = (this.Page.IsValid);

            if (!valid) return;

            try
            {
                PrinoLio sa = new PrinoLio(ACTSessionManager.Framework);

                AccountSettings account_settings = Session["account_settings"] as AccountSettings;
                if (account_settings == null) account_settings = sa.NewAccount();

                string return_message = PrinoLio.CreateTrial(account_settings).Result;

                if (string.IsNullOrWhiteSpace(return_message))
                {
                    sa.SetMySMSRegion((string)account_settings.location);
                    ScriptManager.RegisterStartupScript(this.Page, typeof(string), "trial", "alert('Your trial account has been created.');", true);

                    // Items[0] is read directly, so the "trial" menu must hold at least one entry.
                    bool trial = ACTSessionManager.Menu.Items["trial"].Items[0].Caption == "trial start";
                    if (trial) ACTSessionManager.Menu.Items["trial"].Items.RemoveAt(0);

                    // The key is per database and per user, for example database Sales and user id
                    // X give "prinolio_selected_menu_tab_Sales_X". Writing "n/a" replaces any
                    // previously remembered tab.
                    ACTSessionManager.Framework.Preferences.SetSecurePreference(string.Format("prinolio_selected_menu_tab_{0}_{1}", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID), "n/a");
                    Response.Redirect("");
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.Page, typeof(string), "message", "alert('" + JsString(return_message) + "');", true);
                }
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "message", "alert('Error:" + JsString(PrinoLio.GetInnerException(ex)) + "');", true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void lnkPlan_Click(object sender, EventArgs e)
        {
            // GetAccountSignUpUrl maps the selected region text to a signup address, and an empty
            // result means no popup.
            string url = PrinoLio.GetAccountSignUpUrl(location.Text);
            if (string.IsNullOrWhiteSpace(url)) return;

            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(Page), "OpenWindow"))
            {
                // The window is opened by a startup script because the server cannot open a
                // browser window itself. The name 'trial' makes repeated clicks reuse one window.
                ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "Popup", "window.open('" + JsString(url) + "', 'trial','menubar=1,resizable=1,width=800,height=600');", true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void lnkTerms_Click(object sender, EventArgs e)
        {
            string privacyUrl;
            string termsUrl;
           
            // GetPrivacyTermsUrl fills both addresses for the region, and only the terms address
            // is used here.
            PrinoLio.GetPrivacyTermsUrl(location.Text, out termsUrl, out privacyUrl);

            if (string.IsNullOrWhiteSpace(termsUrl)) return;

            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(Page), "OpenWindow"))
            {
                // The window name 'legal' keeps the terms page in its own reusable window,
                // separate from the signup and privacy popups.
                ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "Popup", "window.open('" + JsString(termsUrl) + "', 'legal', 'menubar=1,resizable=1,width=800,height=600');", true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void lnkPrivacy_Click(object sender, EventArgs e)
        {
            string privacyUrl;
            string termsUrl;

            // Same lookup as the terms link; only the privacy address is used here.
            PrinoLio.GetPrivacyTermsUrl(location.Text, out termsUrl, out privacyUrl);

            if (string.IsNullOrWhiteSpace(privacyUrl)) return; 

            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(Page), "OpenWindow")) 
            {
                // The window name 'privacy' gives this page its own reusable popup window.
                ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "Popup", "window.open('" + JsString(privacyUrl) + "', 'privacy', 'menubar=1,resizable=1,width=800,height=600');", true);
            }
        }
    }
}
