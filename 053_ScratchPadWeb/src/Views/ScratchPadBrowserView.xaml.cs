/*
 * Browser window that shows the web import pages. Its embedded WebBrowser exposes a script manager
 * to page script and posts form data through Navigate, and the window loads the status page when
 * it opens.
 */
using System;
using System.Windows;
using Act.Outlook.Service.Web;

namespace ScratchPadWeb.Views
{
    public partial class ScratchPadBrowserView : Window, IWebNavigate
    {
        private ScratchPadBrowserViewScriptManager _scriptManager;
        private IWebExportConfig _webExportConfig;

        public ScratchPadBrowserView(IWebExportConfig webExportConfig)
        {
            InitializeComponent();

            _webExportConfig = webExportConfig;
            _scriptManager = new ScratchPadBrowserViewScriptManager(this, webExportConfig);
            // Page script reaches CloseForm and InitiateExport through window.external.
            webBrowser.ObjectForScripting = _scriptManager;

            //Modify form Height and Width based on export type
            switch(_webExportConfig.ExportType)
            {
                // Only these three types are sized here; any other value keeps the size set in
                // XAML.
                case WebExportType.Activity:
                    this.Height = 525;
                    this.Width = 720;
                    break;
                case WebExportType.History:
                    this.Height = 500;
                    this.Width = 710;
                    break;
                case WebExportType.Note:
                    this.Height = 500;
                    this.Width = 725;
                    break;
            }

        }
        #region IWebNavigate Members

        public void Navigate(Uri entryPoint, byte[] postData, string additionalHeaders)
        {
            // An empty target name loads the page into the control itself rather than into a named
            // frame.
            webBrowser.Navigate(entryPoint, string.Empty, postData, additionalHeaders);
        }

        #endregion
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Load Status Page 
            _scriptManager.LoadStatusPage();
        }

    }
}
