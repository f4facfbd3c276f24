/*
 * Builds a help page that shows the Act web API URL, database name, user logon and a region, then
 * points each support link at the URL for that region. On the first request, Page_Load reads the
 * region from the "region" query string or, if that is blank, asks PrinoLio for it. In the second
 * case, account settings loaded for that region may replace the three labels. setSupportLinks then
 * sets or hides eight hyperlinks from one regionalSupport object, and any exception is shown in
 * the browser as an alert.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Act.Web.Framework;

namespace PrinoLio.Web
{
    public class Help : Act.Web.Framework.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm Form1;
        protected Image imgLogo;
        protected Label lblRegion;
        protected Label actUrl;
        protected Label actDbName;
        protected Label actUser;
        protected HyperLink toMMSupport;
        protected HyperLink toMMSupportFr;
        protected HyperLink toActSupport;
        protected HyperLink toActSupportFr;
        protected HyperLink toActPhone;
        protected HyperLink toActPhoneFr;
        protected HyperLink toSMSSupport;
        protected HyperLink toSMSSupportFr;
        protected ScriptManager MainScriptManager;
        protected ScriptManager ScriptManager1;

        protected Dictionary<string, regionalSupport> supportLinks = new Dictionary<string, regionalSupport>();

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
        }

        /// <summary>
        /// Each of the eight links is handled on its own: a non-blank URL becomes its NavigateUrl,
        /// and a null, empty or whitespace-only URL hides it. A region with only an English SMS
        /// URL, for example, shows toSMSSupport and hides toSMSSupportFr.
        /// </summary>
        protected void setSupportLinks(string myRegion)
        {
            regionalSupport rs = PrinoLio.GetRegionalSupportUrls(myRegion);
            if (!string.IsNullOrWhiteSpace(rs.smsSupport))
            {
                toSMSSupport.NavigateUrl = rs.smsSupport;
            }
            else
            {
                toSMSSupport.Visible = false;
            }
            if (!string.IsNullOrWhiteSpace(rs.smsFrenchSupport))
            {
                toSMSSupportFr.NavigateUrl = rs.smsFrenchSupport;
            }
            else
            {
                toSMSSupportFr.Visible = false;
            }

            if (!string.IsNullOrWhiteSpace(rs.actSupport))
            {
                toActSupport.NavigateUrl = rs.actSupport;
            }
            else
            {
                toActSupport.Visible = false;
            }
            if (!string.IsNullOrWhiteSpace(rs.actFrenchSupport))
            {
                toActSupportFr.NavigateUrl = rs.actFrenchSupport;
            }
            else
            {
                toActSupportFr.Visible = false;
            }

            if (!string.IsNullOrWhiteSpace(rs.actPhone))
            {
                toActPhone.NavigateUrl = rs.actPhone;
            }
            else
            {
                toActPhone.Visible = false;
            }
            if (!string.IsNullOrWhiteSpace(rs.actFrenchPhone))
            {
                toActPhoneFr.NavigateUrl = rs.actFrenchPhone;
            }
            else
            {
                toActPhoneFr.Visible = false;
            }

            if (!string.IsNullOrWhiteSpace(rs.mmSupport))
            {
                toMMSupport.NavigateUrl = rs.mmSupport;
            }
            else
            {
                toMMSupport.Visible = false;
            }
            if (!string.IsNullOrWhiteSpace(rs.mmFrenchSupport))
            {
                toMMSupportFr.NavigateUrl = rs.mmFrenchSupport;
            }
            else
            {
                toMMSupportFr.Visible = false;
            }
        }

        /// <summary>
        /// Tries three sources in order and returns the first that applies. The APC API URL is used
        /// if it is non-blank. Otherwise the admin database preference is used if it is non-null.
        /// Otherwise the "ActWebApiUrl" preference is returned as is, even if null or blank.
        /// </summary>
        private string GetActWebApiUrl()
        {
            string actUrl;

            string apcApiUrl = (string)ACTSessionManager.Framework.GetAPC_API_URL();
            if (!string.IsNullOrWhiteSpace(apcApiUrl))
            {
                actUrl = apcApiUrl;
            }
            else
            {
                var dbPreference = ACTSessionManager.Framework.Preferences.UserPreferences.AdminGetDBPreference(Constants.PREFERENCE_ACTWEBAPIURL);
                // The null check is the only test, so a non-null preference whose string is empty
                // still wins over the last fallback.
                if (dbPreference != null)
                {
                    actUrl = dbPreference.ToString();
                }
                else
                {
                    string actWebApiURL = (string)ACTSessionManager.Framework.Preferences.GetPreference("ActWebApiUrl");
                    actUrl = actWebApiURL;
                }
            }

            return actUrl;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Throwing here sends a missing session manager to the catch below, which shows it
                // as an alert instead of failing on the next dereference.
                if (ACTSessionManager == null)
                {
                    throw new Exception("No Session Manager");
                }

                // All label and link values are filled only on the first request, not on
                // postbacks.
                if (!IsPostBack)
                {
                    actUrl.Text = GetActWebApiUrl();
                    actDbName.Text = ACTSessionManager.Framework.CurrentDatabase;
                    actUser.Text = ACTSessionManager.Framework.CurrentUser.UserLogOn;

                    string myRegion;
                    // A region parameter that is missing, empty or whitespace-only counts as not
                    // forced.
                    bool regionIsForced = !string.IsNullOrWhiteSpace(Request.QueryString["region"]);
                    if (regionIsForced)
                    {
                        myRegion = Request.QueryString["region"];
                        // The region comes from the request and a Label writes its text without
                        // encoding, so it is HTML-encoded before display.
                        lblRegion.Text = HttpUtility.HtmlEncode(myRegion);
                    }
                    else
                    {
                        PrinoLio prinoLio = new PrinoLio(this.ACTSessionManager.Framework);
                        myRegion = prinoLio.GetMySMSRegion();
                        // .Result blocks this request thread until the settings task finishes.
                        // When settings come back non-null, they overwrite the three labels set
                        // above. A forced region skips this step, so it keeps the values from
                        // GetActWebApiUrl and the framework.
                        AccountSettings accountSettings = PrinoLio.LoadPreferences(this.ACTSessionManager.Framework.WebAPI.WebAPIURL,
                                                                this.ACTSessionManager.Framework.CurrentDatabase,
                                                                this.ACTSessionManager.Framework.CurrentUser.UserLogOn,
                                                                this.ACTSessionManager.Framework.CurrentUser.ID,
                                                                myRegion).Result;
                        if (accountSettings != null)
                        {
                            actUrl.Text = accountSettings.actUrl;
                            actDbName.Text = accountSettings.actDbName;
                            actUser.Text = accountSettings.actUser;
                        }
                        lblRegion.Text = HttpUtility.HtmlEncode(myRegion);
                    }

                    setSupportLinks(myRegion);
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are JavaScript-string-encoded so that quotes or line
                // breaks in them cannot end the alert's string literal early.
                ScriptManager.RegisterStartupScript(this, typeof(string), "Error", string.Format("alert('{0}');", HttpUtility.JavaScriptStringEncode(ex.Message + ex.StackTrace)), true);
            }
        }

        /// <summary>
        /// Page_Load is attached to Load here, during init, so that it runs when the page's Load
        /// event fires.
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
    }

    /// <summary>
    /// Holds eight URL strings, an English and a French one for each support kind. setSupportLinks
    /// treats a blank value as "no link" for that kind and language.
    /// </summary>
    public class regionalSupport
    {
        public string smsSupport { get; set; }
        public string smsFrenchSupport { get; set; }
        public string actSupport { get; set; }
        public string actPhone { get; set; }
        public string actFrenchSupport { get; set; }
        public string actFrenchPhone { get; set; }
        public string mmSupport { get; set; }
        public string mmFrenchSupport { get; set; }
    }
}
