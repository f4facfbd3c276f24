/*
 * Runs a mail merge for the current session and returns the result to the browser as a
 * self-downloading HTML page. On first load the page shows a localized wait message and registers
 * a script that clicks btnTriggerDownload, so btnTriggerDownload_Click runs on the resulting
 * postback. That handler maps the Debug query value to a module name for PerformGenericMerge.
 * PerformGenericMerge writes the merge to a .docx file named for the database and user, then
 * passes the file's path to OutputHtmlWithDownloadAndClose. That method replaces the page output
 * with a download page. Errors in either step are shown in lblInfo.
 */
using System;
using System.Web;
using System.Web.UI;
using Act.Web.Framework;
using ActMailmerge.Web.Controls.Classes;

namespace ActMailmerge.Web.Controls
{
    /// <summary>
    /// GenericMerge.
    /// </summary>
    public class GenericMerge : Act.Web.Framework.Page
    {
        private Act.Framework.ActFramework framework;

        protected System.Web.UI.HtmlControls.HtmlForm HtmlForm;

        protected System.Web.UI.UpdatePanel UpdatePanel1;

        protected System.Web.UI.HtmlControls.HtmlGenericControl lblInfo;

        protected System.Web.UI.WebControls.Button btnTriggerDownload;

        /// <summary>
        /// Page load.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments list.</param>
        protected void Page_Load(
            object sender,
            EventArgs e)
        {
            // Read from the session on every request, including the scripted postback.
            framework = ACTSessionManager.Framework;

            // So that the IE browser does not use the cache
            // and reload the page after the files have been
            // deleted.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);

            // Limited to the first request so that the postback caused by the scripted click does
            // not register the click again and loop.
            if (!IsPostBack)
            {
                LoadStrings();

                // The script replaces the global btnTriggerDownload_ClientClick function with one
                // that returns true, so a client-side call to it lets the click proceed. It then
                // clicks the button to start the postback.
                var validationScript = string.Concat(
                    "btnTriggerDownload_ClientClick = function() ",
                    "{ return true; }; ",
                    "document.getElementById('" + btnTriggerDownload.ClientID + "')",
                    ".click();");
                // The last argument asks ASP.NET to wrap the code in script tags, and the key
                // keeps it registered once per page type.
                this.Page.ClientScript.RegisterStartupScript(
                    this.GetType(),
                    "StartDownload",
                    validationScript,
                    true);
            }
        }

        /// <summary>
        /// Load language-dependant strings.
        /// </summary>
        private void LoadStrings()
        {
            // The culture is set first so that the strings below are read in the user's language.
            LanguageSelector.GetInstance().SetCurrentCulture();
            this.Title = Localization.Strings.GenericMerge_LoadStrings_Mail_Merge;
            lblInfo.InnerText =
                Localization.Strings.GenericMerge_LoadStrings_Please_wait___;
        }

        /// <summary>
        /// Triggered by the "btnTriggerDownload" button.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments list.</param>
        protected void btnTriggerDownload_Click(
            object sender,
            EventArgs e)
        {
            // With no Debug value, the postback does nothing and no merge runs.
            if (string.IsNullOrEmpty(this.Request.QueryString["Debug"]))
            {
                return;
            }

            // Only "1", "2" and "3" select a module; any other value also does nothing.
            if (this.Request.QueryString["Debug"] == "1")
            {
                PerformGenericMerge(ModuleNames.DEV_ACTMAILMERGE);
            }
            else if (this.Request.QueryString["Debug"] == "2")
            {
                PerformGenericMerge(ModuleNames.QA_ACTMAILMERGE);
            }
            else if (this.Request.QueryString["Debug"] == "3")
            {
                PerformGenericMerge(ModuleNames.BETA_ACTMAILMERGE);
            }
        }

        #region Private Functions - Helper functions

