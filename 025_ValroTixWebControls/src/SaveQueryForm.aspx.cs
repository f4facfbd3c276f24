/*
 * Sets up a save-query dialog page. Before init it applies the session's theme to the DevExpress
 * controls. On load it requires a logged-on framework session and a particular license. On the
 * first request only, it localizes the captions and configures the file manager to list query
 * files under the editor supplemental folder, opening in "SavedQueries" with single selection.
 * Postbacks skip this setup and keep the control state already established.
 */
using Act.Framework;
using Act.Framework.SupplementalFiles;
using Act.Shared.Licensing;
using Act.Web.Framework;
using System;
using ValroTix.Lang;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    // -------------------------------------------------------------------------
    public partial class SaveQueryForm : Page
    {
        /// <summary>
        /// Assigned on every load and stays null until Page_Load runs.
        /// </summary>
        private ActFramework m_ActFramework = null;

        // ---------------------------------------------------------------------
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // When the session has no "Theme" entry, the null-conditional operator passes null as
            // the global theme.
            DevExpress.Web.ASPxWebControl.GlobalTheme = this.ACTSessionManager.ACTSession["Theme"]?.ToString();
        }

        // ---------------------------------------------------------------------
        protected void Page_Load(object sender, EventArgs e)
        {
            m_ActFramework = (ActFramework)this.ACTSessionManager.Framework;

            // A missing framework and a framework that is not logged on raise the same exception.
            if (m_ActFramework == null)
                throw new NotLoggedOnException();

            if (m_ActFramework.IsLoggedOn == false)
                throw new NotLoggedOnException();

            LicenseManager LicenseManager = m_ActFramework.LicenseManager;

            // Loading continues only when the tier is Academic and the serial is premium plus; any
            // other combination throws.
            if ((LicenseManager.ProductTier != ProductTier.Academic) ||
                (LicenseManager.IsSerialPremiumPlus == false))
                throw new Exception("Invalid Time!");

            if (!(IsPostBack))
            {
                LanguageSelector.GetInstance().SetCurrentCulture();
                this.Title = Strings.CAPTION_SAVE;
                ASPxLabel1.Text = Strings.TemplateBrowser_Page_Load_Selected_File__;
                // Clears any earlier selection so the dialog opens with no file chosen.
                FileManager.SelectedFile = null;
                // Restricts the listing to files with the query extension.
                FileManager.Settings.AllowedFileExtensions = new string[] { Constants.QUERY_FILE_EXTENSION.ToString() };
                // The root is the main folder derived from the editor supplemental folder.
                FileManager.Settings.RootFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(m_ActFramework, SupplementalType.Editor));
                FileManager.Settings.EnableMultiSelect = false;
                FileManager.Settings.InitialFolder = "SavedQueries";
                FileManager.SettingsFileList.View = DevExpress.Web.FileListView.Details;
                FileManager.SettingsAdaptivity.Enabled = true;
                // Uploading is switched off, so the dialog can only browse existing files.
                FileManager.SettingsUpload.Enabled = false;

                btnOK.Text = Strings.WCAPTION_OK;
                btnCancel.Text = Strings.WCAPTION_Cancel;
            }
        }

        // ---------------------------------------------------------------------
        protected void FileManager_SelectedFileOpened(object sender, DevExpress.Web.FileManagerFileOpenedEventArgs e)
        {

        }

        // ---------------------------------------------------------------------
    }
    // -------------------------------------------------------------------------
}
// -----------------------------------------------------------------------------
