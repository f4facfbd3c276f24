/*
 * Builds the URLs and form-encoded POST bodies for the web import pages from the current web
 * database entry. RefreshConfigVals copies the server, virtual folder and database credentials
 * from the address-book service into fields. The URL and post-data properties are computed from
 * those fields on every read, and WebActConnect refreshes them before each export. The caller sets
 * the export type, activity type and text, and a HEAD request against a test page checks that the
 * server answers.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using Act.Outlook.Service.Web;
using APFWOutlookServiceClient;
using System.Security;
using ScratchPad.Common.Properties;
using Microsoft.Win32;


namespace ScratchPadWeb
{
    class WebExportConfig : IWebExportConfig
    {
        private const string STATUS_PAGE = "SPImportStatus.aspx";
        private const string LOGIN_PAGE = "SilentLogin.aspx";
        private const string FAIL_PAGE = "SPImportStatus.aspx?loginFailed=true";
        private const string SUCCESS_PAGE = "SPImportManager.aspx";
        private const string TEST_PAGE = "TestAccess.htm";
        private const string STATIC_FOLDER = "StaticContent";
        private const string SPIMP_DIR = "SPImport";

        /// <summary>
        /// RefreshConfigVals copies these from the address-book entry; _dbPassword holds the
        /// password as stored, which IsConfigPasswordEmpty compares with the encrypted form of an
        /// empty string.
        /// </summary>
        private string _webServer;
        private string _virtual;
        private string _dbServer;
        private string _dbName;
        private string _dbUserName;
        private string _dbPassword;

        private string _appPath;
        private Security _sec;

        public WebExportConfig()
        {
            // Directory part of the executing assembly's CodeBase, used by buildStaticPageURL.
            _appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            _sec = new Security();
            RefreshConfigVals();
        }

        public void RefreshConfigVals()
        {
            // The cast requires the registered IOutlookAddressBookService to be this concrete
            // class and the first address book to be a WebDatabaseInfo.
            ScratchPadWebOutlookAddressBookService addrBook = (ScratchPadWebOutlookAddressBookService)Services.GetServiceProvider().GetService(typeof(Act.Outlook.Service.Interfaces.IOutlookAddressBookService));
            WebDatabaseInfo wdi = addrBook.FirstAddressBook as WebDatabaseInfo;

            _webServer = wdi.Url;
            _virtual = wdi.VirtualFolderName;
            _dbServer = wdi.Host;
            _dbName = wdi.Database;
            _dbUserName = wdi.UserName;
            _dbPassword = wdi.Password;
        }

        #region IWebExportConfig

        public string LoginURL
        {
            get { return buildURL(LOGIN_PAGE, false); }
        }

        public string StatusPageURL
        {
            get { return buildURL(STATUS_PAGE, true); }
        }

        public string TestPageURL
        {
            get { return buildURL(TEST_PAGE, true); }
        }

        public bool IsConfigPasswordEmpty
        {
            get
            {
                Security security = new Security();
                string blankEncryptedPassword = security.Encrypt("");
                return (blankEncryptedPassword == _dbPassword);
            }
        }
        public string EncryptSecureString(System.Security.SecureString secureString)
        {
            Security security = new Security();
            return security.Encrypt(secureString.ToClearString());
        }

        /// <summary>
        /// Sends a HEAD request to TestPageURL with a five-second timeout and no keep-alive, and
        /// returns true only for status 200. Error statuses usually surface as a WebException from
        /// GetResponse, whose message becomes failReason.
        /// </summary>
        public bool ValidateServerConnection(out string failReason)
        {
            failReason = string.Empty;
            bool isValid = false;
            try
            {
                var conn = (HttpWebRequest)HttpWebRequest.Create(TestPageURL);
                conn.Method = "HEAD";
                conn.KeepAlive = false;
                conn.Timeout = 5000; //Arbitrary to avoid to long of timeout
                var response = (HttpWebResponse)conn.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    isValid = true;
                }
                else
                {
                    failReason = "Unexpected status code: " + response.StatusCode.ToString();
                }
                if (response != null)
                {
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                failReason = ex.Message; 
                isValid = false;
            }
            return isValid;
        }
        public string ExportPostData
        {
            get { return BuildExportPostData(); }
        }

        public string StatusPostData
        {
            get { return BuildStatusPostData(); }
        }

        public WebActivityType ActivityType { get; set; }

        public WebExportType ExportType { get; set; }

        public string ExportData { get; set; }

        #endregion

        #region PrivateMethods

        private string BuildExportPostData()
        {
            // info is the encrypted database string and regarding is the export text, both
            // percent-escaped; irecType is the enum name, such as Note, and iaType is the activity
            // type's numeric value. A null ExportData is sent as an empty regarding.
            string postDataTemplate = "info={0}&regarding={1}&redirUrl={2}&failURL={3}&spImport=true&forceLogin=true&irecType={4}&iaType={5}";
            string postData = string.Format(postDataTemplate, Uri.EscapeDataString(BuildDatabaseInfo()), Uri.EscapeDataString(ExportData ?? ""), buildURL(SUCCESS_PAGE, true), buildURL(FAIL_PAGE, true), ExportType.ToString(), ((int)ActivityType).ToString());

            return postData;
        }

        private string BuildStatusPostData()
        {
            string postDataTemplate = "dbServer={0}&dbName={1}&userName={2}";
            return string.Format(postDataTemplate, _dbServer, _dbName, _dbUserName);
        }

        /// <summary>
        /// With _webServer W and _virtual V, the status page gives
        /// W/V/SPImport/SPImportStatus.aspx, and the login page, which sits outside the import
        /// folder, gives W/V/SilentLogin.aspx.
        /// </summary>
        private string buildURL(string page, bool isImportFolder)
        {
            string urlTemplate = "{0}/{1}/{2}{3}";
            string built = (isImportFolder) ? SPIMP_DIR + "/" : string.Empty;
            return string.Format(urlTemplate, _webServer, _virtual, built, page);
        }

        /// <summary>
        /// Joins the assembly directory, StaticContent and the page name with the platform
        /// separator.
        /// </summary>
        private string buildStaticPageURL(string page)
        {
            char slash = Path.DirectorySeparatorChar;
            string template = "{0}" + slash + STATIC_FOLDER + slash + "{1}";
            return string.Format(template, _appPath, page);
        }

        private string BuildDatabaseInfo()
        {
            // With server S, database D, user U and stored password P, the plain string before
            // encryption is S|D|U|P.
            string dbInfoTemplate = "{0}|{1}|{2}|{3}";
            string dbInfo = string.Format(dbInfoTemplate, _dbServer, _dbName, _dbUserName, _dbPassword);

            Security sec = new Security();

            return sec.Encrypt(dbInfo);
        }

        #endregion
    }
}
