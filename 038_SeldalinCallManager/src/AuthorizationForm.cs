// The RingCentral sign-in page in a window of its own: it opens the authorization address and, when the page sends the
// browser on to the redirect address, takes the code from it, closes, and has the code exchanged for tokens.
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public class AuthorizationForm : Form
    {
        private readonly WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };

        public AuthorizationForm(string url)
        {
            Text = "RingCentral";
            ClientSize = new Size(520, 640);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(browser);
            browser.Navigating += OnNavigating;
            browser.Navigate(url);
        }

        private async void OnNavigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (!e.Url.AbsoluteUri.StartsWith(API.redirectURI, StringComparison.OrdinalIgnoreCase)) return;
            e.Cancel = true;
            string code = HttpUtility.ParseQueryString(e.Url.Query)["code"];
            Close();
            if (!string.IsNullOrEmpty(code)) await API.GetAccessToken(code);
        }
    }
}
