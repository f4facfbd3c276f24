/*
 * Hosts a DevExpress rich-text editor for the template files in the supplemental Templates folder.
 * The constructor applies DevExpress web defaults, PreInit applies the session theme, and
 * Page_Load rejects any request without a logged-on framework and the required license and user
 * level. On the first request Page_Load also sets culture and title, and on every request it
 * points the editor at the templates folder. A callback opens a requested file only if it resolves
 * inside that folder, and saving rewrites any non-.doc document as a .doc file through an
 * in-memory round trip.
 */
using System;
using System.Web;
using Act.Web.Framework;
using Act.Framework;
using Act.Framework.SupplementalFiles;
using DevExpress;
using System.IO;
using System.Data.SqlClient;
using ValroTix.Utilities;
using DevExpress.Web;
using ValroTix.Web.Shared;
using DevExpress.XtraRichEdit;
using DevExpress.Web.ASPxRichEdit;
using Act.Shared.Licensing;
using ValroTix.Lang;
using System.Web.Configuration;
using DevExpress.Utils;

namespace ValroTix.Web.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public class TemplateEditor : Page
    {
        #region "Public Methods"

        protected void Page_PreInit(object sender, EventArgs e)
        {
            // PreInit runs before the controls are built, so the theme is set before they render;
            // a missing "Theme" session entry yields a null theme.
            ASPxWebControl.GlobalTheme = ACTSessionManager.ACTSession["Theme"]?.ToString();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The framework is kept in a field because SetControls and RichEdit_Callback both use
            // it to find the templates folder.
            _framework = (ActFramework)ACTSessionManager.Framework;

            if(_framework == null)
                throw new NotLoggedOnException();

            // Each of the three license checks throws the same message, so a failing request
            // cannot tell which condition stopped it.
            if (_framework.IsLoggedOn)
            {
                var licenseManager = (LicenseManager)_framework.LicenseManager;
                if (licenseManager.ProductTier != ProductTier.EduPro)
                    throw new Exception(Strings.NotForDebug_SC);

                if (!licenseManager.IsSerialPremiumPlus)
                    throw new Exception(Strings.NotForDebug_SC);

                if (!WebHelper.IsStdUserOrHigher(_framework, licenseManager))
                    throw new Exception(Strings.NotForDebug_SC);
            }
            else
            {
                throw new NotLoggedOnException();
            }

            // Culture and title are set on the first request only, while SetControls runs on
            // postbacks and callbacks too, so the work directory is set before the callback and
            // save handlers run.
            if (!IsPostBack)
            {
                SetCultureAndTitle();
            }
            SetControls();
        }
        private void SetControls()
        {
            rich.WorkDirectory = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(_framework, SupplementalType.Templates));
            rich.SettingsDocumentSelector.CommonSettings.InitialFolder = Strings.Template_File_Folder;
            rich.SettingsDialogs.SaveFileDialog.DisplaySectionMode = SaveFileDialogDisplaySectionMode.ShowServerSection;
            rich.ViewMergedData = false;
        }
        private void SetCultureAndTitle()
        {
            LanguageSelector languageSelector = LanguageSelector.GetInstance();
            languageSelector.SetCurrentCulture();
            Title = Strings.MailMergeForm_LoadStrings_Template_Editor;
        }
        #endregion "Public Methods"

        #region "DevEx Partial Class Methods and Events"        
        #region "ASPxRichEdit Specific"

        protected void RichEdit_Callback(object source, CallbackEventArgsBase e)
        {
            // The parameter comes from the client and is treated as a path relative to the
            // templates folder.
            string virtPath = (string)e.Parameter;

            if (!string.IsNullOrEmpty(virtPath))
            {
                virtPath = WebHelper.RemoveTemplateFilesFolderFromPath(virtPath);
                string templateFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(_framework, SupplementalType.Templates));
                virtPath = Path.Combine(@templateFolder, virtPath);
                // If the combined path leaves the folder, for example through ".." segments or a
                // rooted parameter that Path.Combine returns unchanged, the callback does nothing.
                if (!IsInsideFolder(templateFolder, virtPath))
                    return;
                // The file is always opened in Doc format, whatever its extension.
                rich.Open(virtPath, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                rich.ViewMergedData = false;
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty folder falls back to the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops a sibling such as "C:\T2\a.doc" from matching the root
            // "C:\T"; the comparison ignores case.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        protected void rich_OnSaving(object source, DevExpress.Web.Office.DocumentSavingEventArgs e)
        {
            string docID = (string)e.DocumentID;

            // A document that already ends with the .doc extension is left unhandled, so the
            // editor's own save runs.
            if (docID.EndsWith(Strings.Dot_DOC))
            {
                return;
            }

            // Mark the original as handled.
            e.Handled = true;

            // ChangeExtension swaps only the final extension, or appends one when the name has none.
            docID =  Path.ChangeExtension(docID, Strings.Dot_DOC); // Always save as doc

            /// There is a problem with saving full rich edit objects. They dont save properly in doc or docx format.
            /// Therfore doing an interim memory stream as a work around.
            MemoryStream stream = new MemoryStream();
            rich.SaveCopy(stream, DevExpress.XtraRichEdit.DocumentFormat.Doc);

            // SaveCopy leaves the stream at its end; without this reset LoadDocument would read
            // nothing.
            stream.Position = 0;
            RichEditDocumentServer server = new RichEditDocumentServer();
            server.LoadDocument(stream, DevExpress.XtraRichEdit.DocumentFormat.Doc);
            // The document server writes the result to the renamed path, in Doc format.
            server.SaveDocument(docID, DevExpress.XtraRichEdit.DocumentFormat.Doc);
        }

        #endregion "ASPxRichEdit Specific"
        #endregion "DevEx Partial Class Methods and Events"
        #region "Constructor Code"

        public TemplateEditor()
        {
            _logger = Logger.GetInstance;
            _moduleHandle = Strings.TemplateEditor_aspx_cs_Constructor;

            // Make sure we have DevExpress libraries informed
            WebDefaultsHelper.SetDevExWebDefaults();
        }
        #endregion "Constructor Code"

        #region "Members and Properties"
        ActFramework _framework;

        Logger _logger;
        string _moduleHandle;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        /// <summary>
        /// The rich editor whose settings, callback and save handlers are configured above.
        /// </summary>
        protected ASPxRichEdit rich;
        #endregion "Members and Properties"


    }
}
