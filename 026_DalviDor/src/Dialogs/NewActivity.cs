/*
 * Hosts a web page in a Windows Forms dialog to create an activity on an Act! web server. The
 * constructor stores the caller's details and the server address. LogOn posts these details as
 * form data to silentLogin.aspx, together with a redirect to the activity helper page. The form is
 * exposed to page script as ObjectForScripting, so the page can report the login result through
 * setLoginStatus. Each browser event checks whether the page body asks for the window to close,
 * and closes the form when it does.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace DalviDor.Dialogs
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class NewActivity : Form
    {
        protected object flags = 0;
        protected object targetFrame = string.Empty;
        protected byte[] postData = null;
        protected object headers = string.Empty;
        protected IWin32Window _parent = null;
        protected string displayName = string.Empty;
        protected string emailAddress = string.Empty;
        protected string _databaseInfo = null;
        protected Guid[] _contactGuids = null;
        protected string _creationTime = null;
        protected string _subject = null;
        protected string _body = null;
        /// <summary>
        /// Set only by setLoginStatus, which page script calls.
        /// </summary>
        protected bool isLoggedIn = false;
        /// <summary>
        /// Fallbacks the constructor uses when the url or virtual folder argument is empty.
        /// </summary>
        protected string defaultURL = string.Empty;
        protected string defaultVirtual = string.Empty;
        protected string url = string.Empty;
        protected string virtualName = string.Empty;

        public NewActivity(IWin32Window parent, string displayName, string emailAddress, string databaseInfo,
            Guid[] ContactGuids, string creationTime, string subject, string body, string url, string virtualFolderName)
        {
            try
            {
                InitializeComponent();
                WebBrowser.AllowWebBrowserDrop = false;
                WebBrowser.IsWebBrowserContextMenuEnabled = false;
                WebBrowser.WebBrowserShortcutsEnabled = false;
                // ComVisible on the class together with this assignment lets script in the loaded
                // page call public members such as setLoginStatus and btnExit_Click.
                WebBrowser.ObjectForScripting = this;
                // The browser starts on about:blank; nothing is sent to the server until LogOn is
                // called.
                WebBrowser.Navigate("about:blank", null, null, null);
                _parent = parent;
                this.displayName = displayName;
                this.emailAddress = emailAddress;
                _databaseInfo = databaseInfo;
                _contactGuids = ContactGuids;
                _creationTime = creationTime;
                _subject = subject;
                _body = body;
                this.url = url;
                // An empty url falls back to defaultURL, and an empty folder name falls back to
                // defaultVirtual in the same way below.
                if (url.Length == 0)
                {
                    this.url = defaultURL;
                }
                virtualName = virtualFolderName;
                if (virtualName.Length == 0)
                {
                    virtualName = defaultVirtual;
                }
            }
            catch (Exception)
            {
            }
        }

        public void LogOn()
        {
            try
            {
                string contactIds = string.Empty;
                // The GUIDs are joined with commas, so two contacts give "guid1,guid2" and an
                // empty array gives an empty string.
                foreach (Guid contactGuid in _contactGuids)
                {
                    if (contactIds != string.Empty)
                        contactIds += ",";
                    contactIds += contactGuid.ToString();
                }
                // The subject is XML-escaped and then URL-encoded, so "A & B" is sent as the
                // encoded form of "A &amp; B".
                string escapedSubject = SecurityElement.Escape(_subject);
                // Both addresses are built as {url}/{virtualName}/page, so a trailing slash on url
                // or virtualName produces a doubled slash.
                Uri redirectUri = new Uri(string.Format("{0}/{1}/{2}", url, virtualName, "Activities/OutlookActivityHelper.aspx"));
                // Each value is URL-encoded on its own, so characters such as & or = inside a
                // field cannot split the form data.
                string formData = string.Format(
                    "info={0}&name={1}&email={2}&redirUrl={3}&contactIDs={4}&creationTime={5}&subject={6}&body={7}",
                    HttpUtility.UrlEncode(_databaseInfo),
                    HttpUtility.UrlEncode(displayName),
                    HttpUtility.UrlEncode(emailAddress),
                    HttpUtility.UrlEncode(redirectUri.OriginalString),
                    HttpUtility.UrlEncode(contactIds),
                    HttpUtility.UrlEncode(_creationTime),
                    HttpUtility.UrlEncode(escapedSubject),
                    HttpUtility.UrlEncode(_body));
                byte[] postBytes = Encoding.UTF8.GetBytes(formData);
                string contentTypeHeader = "Content-Type: application/x-www-form-urlencoded";
                Uri loginUri = new Uri(string.Format("{0}/{1}/{2}", url, virtualName, "silentLogin.aspx"));
                // Passing post bytes makes the WebBrowser send a POST with the form-urlencoded
                // header, and the empty target frame loads the response into this control.
                WebBrowser.Navigate(loginUri, string.Empty, postBytes, contentTypeHeader);
            }
            catch (Exception)
            {
            }
        }

        public void setLoginStatus(string status)
        {
            try
            {
                // The comparison ignores case, so "True" counts as logged in; any other value
                // closes the dialog.
                isLoggedIn = status.ToLower() == "true";
                if (!isLoggedIn)
                {
                    Close();
                }
            }
            catch (Exception)
            {
            }
        }

        private void NewActivity_Load(object sender, EventArgs e)
        {
        }

        public void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void NewActivity_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Parent is the Control.Parent property, not the _parent window passed to the
            // constructor.
            if (this.Parent != null)
            {
                this.Parent.Focus();
            }
        }

        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // All four browser events run the same check, so the close request is caught at
            // whichever stage first exposes the page body.
            TryToCloseWindow();
        }

        private void WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            TryToCloseWindow();
        }

        private void WebBrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            TryToCloseWindow();
        }

        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            TryToCloseWindow();
        }

        private void TryToCloseWindow()
        {
            // Each link of the chain is checked because the document or its body can be absent
            // while a page is still loading.
            if (WebBrowser != null
                && WebBrowser.Document != null
                && WebBrowser.Document.Body != null
                && WebBrowser.Document.Body.OuterHtml != null)
            {
                string bodyHtml = WebBrowser.Document.Body.OuterHtml;
                // The match is case-sensitive and may occur anywhere in the body HTML; Stop halts
                // any loading still under way before the form closes.
                if (bodyHtml.IndexOf("Close This Window") >= 0)
                {
                    WebBrowser.Stop();
                    Close();
                }
            }
        }
    }
}
