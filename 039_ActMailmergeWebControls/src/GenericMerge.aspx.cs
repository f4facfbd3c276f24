/*
 * Produces a Word merge document for the current contact. The first GET registers a script that
 * posts straight back through the hidden trigger button, and that postback runs the merge chosen
 * by the type query value. The file comes back inside an HTML page that starts a download from a
 * base64 data URI and closes the window. Any error replaces the please-wait text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ActMailmerge.Web.Controls
{
    public partial class GenericMerge : Act.Web.Framework.Page
    {
        private Act.Framework.ActFramework _actFwk;

        /// <summary>
        /// No-cache makes the browser fetch this page again rather than reuse a stale merge page;
        /// the auto-postback request skips the setup and goes on to the button handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            _actFwk = ACTSessionManager.Framework;
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            if (IsPostBack)
                return;

            LoadStrings();

			// UniqueID is the name __doPostBack sends as the event target, so the postback is
			// routed to btnTriggerDownload_Click.
			var script = $"__doPostBack('{btnTriggerDownload.UniqueID}', '');";
			Page.ClientScript.RegisterStartupScript(GetType(), "triggerPostback", script, true);

		}

        private void LoadStrings()
        {
            Classes.LanguageSelector.GetInstance().SetCurrentCulture();
            Title = ActMailmerge.Localization.Strings.GenericMerge_LoadStrings_Mail_Merge;
            lblInfo.InnerText = ActMailmerge.Localization.Strings.GenericMerge_LoadStrings_Please_wait___;
        }

        /// <summary>
        /// Type 0, 1 and 2 pick the Letter, Memo and Fax Cover Page templates; a missing or other
        /// value does nothing and leaves the please-wait text showing.
        /// </summary>
        protected void btnTriggerDownload_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["type"]))
                return;

            if (Request.QueryString["type"] == "0")
            {
                PerformGenericMerge("Letter");
            }
            else if (Request.QueryString["type"] == "1")
            {
                PerformGenericMerge("Memo");
            }
            else if (Request.QueryString["type"] == "2")
            {
                PerformGenericMerge("Fax Cover Page");
            }
        }

        private void PerformGenericMerge(string actTemplateName)
        {
            try
            {
                // Gives each database and user their own temp folder under App_Data\AMM\Temp in
                // the application base directory.
                String tempPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format(@"App_Data\AMM\Temp\{0}\{1}", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID));
                ActMailmerge.Core.MergeHelper merge = new ActMailmerge.Core.MergeHelper(ACTSessionManager.Framework, tempPath);

				string contactIDString = ACTSessionManager.CurrentContactID;
				// With no current contact, the current user's ID is used; Guid.Parse throws on a
				// string that is not a GUID, and the catch below reports it.
				if (contactIDString == null) contactIDString = ACTSessionManager.Framework.CurrentUser.ID.ToString();
				Guid contactId = Guid.Parse(contactIDString);
				System.TimeZoneInfo timezone = ActMailmerge.Web.Controls.Classes.WebHelpers.GetTimezoneByFriendlyName(ACTSessionManager.CalendarInfo.TZManager.CurrentTimeZoneFriendlyName);
				// The merge date is the current time in the user's calendar time zone, converted
				// from UTC.
				DateTime localDate = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timezone);
                string filePath = merge.PerformGenericMergeToWord(actTemplateName, contactId, new List<ActMailmerge.Core.Configuration.PredefinedFormSetting>(), localDate);
                OutputHtmlWithDownloadAndClose(filePath, "merged_document.docx");
            }
            catch (Exception ex)
            {
                lblInfo.InnerHtml = "<b>Error:</b> " + ex.Message;
            }
        }

        /// <summary>
        /// Replaces the whole response with a small HTML page. Base64 makes the file about a third
        /// larger, e.g. a 300 KB document becomes about 400 KB of script text.
        /// </summary>
        private void OutputHtmlWithDownloadAndClose(string filePath, string fileName)
        {
            try
            {
				byte[] filebytes = File.ReadAllBytes(filePath);

				// Discards any page markup already buffered, so only the download page is sent.
				Response.Clear();
                Response.Buffer = true;
                Response.ContentType = "text/html";

				// Convert bytes to Base64.  
				var base64 = Convert.ToBase64String(filebytes);
				// Create Data URI.  
				var sourceFile = "data:application/msword;base64," + base64;

				// Doubled braces are literal braces in the interpolated string; the single ones
				// insert the localized texts, data URI and file name.
				string html = $@"
                <!DOCTYPE html>
                <html>
                <head>
                    <title>{ActMailmerge.Localization.Strings.GenericMerge_OutputHtmlWithDownloadAndClose_Download_Complete}</title>
                    <style>
                        body {{ font-family: Arial, sans-serif; text-align: center; margin-top: 100px; }}
                    </style>
                </head>
                <body>
                    <h3>{ActMailmerge.Localization.Strings.GenericMerge_OutputHtmlWithDownloadAndClose_Your_download_is_complete_}</h3>
                    <p>{ActMailmerge.Localization.Strings.GenericMerge_OutputHtmlWithDownloadAndClose_This_window_will_close_automatically_in_a_moment___}</p>

                    <script>
                    (function() {{ 
                        var a = document.createElement('a');
                        a.href = '{sourceFile}';
                        a.download = '{fileName}';
                        document.body.appendChild(a); 
                        a.click(); 
                        document.body.removeChild(a);

                        window.close();
                    }})();
                    </script>
                </body>
                </html>";

				Response.Write(html);
                Response.Flush();
                // Response.End aborts the thread with ThreadAbortException; the first catch
                // swallows it so that normal ending is not reported as an error.
                Response.End();

            }
            catch(System.Threading.ThreadAbortException)
            {

            }
            catch (Exception ex)
            {
                lblInfo.InnerHtml = "<b>Error:</b> " + ex.Message;
            }
        }
    }
}
