/*
 * Wraps an Act framework session to support sending text messages through a regional web service,
 * and works out the service address, sign-up, terms and support details from a short region code.
 * The region comes from a per-user secure preference or, when that is blank, from the user's
 * contact country through CountryToGateway. Each network method calls GetPrinoLioUrl before any
 * request and treats a null or blank result as an invalid region. The static HTTP helpers send
 * JSON with a Basic authorization header and block on every task with Wait or Result. The instance
 * members use the framework passed to the constructor to check the user's role, create the text
 * message activity type and its history types, and record sent messages as histories dated in the
 * user's time zone.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Act.Framework.Activities;
using Act.Framework.Histories;
using Act.Framework;
using Act.Framework.ActDatabase;
using Act.Framework.Contacts;
using Newtonsoft.Json;
using System.Reflection;
using System.IO.Compression;
using IxviVex;
using System.Diagnostics;
using System.Windows.Forms;
using System.Timers;
using System.Configuration;
using System.Net;
using Act.Shared.Collections;
using System.Web;
using System.Dynamic;
using Act.Framework.Roles;
using Act.Framework.Phones;
using Act.Framework.Users;
using Act.Web.Framework;

namespace PrinoLio.Web
{
    /// <summary>
    /// Holds one Act framework and, when built from a web session, that session's time zone
    /// manager. The instance methods read both, while the static methods depend only on their
    /// arguments and appSettings.
    /// </summary>
    class PrinoLio
    {
        #region Declarations
        /// <summary>
        /// Set only by the session constructor. When the instance is built straight from an
        /// ActFramework it stays null, and NowInMyTimezone then falls back to the machine's local
        /// clock.
        /// </summary>
        private TimeZoneManager actTzManager { get; set; }
        
        /// <summary>
        /// The framework that every instance method reads from: current user, preferences,
        /// contacts, activities and histories. Both constructors set it, because the session
        /// constructor chains to the framework one.
        /// </summary>
        private ActFramework actfwk { get; set; }

        #endregion
        /// <summary>
        /// A password box's text, or, when the box was left blank, the stored value that the page keeps in the
        /// session under key (the pages do not send stored passwords to the browser).
        /// </summary>
        internal static string TypedOrStored(string typed, System.Web.SessionState.HttpSessionState session, string key)
        {
            // A null or empty box counts as blank. If the session holds no entry under key, or
            // holds a value that is not a string, the 'as' cast gives null rather than throwing.
            return string.IsNullOrEmpty(typed) ? session[key] as string : typed;
        }

        #region Constructor

        /// <summary>
        /// Leaves actTzManager null, so histories recorded through an instance built this way are
        /// dated with DateTime.Now unconverted.
        /// </summary>
        public PrinoLio(ActFramework actFramework)
        {
            Debug.WriteLine("");
            Debug.WriteLine("");
            Debug.WriteLine("");
            Debug.WriteLine("**************************************************************");
            Debug.WriteLine("     Starting PrinoLio");
            Debug.WriteLine("**************************************************************");
            Debug.WriteLine("");
            Debug.WriteLine("");
            Debug.WriteLine("");


            // Every instance method dereferences this field without a null check, so a null
            // framework only fails later, at first use.
            actfwk = actFramework;
        }

        /// <summary>
        /// For a web page: the session's framework, and its time zones for the times histories are recorded at.
        /// </summary>
        public PrinoLio(ACTSessionManager session) : this(session.Framework)
        {
            // The chained this(session.Framework) call runs first, so actfwk is already set when
            // the time zone manager is stored.
            actTzManager = session.CalendarInfo.TZManager;
        }

        #endregion
        #region plugin
        /// <summary>
        /// Returns true if the current user can initialise a database
        /// </summary>
        /// <returns></returns>
        public bool canInitialiseDatabase()
        {
            // Only the Administrator and Manager roles pass. initialiseDatabase relies on this
            // check before it changes any activity type.
            return actfwk.CurrentUser.Role == actfwk.Roles.Role_Administrator || actfwk.CurrentUser.Role == actfwk.Roles.Role_Manager;
        }


        /// <summary>
        /// Returns the region used by the current user
        /// Null is an option, meaning automatic
        /// </summary>
        /// <returns></returns>
        public string GetMySMSRegion()
        {
            try
            {
                // The preference key is the current user's ID followed by "_SMSRegion", so each
                // database user keeps a region of their own. A stored value that is not a string
                // makes the cast throw, and the outer catch turns that into null.
                string region = (string)actfwk.Preferences.GetSecurePreference(string.Format("{0}_SMSRegion", actfwk.CurrentUser.ID));
                if (!String.IsNullOrWhiteSpace(region))
                    return region;

                // With no stored region, the user's own contact record supplies the country
                // instead.
                Contact myContact = actfwk.CurrentUser.Contact;
                try
                {
                    // Reads the COUNTRY field and maps it. For example "New Zealand" gives "nz",
                    // while an unlisted country gives null, which the URL lookups treat as the
                    // default gateway.
                    return CountryToGateway(actfwk.Contacts.GetFieldDescriptor("COUNTRY").GetValue(myContact) as string);
                }
                catch
                {
                    return null;
                }

            }
            catch
            {
                // Any failure here, such as a missing current user or a preferences error, yields
                // null, the same value as an automatic region.
                return null;
            }
        }

        /// <summary>
        /// Sets the region used by the current user
        /// Null is an option, meaning automatic
        /// </summary>
        /// <param name="region"></param>
        public void SetMySMSRegion(string region)
        {
            // Uses the same per-user key that GetMySMSRegion reads. When the stored value reads
            // back as null or blank, GetMySMSRegion falls back to the contact's country.
            actfwk.Preferences.SetSecurePreference(string.Format("{0}_SMSRegion", actfwk.CurrentUser.ID), region);
        }

        /// <summary>
        /// Gets the URL for subscribing to PrinoLio
        /// </summary>
        /// <returns></returns>
        public static string GetAccountSignUpUrl(string region)
        {
            // Normalises the code: null stays null, anything else is lower-cased, and an empty
            // string becomes null, so both null and "" reach the default branch. The default
            // branch still tests the region as it was passed in.
            string myRegion = null;
            if (region == null)
                myRegion = region;
            else
                myRegion = region.ToLower();


            if (myRegion == "")
                myRegion = null;

            switch (myRegion)
            {
                case "nz":
                case "aus":
                case "am":
                    {
                        // The nz, aus and am codes share this sign-up address. Both addresses
                        // returned here end in "region=" with no value filled in.
                        return "https://www.bradeno.com/Products/PrinoLio/account/create/?region=";
                    }
                default:
                    {
                        // Catches codes longer than "am" whose third character is t or w. For
                        // example "amt" and "amw" get the same address as am, while "ams" falls to
                        // the general one. Indexing region[2] is safe because a two-character code
                        // that starts with lower-case "am" is "am", which the case above has
                        // already matched.
                        if (region != null && region.StartsWith("am") == true)
                            if (region[2] == 't' || region[2] == 'w')
                                return "https://www.bradeno.com/Products/PrinoLio/account/create/?region=";

                        // Null, empty, "gb", "fr" and every other unlisted code get the general
                        // sign-up address.
                        return "https://www.prinolio.com/account/create/?region=";
                    }
            }


        }

        /// <summary>
        /// Returns true if the region has a page for signing up to PrinoLio
        /// </summary>
        /// <returns></returns>
        public static bool RegionHasAccountSignupPage(string region)
        {
            // Uses the same normalisation and "am" prefix rule as GetAccountSignUpUrl, so a code
            // gets true here exactly when that method returns its first address.
            string myRegion = null;
            if (region == null)
                myRegion = region;
            else
                myRegion = region.ToLower();

            if (myRegion == "")
                myRegion = null;

            switch (myRegion)
            {
                // am, nz and aus each have a sign-up page.
                case "am":
                    {
                        return true;
                    }
                case "nz":
                    {
                        return true;
                    }
                case "aus":
                    {
                        return true;
                    }

                default:
                    {
                        // Codes beginning with "am" whose third character is t or w, such as
                        // "amt", also have a page.
                        if (region != null && region.StartsWith("am") == true)
                            if (region[2] == 't' || region[2] == 'w')
                            {
                                return true;
                            }

                        // Null, empty, "gb", "fr" and any other code give false.
                        return false;
                    }
            }

        }


        /// <summary>
        /// Gets the terms and privacy URLs for the region
        /// </summary>
        /// <returns></returns>
        public static bool GetPrivacyTermsUrl(string region, out string termsUrl, out string privacyUrl)
        {
            // Same normalisation as the other region lookups. Because both values are out
            // parameters, every branch assigns termsUrl and privacyUrl before it returns.
            string myRegion = null;
            if (region == null)
                myRegion = region;
            else
                myRegion = region.ToLower();

            if (myRegion == "")
                myRegion = null;

            switch (myRegion)
            {
                // am, nz and aus return the same terms and privacy pair, which point to two
                // sections of a single page.
                case "am":
                    {
                        termsUrl = "https://www.prinolio.com/Guide/Content/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_2";
                        privacyUrl = "https://www.prinolio.com/Guide/Content/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_1-c";
                        return true;
                    }
                case "nz":
                    {
                        termsUrl = "https://www.prinolio.com/Guide/Content/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_2";
                        privacyUrl = "https://www.prinolio.com/Guide/Content/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_1-c";
                        return true;
                    }
                case "aus":
                    {
                        termsUrl = "https://www.prinolio.com/Guide/Content/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_2";
                        privacyUrl = "https://www.prinolio.com/Guide/Content/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_1-c";
                        return true;
                    }
                default:
                    {
                        // "amt" and "amw" get their own pair of documents, assigned in the
                        // opposite order from the other branches.
                        if (region != null && region.StartsWith("am") == true)
                            if (region[2] == 't' || region[2] == 'w')
                            {
                                privacyUrl = "https://www.bradeno.com/Products/PrinoLio/PrivacyPolicy.pdf";
                                termsUrl = "https://www.bradeno.com/Products/PrinoLio/gb_an_ssp_bradeno_v2-6.pdf";
                                return true;
                            }
                        // This test compares the region as it was passed in, not the lower-cased
                        // copy, so it matches "fr" exactly.
                        if (region == "fr")
                        {
                            termsUrl = "https://www.prinolio.fr/Act_Guide/France/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_2";
                            privacyUrl = "https://www.prinolio.fr/Act_Guide/France/PrinoLioReseller/appendix_a_garlarel_reseller_terms_v1-2.htm#section_1-c";
                            return true;
                        }
                        // When no terms are known, both out values are empty strings and the
                        // method returns false, so callers can test the return value instead of
                        // checking for empty strings.
                        termsUrl = "";
                        privacyUrl = "";
                        return false;
                    }
            }

        }

        /// <summary>
        /// Gets the URL for getting support
        /// </summary>
        /// <returns></returns>
        public static regionalSupport GetRegionalSupportUrls(string region)
        {
            // Same normalisation and "am" prefix handling as the other region lookups. Each branch
            // fills only some fields of a new regionalSupport, and the rest keep whatever defaults
            // that type gives them.
            string myRegion = null;
            if (region == null)
                myRegion = region;
            else
                myRegion = region.ToLower();

            if (myRegion == "")
                myRegion = null;

            switch (myRegion)
            {
                // am is the only case that fills both the English and the French fields: a
                // multi-line phone text, support and mm addresses, and the SMS short code.
                case "am":
                    {
                        return new regionalSupport()
                        {
                            actPhone = "\u0009Use the support details for your language. \r\n\u0009*	Dial +44 (0)1767 602500 for support in English \r\n\u0009*	Dial +(1) 9493550106 for support in Spanish \r\n\u0009*	Call +33 (0) 345 090 1615 for support in French",
                            actSupport = "support-en.obravo@bradeno.com",
                            mmSupport = "support@bradeno.com",
                            smsSupport = "U.S. 264872",
                            actFrenchSupport = "support-fr.obravo@bradeno.com",
                            smsFrenchSupport = "U.S. 264872"
                        };
                    }
                // nz and aus set only the phone, the act support address and the mm support
                // address. No SMS support field is set for them.
                case "nz":
                    {
                        return new regionalSupport()
                        {

                            actPhone = "+64 9394 8401",
                            actSupport = "newzealand@obravo.co.uk",
                            mmSupport = "support@torvabex.co.nz",

                        };
                    }
                case "aus":
                    {
                        return new regionalSupport()
                        {

                            actPhone = "+61 883624677",
                            actSupport = "australia@obravo.co.uk",
                            mmSupport = "support@torvabex.com.au",

                        };
                    }

                default:
                    {
                        // The t and w variants differ only in mmSupport, which is an empty string
                        // for w. Any other third character, such as "ams", falls through to the fr
                        // test and then to the default.
                        if (region != null && region.StartsWith("am") == true)
                            if (region[2] == 't')
                            {
                                return new regionalSupport()
                                {

                                    actPhone = "+1 707 863 0633",
                                    actSupport = "support-eu.obravo@bradeno.com",
                                    mmSupport = "support@bradeno.com",
                                    smsSupport = "U.S. 264872"
                                };
                            }
                            else if (region[2] == 'w')
                            {
                                return new regionalSupport()
                                {

                                    actPhone = "+1 707 863 0633",
                                    actSupport = "support-eu.obravo@bradeno.com",
                                    mmSupport = "",
                                    smsSupport = "U.S. 264872"
                                };
                            }
                        // For fr only the French fields and smsSupport are set, and actPhone and
                        // actSupport are left unset.
                        if (region == "fr")
                        {
                            return new regionalSupport()
                            {

                                smsSupport = "+33 9 75 18 14 13",
                                mmFrenchSupport = "L’assistance technique d’Adagio fonctionne 24/7",
                                actFrenchSupport = "support@obravo.fr",
                                actFrenchPhone = "+33 1 5992 2361"
                            };
                        }
                        // The fallback for null, "gb" and any other unlisted code.
                        return new regionalSupport()
                        {

                            actPhone = "01767 602500",
                            actSupport = "support@obravo.co.uk",
                            mmSupport = "support@belvitix.com",
                            smsSupport = "07860 064754"
                        };
                    }
            }
        }


        /// <summary>
        /// Returns the settings for a new account owner, who is the logged in user of ACT.
        /// </summary>
        /// <returns></returns>
        public AccountSettings NewAccount()
        {

            // Builds the settings from the logged-in user's own contact record.
            Contact me = actfwk.CurrentUser.Contact;
            // May be null, meaning automatic. This value becomes the account's location, which
            // SavePreferences, DisableAccount and CreateTrial later pass to GetPrinoLioUrl.
            string myRegion = GetMySMSRegion();

            // maxSend is fixed at 500. Email and phone are read through field descriptors and cast
            // with 'as', so a missing or non-string value becomes null instead of throwing. The
            // user's ID, logon, database name and API URL identify this user to the service.
            AccountSettings acc = new AccountSettings
            {
                company = me.Company,
                contact = me.FullName,
                email = actfwk.Contacts.GetFieldDescriptor("EMAIL").GetValue(me) as string,
                phone = actfwk.Contacts.GetFieldDescriptor("PHONE").GetValue(me) as string,
                maxSend = 500,
                location = myRegion,
                actUser = actfwk.CurrentUser.UserLogOn,
                actUserId = actfwk.CurrentUser.ID,
                actDbName = actfwk.CurrentDatabase,
                actUrl = GetActWebApiUrl()
            };
            return acc;
        }

        /// <summary>
        /// way of finding out what the current ACT API url is
        /// </summary>
        /// <returns></returns>
        public string GetActWebApiUrl()
        {
            // Tries three sources in order: the framework's own API URL, then the admin database
            // preference "Act.ApiUrl", then the general preference "Act.API.Url".
            string ret = actfwk.GetAPC_API_URL();

            if (string.IsNullOrWhiteSpace(ret))
            {
                // Any non-null admin preference is returned at once through ToString, even when it
                // is empty, so the general preference is read only when the admin one is null.
                object adminGetDBPreference = actfwk.Preferences.UserPreferences.AdminGetDBPreference("Act.ApiUrl");
                if (adminGetDBPreference != null)
                    return adminGetDBPreference.ToString();
                else
                    ret = actfwk.Preferences.GetPreference("Act.API.Url");
            }

            return ret;
        }

        /// <summary>
        /// Gets the URL for the PrinoLio that the current user will use
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        public static string GetPrinoLioUrl(string region)
        {
            //custom url, if its configured, takes precedence.
            bool useCustom;
            // A config switch routes all traffic to a per-region URL from appSettings, keyed
            // "PrinoLioUrl.<region in lower case>". A null or blank region returns null, which
            // every caller treats as "invalid region".
            if (bool.TryParse(ConfigurationManager.AppSettings["UseCustomPrinoLioUrl"], out useCustom) && useCustom)
            {
                if (string.IsNullOrWhiteSpace(region))
                    return null;
                return ConfigurationManager.AppSettings[$"PrinoLioUrl.{region.ToLower()}"];
            }

            // Reached only when the custom URL switch is off or cannot be parsed as a boolean.
            string url;
            string myRegion = null;
            // Normalises as the other lookups do, except that null needs no branch because
            // myRegion starts as null.
            if (region != null)
                myRegion = region.ToLower();
            if (myRegion == "")
                myRegion = null;
            
            switch (myRegion)
            {
                // nz, aus and am share a single service address.
                case "nz":
                case "aus":
                case "am":
                    {
                        url = "https://www.bradeno.com/api/sms";
                        break;
                    }
                default:
                    {
                        // "amt" and "amw" use the same address as am. The two-character "am" has
                        // already matched above, so region[2] is always present here.
                        if (region != null && region.StartsWith("am") == true)
                            if (region[2] == 't' || region[2] == 'w')
                            {
                                url = "https://www.bradeno.com/api/sms";
                                break;
                            }
                        // Unlike the fr test in GetPrivacyTermsUrl, this one uses the lower-cased
                        // copy, so "FR" matches as well.
                        if (myRegion == "fr")
                        {
                            url = "https://www.prinolio.fr/api/sms";
                            break;
                        }
                        // Null, "gb" and every other code use the general service.
                        url = "https://www.prinolio.com/api/sms";
                        break;
                    }
            }

            // Every branch of the switch assigns url, so outside the custom setting this method
            // never returns null. The "Invalid Region" paths in the callers are reached only
            // through the custom appSettings branch, either with a blank region or with a missing
            // key.
            return url;
        }

        /// <summary>
        /// Returns true if the database has the text message activity type and its histories.
        /// </summary>
        /// <returns></returns>
        public bool isValidDatabase()
        {
            // Without the activity type none of the history types are checked, and the method
            // returns false at once.
            ActivityType activityType = actfwk.Activities.GetActivityType("PrinoLio_Text_Message");
            if (activityType == null)
                return false;

            // Only three history types are looked up. PRINOLIO_OUTPUT_MESSAGE is not part of this
            // check.
            HistoryType text_message_input = actfwk.Histories.GetHistoryType("PRINOLIO_INPUT_MESSAGE");
            HistoryType text_message_sending = actfwk.Histories.GetHistoryType("PRINOLIO_SENDING_MESSAGE");
            HistoryType text_message_sent = actfwk.Histories.GetHistoryType("PRINOLIO_SENT_MESSAGE");

            int missing = 0;
            if (text_message_input == null) missing++;
            if (text_message_sending == null) missing++;
            if (text_message_sent == null) missing++;

            // True only when all three history types exist. For example, a database with the
            // activity but no sending type gives missing = 1 and returns false.
            return missing == 0;
        }


        /// <summary>
        /// Does the initial setup of the database, adding histories and other configurations that may not have been added before.
        /// </summary>
        /// <returns></returns>
        public bool initialiseDatabase(out string responseMessage)
        {
            // Set up front so that every return path, including the role refusal, leaves the out
            // value defined.
            responseMessage = "";
            // Non-managers get false and an explanatory message before anything in the database is
            // read or changed.
            if (canInitialiseDatabase() == false)
            {
                responseMessage = "You must be a Manager or higher to initialise the ACT! database";
                return false;
            }

            try
            {
                // The branch chosen depends on this lookup: a missing type is created from scratch
                // with all four histories, while an existing type is extended with only the
                // histories it lacks.
                ActivityType text_message_type = actfwk.Activities.GetActivityType("PrinoLio_Text_Message");

                if (text_message_type == null)
                {
                    Debug.WriteLine("");
                    Debug.WriteLine("");
                    Debug.WriteLine("");
                    Debug.WriteLine("**************************************************************");
                    Debug.WriteLine("     Starting PrinoLio initialiseDatabase");
                    Debug.WriteLine("**************************************************************");
                    Debug.WriteLine("");
                    Debug.WriteLine("");
                    Debug.WriteLine("");
                    Debug.WriteLine("                Creating Histories");
                    Debug.WriteLine("--------------------------------------------------------------");

                    // The four response history types for a new activity type. Input uses
                    // RetainHistory and is the only one created with the final flag set to true.
                    // Sending and sent use ClearHistory, and output uses ClearAnswered.
                    Act.Framework.Activities.BareCustomHistoryType[] br = {
                        new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_INPUT_MESSAGE","",Act.Framework.Histories.HistoryClearType.RetainHistory,true),
                        new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_SENDING_MESSAGE","",Act.Framework.Histories.HistoryClearType.ClearHistory ,false),
                        new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_SENT_MESSAGE","",Act.Framework.Histories.HistoryClearType.ClearHistory ,false),
                        new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_OUTPUT_MESSAGE","",Act.Framework.Histories.HistoryClearType.ClearAnswered,false)
                    };

                    // Borrows the icon of the built-in Call activity type. If Call is missing,
                    // image_type is null, and the resulting exception is caught below and reported
                    // through responseMessage.
                    ActivityType image_type = actfwk.Activities.GetActivityType("Call");
                    actfwk.Activities.InsertCustomActivityType("PrinoLio_Text_Message", "", (System.Drawing.Image)image_type.Image, true, br);

                    // Reads the type back to confirm that the insert took effect, and does not
                    // trust the insert call alone.
                    text_message_type = actfwk.Activities.GetActivityType("PrinoLio_Text_Message");
                    if (text_message_type == null)
                    {
                        responseMessage = "Unable to create the Text Message activity";
                        return false;
                    }

                    responseMessage = "Histories Created";
                    Debug.WriteLine("                Histories Created");
                    Debug.WriteLine("--------------------------------------------------------------");
                    // This creation path is the only one that returns true.
                    return true;
                }

                // Counts the missing history types so the new response array can hold the existing
                // responses plus one slot for each missing type.
                int responses = 0;

                //PrinoLio Text Message is existing, so add other responses to it
                HistoryType text_message_input = actfwk.Histories.GetHistoryType("PRINOLIO_INPUT_MESSAGE");
                HistoryType text_message_sending = actfwk.Histories.GetHistoryType("PRINOLIO_SENDING_MESSAGE");
                HistoryType text_message_sent = actfwk.Histories.GetHistoryType("PRINOLIO_SENT_MESSAGE");
                HistoryType text_message_output = actfwk.Histories.GetHistoryType("PRINOLIO_OUTPUT_MESSAGE");

                if (text_message_input == null) responses++;
                if (text_message_sending == null) responses++;
                if (text_message_sent == null) responses++;
                if (text_message_output == null) responses++;

                // The responses already attached to the activity type. All of them are copied into
                // the new array so the update does not drop any.
                HistoryType[] responseTypes = actfwk.Histories.GetHistoryTypes(text_message_type, false, true);

                // For example, two existing responses with input and output missing gives an array
                // of 2 + 2 = 4, filled in order by counter.
                Act.Framework.Activities.BareCustomHistoryType[] newResponses = new Act.Framework.Activities.BareCustomHistoryType[responseTypes.Length + responses];
                bool retainsHistory = false;
                bool clearsAnswered = false;
                int counter = 0;
                // Copies each existing response and notes whether any of them already uses
                // RetainHistory or ClearAnswered. The clear types chosen below depend on those two
                // flags.
                for (; counter < responseTypes.Length; counter++)
                {
                    newResponses[counter] = new Act.Framework.Activities.BareCustomHistoryType(responseTypes[counter]);
                    if (responseTypes[counter].ClearType == HistoryClearType.RetainHistory)
                        retainsHistory = true;
                    else if (responseTypes[counter].ClearType == HistoryClearType.ClearAnswered)
                        clearsAnswered = true;
                }

                if (text_message_input == null)
                {
                    // If an existing response already retains history, the new input response uses
                    // ClearHistory instead, so adding it never creates a second RetainHistory
                    // response.
                    HistoryClearType clears = retainsHistory ? HistoryClearType.ClearHistory : HistoryClearType.RetainHistory;
                    newResponses[counter++] = new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_INPUT_MESSAGE", "", clears, false);
                }

                if (text_message_sending == null)
                {
                    // All three of these checks read the clearsAnswered value computed from the
                    // existing responses, and none of them updates it. If no existing response
                    // clears answered, sending, sent and output each get ClearAnswered. If one
                    // does, all three get ClearHistory.
                    HistoryClearType clears = clearsAnswered ? HistoryClearType.ClearHistory : HistoryClearType.ClearAnswered;
                    newResponses[counter++] = new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_SENDING_MESSAGE", "", clears, false);
                }

                if (text_message_sent == null)
                {
                    HistoryClearType clears = clearsAnswered ? HistoryClearType.ClearHistory : HistoryClearType.ClearAnswered;
                    newResponses[counter++] = new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_SENT_MESSAGE", "", clears, false);
                }

                if (text_message_output == null)
                {
                    HistoryClearType clears = clearsAnswered ? HistoryClearType.ClearHistory : HistoryClearType.ClearAnswered;
                    newResponses[counter++] = new Act.Framework.Activities.BareCustomHistoryType("PRINOLIO_OUTPUT_MESSAGE", "", clears, false);
                }

                // The update runs only when input, sending or sent is missing. When only the
                // output type is missing, the array is built but not saved.
                if (text_message_input == null || text_message_sending == null || text_message_sent == null)
                {
                    // Saves the whole array, existing responses included, as the activity type's
                    // response list.
                    actfwk.Activities.UpdateCustomActivityType(text_message_type, true, newResponses);
                    responseMessage = "Updated Text Message to include library responses";
                }
            }
            catch (Exception e)
            {
                // Schema or framework failures are reported here together with the exception's
                // message, and execution continues to the final return false.
                responseMessage = "Error Updating by Possilbe Database Scehma Update\r\n" + e.Message;
                Debug.WriteLine(responseMessage);
            }

            // Both the update path and the nothing-to-do path end here with false, so for an
            // existing type only responseMessage shows whether anything changed.
            return false;
        }

        /// <summary>
        /// This Function records the SMS message as having been sent, against a contact
        /// </summary>
        /// <returns></returns>
        public bool RecordHistory(Contact contact, sms message)
        {
            try
            {
                // The user the history is attributed to is the message's dbUserId when it has one,
                // and otherwise the current user.
                System.Guid myGuid = System.Guid.Empty;

                if (message.dbUserId.HasValue)
                    myGuid = message.dbUserId.Value;
                else
                    myGuid = actfwk.CurrentUser.ID;

                // Records a history of the sending type, using the time in the user's zone for
                // both times, a title built from the phone number, and the message text. The
                // current user's ID and the chosen user ID are the last two arguments. The
                // returned history is not used.
                var history = actfwk.Histories.CreateHistory(
                    contact,
                    System.Guid.Empty,
                    actfwk.Histories.GetHistoryType("PRINOLIO_SENDING_MESSAGE"),
                    false,
                    NowInMyTimezone(),
                    NowInMyTimezone(),
                    "Text Message to " + message.phoneNumber,
                    message.message,
                    null,
                    actfwk.CurrentUser.ID,
                    myGuid);
                    

                return true;
            }
            catch (Exception e)
            {
                // Any exception, including a missing sending history type or a null message,
                // becomes a plain false with no detail kept.
                return false;
            }
        }

        /// <summary>
        /// Returns the current date and time in the current users timezone (as defined in the database), or the 
        /// timezone of the computer.
        /// </summary>
        /// <returns></returns>
        private DateTime NowInMyTimezone()
        {
            // With a session time zone manager, DateTime.Now is converted from the server's zone
            // to the current user's zone. Otherwise the machine's local time is returned as it is.
            if (actTzManager != null)
                return Act.Framework.TimeZone.TimeZoneInfo.Convert(actTzManager.ServerTimeZone,
                actTzManager.CurrentTimeZone, DateTime.Now);
            else
                return DateTime.Now;


        }

        /// <summary>
        /// This Function records the SMS message as having been sent, against a contact
        /// </summary>
        /// <returns></returns>
        public bool RecordHistory(Dictionary<Contact,sms> messages)
        {
            // Each contact is handled in its own try block, so one failure does not stop the
            // remaining histories from being recorded.
            bool error = false;
            foreach (Contact contact in messages.Keys)
            {
                try
                {
                    sms message = messages[contact];
                    System.Guid myGuid = System.Guid.Empty;
                    
                        // Attribution uses the same rule as the single-message overload: dbUserId
                        // when present, otherwise the current user.
                        if (message.dbUserId.HasValue)
                            myGuid = message.dbUserId.Value;
                        else
                            myGuid = actfwk.CurrentUser.ID;


                    var history = actfwk.Histories.CreateHistory(
                        contact,
                        System.Guid.Empty,
                        actfwk.Histories.GetHistoryType("PRINOLIO_SENDING_MESSAGE"),
                        false,
                        NowInMyTimezone(),
                        NowInMyTimezone(),
                        "Text Message to " + message.phoneNumber,
                        message.message,
                        null,
                        actfwk.CurrentUser.ID,
                        myGuid);
                }
                catch (Exception e)
                {
                    // Only the fact that something failed is kept, not which contact or why.
                    error = true;
                }
            }


            // False when at least one history failed, even if the others were recorded. An empty
            // dictionary gives true.
            return !error;
        }

        /// <summary>
        /// Gets the serial number of this ACT! database
        /// </summary>
        /// <returns></returns>
        public string getActSerialNumber()
        {
            // Null or whitespace from the framework is turned into an empty string, so callers
            // never receive null.
            string SERIAL = actfwk.GetAMASerialNumber();

            if (!string.IsNullOrWhiteSpace(SERIAL))
                return SERIAL;
            else
                return "";

        }

        /// <summary>
        /// Formats a string accoring to the specification for sending in the request.
        /// It takes a Phone Number and cleans it into a raw unseparated number
        /// </summary>
        /// <returns></returns>
        public static string FormatPhoneNumber(PhoneNumber _PhoneNumberObj, int? _DefaultCountryCode, bool? _IncludeCountryCode)
        {
            // Builds a string of digits only, then either adds or removes the country code
            // depending on _IncludeCountryCode.
            string Retval = "";

            if (_PhoneNumberObj != null)
            {
                // The raw number is preferred, and the formatted number is used only when the raw
                // one is null or empty.
                string RawNumber = _PhoneNumberObj.RawNumber;
                if (string.IsNullOrEmpty(RawNumber))
                    RawNumber = _PhoneNumberObj.FormattedNumber;


                // If both numbers are empty, this first exception is the one thrown.
                if (string.IsNullOrEmpty(RawNumber) && string.IsNullOrEmpty(_PhoneNumberObj.RawNumber))
                    throw new Exception("You must set the Raw Phone Number when setting the phone number");
                if (string.IsNullOrEmpty(RawNumber))
                    throw new Exception("You must set the Formatted and Raw Phone Number when setting the phone number");

                Retval = "";

                // Keeps only the characters that char.IsDigit accepts. For example "+64 (9)
                // 555-1234" becomes "6495551234".
                foreach (char c in RawNumber)
                {
                    if (char.IsDigit(c))
                        Retval = Retval + c.ToString();
                }

                int CountryCode = _PhoneNumberObj.CountryCode;

                // A country code of 0 on the phone number is replaced by the default when one is
                // supplied. With no default it stays 0 and is then compared as the text "0".
                if (CountryCode == 0 && _DefaultCountryCode.HasValue == true)
                    CountryCode = _DefaultCountryCode.Value;

                // Only an explicit true takes this branch, and a null or false argument goes to
                // the local-format branch. For example, with code 64, "095551234" does not start
                // with "64", so the leading 0 is dropped and the result is "6495551234".
                if (_IncludeCountryCode == true)
                {
                    if (!string.IsNullOrEmpty(Retval))
                    {
                        // A number whose digits already begin with the country code's digits is
                        // taken as already prefixed and left as it is, even when it is a local
                        // number that just starts that way.
                        if (Retval.StartsWith(CountryCode.ToString()) == false)
                        {
                            if (Retval.StartsWith("0") && Retval.Length > 1)
                                Retval = Retval.Substring(1);
                            Retval = CountryCode.ToString() + Retval;
                        }
                    }
                }
                else
                {
                    // Local format strips a leading country code only if digits remain after it,
                    // then makes sure of a leading 0. For example, "6495551234" with code 64
                    // becomes "95551234" and then "095551234".
                    if (!string.IsNullOrEmpty(Retval) && Retval.StartsWith(CountryCode.ToString()) && Retval.Length > CountryCode.ToString().Length)
                        Retval = Retval.Substring(CountryCode.ToString().Length);

                    if (!string.IsNullOrEmpty(Retval) && Retval[0] != '0')
                        Retval = "0" + Retval;

                }
                return Retval;
            }
            else
            {
                // A null phone number always throws, whichever branch would otherwise apply.
                throw new Exception("Phone Number Missing");
            }

        }

        /// <summary>
        /// Formats a string accoring to the specification for sending in the request.
        /// It takes a Phone Number and cleans it into a raw unseparated number
        /// </summary>
        /// <returns></returns>
        public static string FormatPhoneNumber(PhoneNumber phoneNumberObj)
        {
            // Unlike the three-argument overload, this one always puts the number in international
            // form with a leading "+" and has no default country code.
            string Retval = "";

            if (phoneNumberObj != null)
            {
                string RawNumber = phoneNumberObj.RawNumber;
                if (string.IsNullOrEmpty(RawNumber))
                    RawNumber = phoneNumberObj.FormattedNumber;

                // Thrown when both the raw and the formatted number are empty.
                if (string.IsNullOrEmpty(RawNumber))
                    throw new Exception("You must set the Formatted and Raw Phone Number when setting the phone number");

                Retval = "";

                foreach (char c in RawNumber)
                {
                    if (char.IsDigit(c))
                        Retval = Retval + c.ToString();
                }

                int CountryCode = phoneNumberObj.CountryCode;

                // For example, formatted "09 555 1234" with code 64 gives "095551234", which loses
                // its 0 and gains 64, so the result is "+6495551234". A number with no digits at
                // all skips this step and returns just "+".
                if (!string.IsNullOrEmpty(Retval) && !Retval.StartsWith(CountryCode.ToString()))
                {
                    if (Retval.StartsWith("0") && Retval.Length > 1)
                        Retval = Retval.Substring(1);
                    Retval = CountryCode.ToString() + Retval;
                }

                return "+" + Retval;
            }
            else
            {
                throw new Exception("The phone number is invalid");
            }
        }

        /// <summary>
        /// Sends an sms with the specified supplier and userccount
        /// </summary>
        /// <returns></returns>
        public static bool? SendMessage(sms newMessage, out string responseText, string myRegion)
        {
            // A null or blank address, which is possible only through the custom URL setting,
            // makes the method return null instead of true or false.
            string url = GetPrinoLioUrl(myRegion);

            if (string.IsNullOrWhiteSpace(url))
            {
                responseText = "Invalid Region for account";
                return null;
            }

            string fullUrl = url + "/sendsms";
            using (var client = new HttpClient())
            {
                // The request below carries the absolute fullUrl, so HttpClient does not use this
                // BaseAddress to resolve it.
                client.BaseAddress = new Uri(fullUrl);
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The Basic credentials are built from the message's accountId and passed through
                // IxviVex.Base64.Encode before being set.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",IxviVex.Base64.Encode(String.Format("{0}_1$PASSWORD_PLACEHOLDER", newMessage.accountId)));


                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, fullUrl);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // The whole sms object is serialised with Json.NET, so its public property names
                // become the JSON field names the service receives.
                var serialised = JsonConvert.SerializeObject(newMessage);
                request.Content = new StringContent(serialised,
                                                      Encoding.UTF8,
                                                      "application/json");//CONTENT-TYPE header

                var response1 = client.SendAsync(request);

                // Blocks the calling thread until the response arrives. A network failure surfaces
                // here as an AggregateException, which GetInnerException can unwrap.
                response1.Wait();

                var body = response1.Result.Content.ReadAsStringAsync();
                body.Wait();

                var bodyResponse = body.Result;

                // The body is always read as a JSON string, on success and on error alike. A body
                // that is not a JSON string literal makes Json.NET throw out of the method, and an
                // empty body gives null.
                responseText = JsonConvert.DeserializeObject<string>(bodyResponse);


                // The result has three states: true for a success status, false for an HTTP error
                // with the reply text prefixed, and null for an invalid region.
                if (response1.Result.IsSuccessStatusCode == true)
                {
                    return true;
                }
                else
                {
                    responseText = "Error with submission\r\n" + responseText;
                    return false;
                }
            }
        }

        /// <summary>
        /// Sends a collection of messages to the API
        /// </summary>
        /// <param name="newMessage"></param>
        /// <param name="responseText"></param>
        /// <param name="myRegion"></param>
        /// <returns></returns>
        public static bool? SendMessages(List<sms> newMessage, out string responseText, string myRegion)
        {

            // An empty or null list returns false, not null, and no request is made.
            if (newMessage == null || newMessage.Count == 0)
            {
                responseText = "No messages to send";
                return false;
            }

            string url = GetPrinoLioUrl(myRegion);

            if (string.IsNullOrWhiteSpace(url))
            {
                responseText = "Invalid Region for account";
                return null;
            }

            string fullUrl = url + "/sendsms";
            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(fullUrl);
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The credentials come from the first message only, so every message in the list
                // is sent under that message's account.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", IxviVex.Base64.Encode(String.Format("{0}_1$PASSWORD_PLACEHOLDER", newMessage[0].accountId)));


                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, fullUrl);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // The list is serialised as a single JSON array and sent in one POST, so the
                // service accepts or rejects the batch as a whole.
                var serialised = JsonConvert.SerializeObject(newMessage);
                request.Content = new StringContent(serialised,
                                                      Encoding.UTF8,
                                                      "application/json");//CONTENT-TYPE header

                var response1 = client.SendAsync(request);

                response1.Wait();

                var body = response1.Result.Content.ReadAsStringAsync();
                body.Wait();

                var bodyResponse = body.Result;

                // The same string-only reading as SendMessage, so a non-string body throws out of
                // the method.
                responseText = JsonConvert.DeserializeObject<string>(bodyResponse);


                if (response1.Result.IsSuccessStatusCode == true)
                {
                    return true;
                }
                else
                {
                    responseText = "Error with submission\r\n" + responseText;
                    return false;
                }
            }
        }

        /// <summary>
        /// Converts the act region name into an PrinoLio region. If the act region name is not supported then 
        /// no region is used.
        /// </summary>
        /// <param name="actCountry"></param>
        /// <returns></returns>
        public static string CountryToGateway(string actCountry)
        {
            string rv;

            // Blank or null input gives null, which means the automatic or default gateway.
            if (string.IsNullOrWhiteSpace(actCountry))
            {
                rv = null;
                return rv;
            }

            // Australia, New Zealand and France map to their region codes. Canada is returned with
            // the caller's original casing. The URL lookups lower-case it later, so it falls to the
            // default gateway unless it matches a listed region code.
            switch (actCountry.ToLower())
            {
                case "australia":
                    rv = "aus";
                    return rv;
                case "new zealand":
                    rv = "nz";
                    return rv;
                case "france":
                    rv = "fr";
                    return rv;
                case "canada":
                    rv = actCountry;
                    return rv;
                // United Kingdom, Scotland and Great Britain all become "gb". No lookup in this
                // class lists "gb", so it receives the same default results as null.
                case "united kingdom":
                case "scotland":
                    rv = "gb";
                    return rv;
                case "great britain":
                    rv = "gb";
                    return rv;
            }

            // Null here means the default gateway is chosen in GetPrinoLioUrl.
            rv = null; //default gateway is automatic !!!

            return rv;
        }

        /// <summary>
        /// Loads the preferences from another source, for convenience
        /// </summary>
        /// <param name="actApiUrl"></param>
        /// <param name="actDbName"></param>
        /// <param name="actUsername"></param>
        /// <param name="actUserId"></param>
        /// <param name="myRegion"></param>
        /// <returns></returns>
        public static async Task<AccountSettings> LoadPreferences(string actApiUrl, string actDbName, string actUsername, Guid actUserId, string myRegion)
        {
            // Returns null both when the region is invalid and when the server replies with an
            // error, so callers cannot tell the two cases apart.
            AccountSettings ret;
            string url = GetPrinoLioUrl(myRegion);

            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }

            using (var client = new HttpClient())
            {
                // The four identifying values go in the query string of a GET to /accountsettings.
                UriBuilder uriBuilder = new UriBuilder(url + "/accountsettings");
                var query = HttpUtility.ParseQueryString(uriBuilder.Query);
                query["actUrl"] = actApiUrl;
                query["actDbName"] = actDbName;
                query["actUserId"] = actUserId.ToString();
                query["actUser"] = actUsername;


                // The query collection produced by ParseQueryString URL-encodes each value when
                // turned into a string, so spaces or ampersands in the database name are carried
                // safely.
                uriBuilder.Query = query.ToString();
                var myurl = uriBuilder.ToString();

                client.BaseAddress = new Uri(myurl);
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The credentials are built from actDbName.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", IxviVex.Base64.Encode(String.Format("{0}_1$PASSWORD_PLACEHOLDER", actDbName, actUserId)));

                // An empty relative address resolves to BaseAddress, which already holds the full
                // URL and query.
                var response = client.GetAsync("");
                // Although the method is declared async, it awaits nothing. It blocks on each
                // task, so the task it returns is already complete.
                response.Wait();

                if (response.Result.IsSuccessStatusCode == true)
                {
                    var body = response.Result.Content.ReadAsStringAsync();
                    body.Wait();

                    var bodyResponse = body.Result;

                    // Json.NET fills an AccountSettings from the reply, and properties that are
                    // missing keep their defaults.
                    ret = JsonConvert.DeserializeObject<AccountSettings>(bodyResponse);

                    return ret;
                }
                else
                {
                    return null;
                }

            }
        }


        /// <summary>
        /// Saves the current PrinoLio preferences to the PrinoLio preferences server 
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static async Task<string> SavePreferences(AccountSettings account)
        {
            string ret;

            // The account's location, which NewAccount takes from GetMySMSRegion, chooses the
            // server.
            string url = GetPrinoLioUrl(account.location);

            if (string.IsNullOrWhiteSpace(url))
            {
                return "Region is not valid";
            }

            using (var client = new HttpClient())
            {
                string fullUrl = url;
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The credentials are built from account.actDbName, the same way as in
                // LoadPreferences.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", IxviVex.Base64.Encode(String.Format("{0}_1$PASSWORD_PLACEHOLDER", account.actDbName, account.actUserId)));

                // PostAsJsonAsync from System.Net.Http.Formatting serialises the account with its
                // JSON formatter and posts it to /accountsettings.
                var response = client.PostAsJsonAsync(fullUrl + "/accountsettings", account);
                response.Wait();

                if (response.Result.IsSuccessStatusCode == true)
                {
                    var bodyResponse = response.Result.Content.ReadAsStringAsync().Result;
                    AccountSettings newAcc = JsonConvert.DeserializeObject<AccountSettings>(bodyResponse);

                    // A reply of null or one with a non-empty error field counts as failure. When
                    // the reply is null, newAcc?.error gives null and the message is just "Error:
                    // ".
                    if (newAcc == null || !string.IsNullOrEmpty(newAcc.error))
                    {
                        ret = "Error: " + newAcc?.error;
                    }
                    else
                    {
                        ret = "Account settings saved";
                    }
                }
                else
                {
                    // An HTTP error status gives a fixed message, and the response body is not
                    // read.
                    ret = "Error sending account settings";
                }



            }

            return ret;
        }

        /// <summary>
        /// Disables an account 
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public static async Task<string> DisableAccount(AccountSettings account)
        {
            string ret;

            // The region check and the request are the same as in SavePreferences.
            string url = GetPrinoLioUrl(account.location);

            if (string.IsNullOrWhiteSpace(url))
            {

                return "Region is not valid";
            }

            using (var client = new HttpClient())
            {
                string fullUrl = url;
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", IxviVex.Base64.Encode(String.Format("{0}_1$PASSWORD_PLACEHOLDER", account.actDbName, account.actUserId)));

                // This posts to the same /accountsettings endpoint with the same headers as
                // SavePreferences, so the server can tell a disable from a save only by the
                // account's contents.
                var response = client.PostAsJsonAsync(fullUrl + "/accountsettings", account);
                response.Wait();

                if (response.Result.IsSuccessStatusCode == true)
                {
                    var bodyResponse = response.Result.Content.ReadAsStringAsync().Result;
                    AccountSettings newAcc = JsonConvert.DeserializeObject<AccountSettings>(bodyResponse);

                    // A server reply that carries an error field is reported as an error.
                    if (newAcc != null && !string.IsNullOrEmpty(newAcc.error))
                    {
                        ret = "Error communicating with PrinoLio servers:\r\n" + newAcc.error;
                    }
                    else
                    {
                        // Unlike SavePreferences, a null reply here still counts as success and
                        // reports "Account disabled".
                        ret = "Account disabled";
                    }


                }
                else
                {
                    ret = "Error communicating with PrinoLio servers";
                }



            }

            return ret;
        }



        /// <summary>
        /// Walks the InnerException chain recursively and joins each message with CRLF, skipping
        /// the generic "One or more errors occurred." text. For example, an AggregateException
        /// wrapping an HttpRequestException wrapping a WebException yields the last two messages.
        /// Only the first inner exception of an aggregate is followed, and a null argument throws.
        /// </summary>
        public static string GetInnerException(Exception ex)
        {
            string ret = "";
            if (ex.Message != "One or more errors occurred.")
                ret = ex.Message + "\r\n";

            if (ex.InnerException != null)
                ret += GetInnerException(ex.InnerException);

            return ret;
        }

        public static async Task<string> CreateTrial(AccountSettings account)
        {
            string ret;

            // The account's location chooses the server, as in SavePreferences.
            string url = GetPrinoLioUrl(account.location);

            if (string.IsNullOrWhiteSpace(url))
            {
                return "Region is invalid";
            }

            using (var client = new HttpClient())
            {
                string fullUrl = url;
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", IxviVex.Base64.Encode(String.Format("{0}_1$PASSWORD_PLACEHOLDER", account.actDbName, account.actUserId)));

                // A trial posts to /accountsignup instead of /accountsettings, and the reply is
                // read as a Root.
                var response = client.PostAsJsonAsync(fullUrl + "/accountsignup", account);
                response.Wait();

                if (response.Result.IsSuccessStatusCode == true)
                {
                    var bodyResponse = response.Result.Content.ReadAsStringAsync().Result;

                    try
                    {
                        // With MissingMemberHandling.Error, any reply property that Root does not
                        // declare makes Json.NET throw, and the catch below returns that
                        // exception's message as the result.
                        Root newAcc = JsonConvert.DeserializeObject<Root>(bodyResponse, new JsonSerializerSettings
                        {
                            MissingMemberHandling = MissingMemberHandling.Error
                        });

                        // The error value is tested through ToString, so a non-string error value
                        // is also treated as a failure when its text is non-empty.
                        if (newAcc != null && newAcc.error != null && !string.IsNullOrEmpty(newAcc.error.ToString()))
                        {
                            ret = "Error: " + newAcc.error;
                        }
                        else
                        {
                            // A reply body of "null" leaves newAcc null, so this line throws a
                            // NullReferenceException. The catch below then returns that
                            // exception's message.
                            ret = newAcc.trialStatus;
                        }
                    }
                    catch (Exception ex)
                    {
                        ret = ex.Message;
                    }
                }
                else
                {
                    // An HTTP error status gives a fixed message, and the body is not read.
                    ret = "Problem creating trial account";
                }


            }

            return ret;
        }

        #endregion

        #region Misc

        /// <summary>
        /// Gets the templates folder of the current database
        /// </summary>
        /// <returns></returns>
        public string GetDatabaseTemplatesFolder()
        {

            string dbName = "";
            string retval = "";
            try
            {
                // The Templates folder sits in a folder named after the database, next to the
                // database file. For example, a DatabasePath of C:\Data\Sales.pad with database
                // Sales gives C:\Data\Sales\Templates.
                string folder = Path.GetDirectoryName(actfwk.ActDatabase.DatabasePath);
                dbName = actfwk.CurrentDatabase;
                retval = folder + "\\" +dbName + "\\Templates";
            }
            catch (Exception e)
            {
                // On failure the exception message is returned in place of a path.
                // LoadTemplateList then finds no such directory and returns an empty list.
                retval = e.Message;
            }

            return retval;
        }

        /// <summary>
        /// Gets the templates of the current database
        /// </summary>
        /// <returns></returns>
        public string[] LoadTemplateList(string setTemplateName = null)
        {
            String templatesFolder = GetDatabaseTemplatesFolder();

            // Returns the full paths of the .xml files directly in the folder, without searching
            // subfolders. A missing folder gives an empty array instead of an exception.
            if (Directory.Exists(templatesFolder) == true)
                return Directory.GetFiles(templatesFolder, "*.xml");
            else
                return new string[0];

        }
        #endregion
    }

}
