/*
 * Lets the current user view and edit their account settings for a service reached through the
 * PrinoLio helper class, keyed by the current database and user. On a first request it fills the
 * location list and calls LoadPreferences, which fetches the saved settings, fills the form and
 * decides which status panels and links to show. The save, trial and change handlers each build an
 * AccountSettings from the form and the session, send it through a static PrinoLio call, and
 * report the reply or error back to the browser as an alert script. LoadPreferences stores the
 * secret and password in the session keys "prinolioSecret" and "prinolioActPass", and the handlers
 * read them back through TypedOrStored. The session key "prinolioSupportURL" holds the location
 * loaded from the server, and the location-change and lnkChange handlers compare against it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Net.Mail;
using System.Net.Mime;
using System.Net.Http;
using System.Net.Http.Formatting;
using Newtonsoft.Json;
using System.Windows.Forms;

using Act.Web.Framework;

using Act.Framework;
using Act.Framework.CoreObjects;
using Act.Framework.Contacts;
using Act.Framework.Users;
using Act.Framework.Security;
using Act.Shared;
using Act.Shared.Collections;
using Act.Web.Framework.Core;

using Act.Framework.Preferences;
using static PrinoLio.Web.PrinoLio;

namespace PrinoLio.Web
{
    /// <summary>
    /// Code-behind for the preferences page; every server call goes through a fresh PrinoLio built
    /// on the session's framework.
    /// </summary>
    public class Preferences : Act.Web.Framework.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Image imgLogo;
        protected System.Web.UI.WebControls.Label lblCredentials;
        protected System.Web.UI.WebControls.LinkButton lnkTrial;
        protected System.Web.UI.WebControls.LinkButton lnkChange;
        protected System.Web.UI.WebControls.Panel pnlInTrial;
        protected System.Web.UI.WebControls.Panel pnlInTrialEU;
        protected System.Web.UI.WebControls.Panel pnlLiveAccount;
        protected System.Web.UI.WebControls.Panel pnlUpdateUrl;
        protected System.Web.UI.WebControls.TextBox email;
        protected System.Web.UI.WebControls.DropDownList location;
        protected System.Web.UI.WebControls.TextBox mmKey;
        protected System.Web.UI.WebControls.TextBox mmSecret;
        protected System.Web.UI.WebControls.TextBox maxSend;
        protected System.Web.UI.WebControls.TextBox actPass;
        /// <summary>
        /// Carries the server account id between postbacks as a "D"-formatted Guid string;
        /// LoadPreferences writes it, and btnSave_Click and lnkChange_Click parse it back.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField accountId;
        protected System.Web.UI.WebControls.HiddenField actUserId;
        protected System.Web.UI.ScriptManager MainScriptManager;
        protected System.Web.UI.ScriptManager ScriptManager1;

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);


        }

        /// <summary>
        /// Fills the form only on the first request, because Load runs before click handlers and a
        /// refill on postback would overwrite what the user typed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Throwing here lets the catch below report a missing session as an alert instead
                // of failing later on a null reference.
                if (ACTSessionManager == null) throw new Exception("Act! session is not available.");

                bool firstLoad = !Page.IsPostBack;

                if (firstLoad) {

                    LoadLocations();
                    LoadPreferences();
                }

            }
            catch (Exception ex)
            {
                // The message and stack trace are JavaScript-string-encoded so that quotes or line
                // breaks in them end up inside the alert's string literal.
                ScriptManager.RegisterStartupScript(this, typeof(string), "Error", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message + ex.StackTrace) + "');", true);
            }
        }

        /// <summary>
        /// Items added by text get the same text as their value, which lets LoadPreferences select
        /// one with FindByValue(stored location); the blank first item stands for no location
        /// chosen.
        /// </summary>
        private void LoadLocations()
        {
            location.Items.Clear();
            location.Items.Add("");
            location.Items.Add("United States");
            location.Items.Add("Location 3");
            location.Items.Add("Location 4");
            location.Items.Add("Location 5");
            location.Items.Add("Location 6");
            location.Items.Add("Location 7");
            location.Items.Add("Location 8");
            location.Items.Add("Location 9");
            location.Items.Add("Location 10");
        }

        public void btnSave_Click(object sender, EventArgs e)
        {
            // A failed validator stops the save before any server call.
            if (!this.Page.IsValid) return;
            try
            {
                Guid? accountGuid = null;
                try
                {
                    // An empty or malformed hidden id leaves accountGuid null; the parse error is
                    // swallowed, so the settings go out without an id.
                    if (!string.IsNullOrEmpty(accountId.Value))
                        accountGuid = new Guid(accountId.Value);
                }
                catch { }

                PrinoLio prinoLio = new PrinoLio(ACTSessionManager.Framework);
                int? maxSendValue = null;
                // A blank or non-numeric entry gives null, so "25" sends 25 and "abc" or "" sends
                // no limit.
                try { if (int.TryParse(maxSend.Text, out int n)) maxSendValue = n; } catch { }

                // Company, contact and phone are sent empty and processReplies is always true on
                // this path.
                AccountSettings saveAccount = new AccountSettings
                {
                    actUserId = ACTSessionManager.Framework.CurrentUser.ID,
                    actSerial = prinoLio.getActSerialNumber(),
                    actDbName = ACTSessionManager.Framework.CurrentDatabase,
                    actPass = PrinoLio.TypedOrStored(actPass.Text, Session, "prinolioActPass"),
                    actUrl = prinoLio.GetActWebApiUrl(),
                    actUser = ACTSessionManager.Framework.CurrentUser.UserLogOn,
                    company = "",
                    contact = "",
                    email = email.Text,
                    location = location.Text,
                    mmKey = mmKey.Text,
                    mmSecret = PrinoLio.TypedOrStored(mmSecret.Text, Session, "prinolioSecret"),
                    phone = "",
                    maxSend = maxSendValue,
                    processReplies = true,
                    id = accountGuid
                };

                // Blocks on the async save; its returned text becomes the alert message and also
                // decides below whether the window closes.
                string value = PrinoLio.SavePreferences(saveAccount).Result;
                // Stores the region locally with the same location that was just sent.
                prinoLio.SetMySMSRegion(saveAccount.location);

                ScriptManager.RegisterStartupScript(this, typeof(string), "Save", "alert('" + HttpUtility.JavaScriptStringEncode(value) + "');", true);

                //update menu
                if (!string.IsNullOrWhiteSpace(saveAccount.mmKey) && !string.IsNullOrWhiteSpace(saveAccount.mmSecret))
                {
                    // Once both key and secret are present, a leading "Preferences" item is
                    // dropped from the Appointments menu, and the credential flag is set to
                    // "available".
                    if (ACTSessionManager.Menu.Items["Appointments"].Items[0].Caption == "Preferences")
                        ACTSessionManager.Menu.Items["Appointments"].Items.RemoveAt(0);

                    // Flag key is "prinolioCred-{database}-{user id}"; the values written on this
                    // page are "available" and "created".
                    ACTSessionManager.Framework.Preferences.SetSecurePreference(string.Format("prinolioCred-{0}-{1}", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID), "available");
                }

                // An empty reply, or one containing "User Not Found", also closes the browser
                // window after the alert.
                if (string.IsNullOrWhiteSpace(value) || value.Contains("User Not Found"))
                    ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "close", "window.close();", true);
            }
            catch (Exception ex)
            {
                // Errors are reported as the text from GetInnerException followed by a period.
                ScriptManager.RegisterStartupScript(this, typeof(string), "Save Error", "alert('" + HttpUtility.JavaScriptStringEncode(PrinoLio.GetInnerException(ex) + ".") + "');", true);
            }
        }

        /// <summary>
        /// Attaches Page_Load to the Load event during init, so it is in place before Load fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// With loadFromServer false the region lookup and server fetch are skipped, so the form
        /// falls back to the new-account state from NewAccount.
        /// </summary>
        private void LoadPreferences(bool loadFromServer = true)
        {
            pnlUpdateUrl.Visible = false;

            PrinoLio prinoLio = new PrinoLio(ACTSessionManager.Framework);

            // A null region when not loading from the server still goes through
            // RegionHasAccountSignupPage to choose between the two trial panels.
            string region = loadFromServer ? prinoLio.GetMySMSRegion() : null;
            if (PrinoLio.RegionHasAccountSignupPage(region)) pnlInTrial.Visible = true;
            else pnlInTrialEU.Visible = true;

            pnlLiveAccount.Visible = false;

            bool newAccount = false;
            AccountSettings accountSettings = null;

            if (loadFromServer) accountSettings = PrinoLio.LoadPreferences(prinoLio.GetActWebApiUrl(), ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.UserLogOn, ACTSessionManager.Framework.CurrentUser.ID, region).Result;

            // A missing result, or one without an id, is treated as no account yet and replaced by
            // NewAccount's defaults.
            if (accountSettings == null || accountSettings.id == null)
            {
                accountSettings = prinoLio.NewAccount();
                lblCredentials.Text = "";
                newAccount = true;
            }

            // If NewAccount also gives null, only the trial link is offered and the rest of the
            // form stays as it was.
            if (accountSettings == null)
            {
                lblCredentials.Visible = false;
                lnkTrial.Visible = true;
                return;
            }

            // A stored web API URL that differs from this installation's shows the update-URL
            // panel; an empty stored URL does not.
            if (!String.IsNullOrEmpty(accountSettings.actUrl) && accountSettings.actUrl != prinoLio.GetActWebApiUrl())
            {
                //URL MISSMATCH
                pnlUpdateUrl.Visible = true;
            }
            else pnlUpdateUrl.Visible = false;

            // The key name stands as it is, but the value stored is the account's location, later
            // compared with the list selection.
            Session["prinolioSupportURL"] = accountSettings.location;
            email.Text = accountSettings.email;
            mmKey.Text = accountSettings.mmKey;
            // Password-mode text boxes are left empty; the stored values stay in the session and
            // are used when a field is left blank.
            Session["prinolioSecret"] = accountSettings.mmSecret;
            Session["prinolioActPass"] = accountSettings.actPass;

            // "D" format is the hyphenated 32-digit form, which new Guid(string) in the handlers
            // parses back.
            accountId.Value = accountSettings.id == null ? "" : accountSettings.id.Value.ToString("D");

            try
            {
                // FindByValue returns null for a location not in the list; the resulting exception
                // is swallowed and the selection is left unchanged.
                if (!string.IsNullOrWhiteSpace(accountSettings.location))
                    location.Items.FindByValue(accountSettings.location).Selected = true;
                else
                    location.ClearSelection();
            }
            catch { }

            // With no stored limit the maxSend box keeps whatever it already held.
            if (accountSettings.maxSend.HasValue)
                maxSend.Text = accountSettings.maxSend.Value.ToString();

            // New accounts may still pick a location and have nothing to change, so the change
            // link is hidden and the status logic below is skipped.
            if (newAccount)
            {
                location.Enabled = true;
                lnkChange.Visible = false;
                return;
            }

            // A stored key means a live account; otherwise isTrial true shows the trial status
            // text; otherwise the user is offered a trial and the credential flag is set to
            // "created".
            if (!string.IsNullOrWhiteSpace(accountSettings.mmKey))
            {
                lblCredentials.Text = "Live account credentials are configured.";
                lnkTrial.Visible = false;
                pnlInTrial.Visible = false;
                pnlInTrialEU.Visible = false;
                pnlLiveAccount.Visible = true;
            }
            else if (accountSettings.isTrial == true)
            {
                lblCredentials.Text = (string)accountSettings.trialStatus;
                lnkTrial.Visible = false;
                pnlInTrial.Visible = true;
                pnlInTrialEU.Visible = false;
                pnlLiveAccount.Visible = false;
            }
            else
            {
                lblCredentials.Visible = false;
                lnkTrial.Visible = true;
                if (PrinoLio.RegionHasAccountSignupPage(accountSettings.location)) pnlInTrial.Visible = true;
                else pnlInTrialEU.Visible = true;
                pnlLiveAccount.Visible = false;

                ACTSessionManager.Framework.Preferences.SetSecurePreference(string.Format("prinolioCred-{0}-{1}", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID), "created");
            }

            // Existing accounts have their location locked; lnkChange is the path to choosing
            // another.
            location.Enabled = false;
            lnkChange.Visible = true;
        }

        /// <summary>
        /// Requests a trial account for the typed email and selected location, sending no key,
        /// secret or limit.
        /// </summary>
        protected void lnkTrial_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid) return;

            try
            {

                PrinoLio prinoLio = new PrinoLio(ACTSessionManager.Framework);
                AccountSettings saveAccount = new AccountSettings
                {
                    actSerial = prinoLio.getActSerialNumber(),
                    actUser = ACTSessionManager.Framework.CurrentUser.UserLogOn,
                    actUserId = ACTSessionManager.Framework.CurrentUser.ID,
                    email = email.Text,
                    location = location.Text,
                    actDbName = ACTSessionManager.Framework.CurrentDatabase,
                    actPass = PrinoLio.TypedOrStored(actPass.Text, Session, "prinolioActPass"),
                    actUrl = prinoLio.GetActWebApiUrl()
                };

                // An empty reply is taken to mean an account already exists; any other reply is
                // shown to the user as is.
                string value = PrinoLio.CreateTrial(saveAccount).Result;

                if (string.IsNullOrWhiteSpace(value))
                {
                    //user has an account, lets just switch over to it
                    prinoLio.SetMySMSRegion(saveAccount.location);
                    // Switching to the existing account also drops the "Preferences" menu item and
                    // sets the credential flag to "created", as a live save would.
                    ScriptManager.RegisterStartupScript(this, typeof(string), "Save", "alert('You should have an account, just switched back over to it.');", true);

                    if (ACTSessionManager.Menu.Items["Appointments"].Items[0].Caption == "Preferences")
                        ACTSessionManager.Menu.Items["Appointments"].Items.RemoveAt(0);

                    ACTSessionManager.Framework.Preferences.SetSecurePreference(
                          string.Format("prinolioCred-{0}-{1}", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID), "created");
                    // Reloads from the server so the panels reflect the account just switched to.
                    LoadPreferences();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, typeof(string), "lnkTrial", "alert('" + HttpUtility.JavaScriptStringEncode(value) + "');", true);
                }
            }
            catch (Exception ex)
            {
                // Unlike the save handlers, no period is appended; + "" only turns the result into
                // a string.
                ScriptManager.RegisterStartupScript(this, typeof(string), "lnkTrial", "alert('" + HttpUtility.JavaScriptStringEncode(PrinoLio.GetInnerException(ex) + "") + "');", true);
            }
        }

        /// <summary>
        /// Opens the sign-up page for the selected location in a window named "AccountSignup"; a
        /// location without a sign-up URL does nothing.
        /// </summary>
        protected void lnkCreateAcc_Click(object sender, EventArgs e)
        {
            string url = PrinoLio.GetAccountSignUpUrl(location.Text);
            if (string.IsNullOrWhiteSpace(url)) return;
            if (ClientScript.IsClientScriptBlockRegistered(typeof(System.Web.UI.Page), "lnkCreateAcc") == false)
            {
                ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "lnkCreateAcc",
                    String.Format("window.open('{0}','AccountSignup')", HttpUtility.JavaScriptStringEncode(url)), true);
            }

        }

        /// <summary>
        /// When the user picks a location other than the loaded one, typed and stored secrets are
        /// cleared so they must be re-entered, and an alert lists what to supply.
        /// </summary>
        protected void location_SelectedIndexChanged(object sender, EventArgs e)
        {
            string saveSupportURL = Session["prinolioSupportURL"] as string;

            string location1 = location.SelectedValue;
            // Returns when the choice matches the loaded location or when no location was loaded,
            // as for a new account.
            if (location1 == saveSupportURL || string.IsNullOrWhiteSpace(saveSupportURL)) return;

            // A value counts as present if it was typed into the box or is held in the session.
            bool secretKeytext = !string.IsNullOrEmpty(mmSecret.Text) || !string.IsNullOrEmpty(Session["prinolioSecret"] as string);
            bool passwordText = !string.IsNullOrEmpty(actPass.Text) || !string.IsNullOrEmpty(Session["prinolioActPass"] as string);

            string url = "";

            if (passwordText || secretKeytext)
            {
                // For example, with only a stored password the alert reads "An email will be sent
                // to you to: <br/>Specify a password".
                url = "An email will be sent to you to: ";
            }

            if (secretKeytext)
            {
                url += "<br/>Specify a Secret Key";
                mmSecret.Text = "";
                Session.Remove("prinolioSecret");
            }

            if (passwordText)
            {
                url += "<br/>Specify a password";
                actPass.Text = "";
                Session.Remove("prinolioActPass");
            }

            // The alert appears only when at least one value was cleared.
            if (!string.IsNullOrWhiteSpace(url))
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "change",
                                    "alert('" + url + "');", true);
            }
        }

        /// <summary>
        /// Needs a loaded location; disables the current account on the server, clears the local
        /// region and resets the form to a new account.
        /// </summary>
        protected void lnkChange_Click(object sender, EventArgs e)
        {
            string location1 = Session["prinolioSupportURL"] as string;
            if (string.IsNullOrWhiteSpace(location1)) return;

            try
            {
                Guid? accountGuid = null;

                try
                {
                    if (!string.IsNullOrEmpty(accountId.Value))
                        accountGuid = new Guid(accountId.Value);
                }
                catch { }

                PrinoLio prinoLio = new PrinoLio(ACTSessionManager.Framework);
                int? maxSendValue = null;
                try { if (int.TryParse(maxSend.Text, out int n)) maxSendValue = n; } catch { }
                AccountSettings saveAccount = new AccountSettings
                {
                    actUserId = ACTSessionManager.Framework.CurrentUser.ID,
                    actSerial = prinoLio.getActSerialNumber(),
                    actDbName = ACTSessionManager.Framework.CurrentDatabase,
                    actPass = PrinoLio.TypedOrStored(actPass.Text, Session, "prinolioActPass"),
                    actUrl = prinoLio.GetActWebApiUrl(),
                    actUser = ACTSessionManager.Framework.CurrentUser.UserLogOn,
                    company = "",
                    contact = "",
                    email = email.Text,
                    location = location.Text,
                    mmKey = mmKey.Text,
                    mmSecret = PrinoLio.TypedOrStored(mmSecret.Text, Session, "prinolioSecret"),
                    phone = "",
                    maxSend = maxSendValue,
                    id = accountGuid
                };

                string value = PrinoLio.DisableAccount(saveAccount).Result;
                prinoLio.SetMySMSRegion("");
                // Skipping the server fetch shows the new-account state, with the location list
                // enabled and the change link hidden.
                LoadPreferences(false);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "Save Error", "alert('" + HttpUtility.JavaScriptStringEncode(PrinoLio.GetInnerException(ex) + ".") + "');", true);
            }

        }

        /// <summary>
        /// GetPrivacyTermsUrl gives both URLs for the location; only the terms URL is used here.
        /// </summary>
        protected void lnkTerms_Click(object sender, EventArgs e)
        {
            PrinoLio.GetPrivacyTermsUrl(location.Text, out string termsURL, out string privacyURL);

            if (string.IsNullOrWhiteSpace(termsURL)) return;

            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(System.Web.UI.Page), "lnkTerms"))
            {
                ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "lnkTerms",
                    String.Format("window.open('{0}')", HttpUtility.JavaScriptStringEncode(termsURL)), true);
            }
        }

        /// <summary>
        /// Same lookup as lnkTerms_Click, keeping only the privacy URL and discarding the terms
        /// URL.
        /// </summary>
        protected void lnkPrivacy_Click(object sender, EventArgs e)
        {
            string privacyURL;

            PrinoLio.GetPrivacyTermsUrl(location.Text, out _, out privacyURL);

            if (string.IsNullOrWhiteSpace(privacyURL)) return;

            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(System.Web.UI.Page), "lnkPrivacy"))
            {
                ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "lnkPrivacy",
                    String.Format("window.open('{0}')", HttpUtility.JavaScriptStringEncode(privacyURL)), true);
            }

        }

        /// <summary>
        /// Opens the regional support page for the selected location in a window named
        /// "NewAccount".
        /// </summary>
        protected void lnkNewAccountAssistance_Click(object sender, EventArgs e)
        {
            var rs = PrinoLio.GetRegionalSupportUrls(location.Text);

            if (rs == null) return;

            // Prefers mmFrenchSupport, then mmSupport; if only mmSupport is set, that URL opens,
            // and if both are empty nothing happens.
            var url = !string.IsNullOrEmpty(rs.mmFrenchSupport) ? rs.mmFrenchSupport : !string.IsNullOrEmpty(rs.mmSupport) ? rs.mmSupport : null;

            if (string.IsNullOrWhiteSpace(url)) return;

            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(System.Web.UI.Page), "lnkNewAccountAssistance"))
            {
                ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "lnkNewAccountAssistance",
                    String.Format("window.open('{0}','NewAccount')", HttpUtility.JavaScriptStringEncode(url)), true);
            }

        }
    }
}