        /// <summary>
        /// Does the generic merge.
        /// </summary>
        /// <param name="actTemplateName">Act template name, e.g. Letter.</param>
        private void PerformGenericMerge(string actTemplateName)
        {
            try
            {
                var baseDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                // The name depends only on the current database and user ID. For example, database
                // Demo and user ID g give tempFiles/Demo_g.docx under the application's base
                // directory.
                string _MergeFileName = System.IO.Path.Combine(baseDirectory, string.Format("tempFiles/{0}_{1}.docx", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID));

                ActMailmerge.Core.MergeHelper x = new ActMailmerge.Core.MergeHelper(ACTSessionManager.Framework, _MergeFileName);

                string templateFile;
                Guid? FROM_CONTACT_ID;

                // The merge defaults to the current user's ID. It switches to the session's
                // current contact when one is set.
                FROM_CONTACT_ID = ACTSessionManager.Framework.CurrentUser.ID;

                // Guid.Parse throws a FormatException for text that is not a GUID, and the catch
                // below reports that error.
                if (ACTSessionManager.CurrentContactID != null)
                    FROM_CONTACT_ID = Guid.Parse(ACTSessionManager.CurrentContactID);
                templateFile = x.PerformGenericMergeToWord(actTemplateName, FROM_CONTACT_ID.Value);

                // The merge result is used as a file path, and that file is read back for the
                // download.
                OutputHtmlWithDownloadAndClose(templateFile, ExportFilename);
            }
            catch (Exception ex)
            {
                lblInfo.InnerHtml = Localization.Strings.REPORTS_PERFORM_GENERIC_MERGE_ERROR + ex.Message;
            }
        } // PerformGenericMerge(..)

        /// <summary>
        /// Output the standard Download HTML with an added dowmload-button click.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="fileName">File name.</param>
        private void OutputHtmlWithDownloadAndClose(
            string filePath,
            string fileName)
        {
            try
            {
                // The whole document is loaded into memory, because it is embedded inline rather
                // than streamed.
                byte[] bytes = System.IO.File.ReadAllBytes(filePath);

                // Clearing the response discards any page markup already buffered, so only the
                // download page below is sent.
                Response.Clear();
                Response.Buffer = true;
                Response.ContentType = NOT_SO_RANDOM_CONTENT_TYPE;

                string base64 = Convert.ToBase64String(bytes);
                // A data URI carries the file inside the link itself, so the browser needs no
                // second request.
                string downloadLink = "data:" + NOT_SO_RANDOM_CONTENT_TYPE + ";base64," + base64;

                // On load, the body clicks the hidden anchor, whose download attribute gives the
                // saved file name. A timer then closes the window after 6500 ms.
                string content = string.Concat(
                    "<!doctype html>",
                    "<html> ",
                    "<head> ",
                    "<meta charset='utf-8'/>",
                    "<title>",
                    Localization.Strings.GenericMerge_OutputHtmlWithDownloadAndClose_Download_Complete,
                    "</title> ",
                    "</head> ",
                    "<body onload='document.getElementById(\"btnDownloadFile\").click();'>",
                    Localization.Strings.GenericMerge_OutputHtmlWithDownloadAndClose_Your_download_is_complete_,
                    "<br /><br />",
                    Localization.Strings.GenericMerge_OutputHtmlWithDownloadAndClose_This_window_will_close_automatically_in_a_moment___,
                    "<script>",
                    "setTimeout(function (){window.close()}, 6500);",
                    "</script>",
                    "<a href='",
                    downloadLink,
                    "' ",
                    "id='btnDownloadFile' ",
                    "download='",
                    fileName,
                    "' ",
                    "style='display: none;' ",
                    ">",
                    "</a>",
                    "</body> ",
                    "</html>");

                Response.Write(content);
                Response.Flush();
                // Response.End stops the request by throwing a ThreadAbortException. The empty
                // catch below absorbs it so it is not shown as an error.
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (System.Exception ex)
            {
                lblInfo.InnerHtml = Localization.Strings.REPORTS_PERFORM_GENERIC_MERGE_ERROR + ex.Message;
            }
        } // OutputHtmlWithDownloadAndClose()

        #endregion
    } // Class
} // Namespace
