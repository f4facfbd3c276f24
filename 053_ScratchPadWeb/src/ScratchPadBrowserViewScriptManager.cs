/*
 * Exposes CloseForm and InitiateExport to page script in the browser window. It posts form data
 * built from the export configuration by passing it to the window's IWebNavigate implementation.
 */
using System;
using System.Text;
using System.Windows;
using System.Runtime.InteropServices;

namespace ScratchPadWeb
{
    /// <summary>
    /// ComVisible is required for an object to serve as the WPF WebBrowser's ObjectForScripting.
    /// </summary>
    [ComVisible(true)]
    public class ScratchPadBrowserViewScriptManager
    {
        private Window _host;
        private IWebExportConfig _config;

        public ScratchPadBrowserViewScriptManager(Window host, IWebExportConfig config)
        {
            _host = host;
            _config = config;
        }

        public void CloseForm()
        {
            _host.Close();
        }

        public void InitiateExport()
        {
            NavigateWebBrowser(_config.ExportPostData, _config.LoginURL);
        }

        internal void LoadStatusPage()
        {
            NavigateWebBrowser(_config.StatusPostData, _config.StatusPageURL);
        }

        private void NavigateWebBrowser(string postData, string URL)
        {
            byte[] byteArray = Encoding.UTF8.GetBytes(postData);
            string headers = "Content-Type: application/x-www-form-urlencoded" + Environment.NewLine;
            Uri url = new Uri(URL);

            IWebNavigate host = _host as IWebNavigate;
            // If the window does not implement IWebNavigate, the request is dropped without
            // notice; the Uri constructor above still throws on a malformed URL.
            if (host != null)
            {
                host.Navigate(url, byteArray, headers);
            }
        }

    }
}
