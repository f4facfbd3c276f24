/*
 * Shows a single-file picker to a logged-on user whose licence is the Premium tier with a Premium
 * Plus serial. Before any control is built, the session's browser theme is applied to every
 * DevExpress control. Each load checks the session, the login and the licence, and throws if any
 * check fails. On the first request only, the file manager is set up in one of two modes chosen by
 * a query flag: Excel files under the external-tables supplemental folder, or template files under
 * the misc-tables one.
 */
using System;

using Act.Framework.SupplementalFiles;

using ValroTix.Lang;
using ValroTix.Web.Shared;

using DevExpress.Web;


namespace ValroTix.Web.Controls
{
    public class TemplateBrowser : Act.Web.Framework.Page
    {
        #region Properties (private)

        private Act.Framework.ActFramework _act_framework = null;

        /// <summary>
        /// Set from the query string on every load, postbacks included, and picks which of the two
        /// file-manager setups is applied.
        /// </summary>
        private bool _is_all_file_type = false;

        #endregion


        #region Controls

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ASPxLabel ASPxLabel1;
        protected ASPxLabel lblFileName;
        protected ASPxFileManager FileManager;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnOK;

        #endregion


        #region Event/Trigger

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // If the session holds no theme, the null-conditional passes null on to GlobalTheme
            // instead of throwing.
            string theme = ACTSessionManager.ACTSession["BrowserTheme"]?.ToString();

            DevExpress.Web.ASPxWebControl.GlobalTheme = theme;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            _act_framework = (Act.Framework.ActFramework)ACTSessionManager.Framework;

            // A missing framework and a logged-off one end in the same exception, so callers
            // cannot tell them apart.
            if (_act_framework == null)
                throw new Act.Framework.NotLoggedOnException();

            if (_act_framework.IsLoggedOn == false)
                throw new Act.Framework.NotLoggedOnException();

            Act.Shared.Licensing.LicenseManager lm = _act_framework.LicenseManager;

            // Both licence conditions must hold, and either failure throws the same message.
            if (lm.ProductTier != Act.Shared.Licensing.ProductTier.Premium)
                throw new Exception("File Browser not licensed.");

            if (lm.IsSerialPremiumPlus == false)
                throw new Exception("File Browser not licensed.");

            // Only the exact lowercase string "true" sets the flag; a missing parameter or any
            // other value leaves it false.
            if (Page.Request[ValroTixConstants.OnlyDir]?.ToString() == "true")
                _is_all_file_type = true;

            // Everything below runs only on the initial request, so postbacks keep the settings
            // applied then rather than rebuilding them.
            if (Page.IsPostBack)
                return;

            // For Language purposes
            LanguageSelector l = LanguageSelector.GetInstance();
            // The culture is set first so the localized Strings read below resolve in the user's
            // language.
            l.SetCurrentCulture();

            Title = Strings.CAPTION_OPEN;
            ASPxLabel1.Text = Strings.TemplateBrowser_Page_Load_Selected_File__;

            if (_is_all_file_type)
            {
                // With the flag set, only the Excel extension is listed, rooted at the
                // external-tables supplemental folder.
                FileManager.Settings.AllowedFileExtensions = new string[] { ValroTixConstants.DotExcelFileExtension };
                FileManager.Settings.RootFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(_act_framework, SupplementalType.ExternalTables));
                FileManager.Settings.InitialFolder = ValroTixConstants.Dot;
            }
            else
            {
                FileManager.Settings.AllowedFileExtensions = new string[] { ValroTixConstants.TemplateFileExtension };
                FileManager.Settings.RootFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(_act_framework, SupplementalType.MiscTables));
                FileManager.Settings.InitialFolder = ValroTixConstants.TemplateInitialFolder;
            }
            
            // One file at a time, in a details list, with uploads turned off, so the page only
            // browses.
            FileManager.Settings.EnableMultiSelect = false;
            FileManager.SettingsFileList.View = FileListView.Details;
            FileManager.SettingsAdaptivity.Enabled = true;
            FileManager.SettingsUpload.Enabled = false;

            btnOK.Value = Strings.WCAPTION_OK;
            btnCancel.Value = Strings.WCAPTION_Cancel;
        }

        protected void FileManager_SelectedFileOpened(object source, FileManagerFileOpenedEventArgs e)
        {
        }
        #endregion
    }
}
