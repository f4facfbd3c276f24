/*
 * Converts every form-letter template with the .adt extension, in the supplemental template folder
 * and all folders below it, by calling MergeHelper on a background delegate. Each user's progress
 * lives in a ConversionState object kept in the session, which Page_Load fetches or creates before
 * any handler runs. One callback starts the work, and a polled timer callback reads the state and
 * drains the log text gathered since the last poll. On some hosts, Page_Load first sends the
 * visitor through Loading.aspx with the current path and query as ReturnUrl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using ActMailmerge.Core;

namespace ActMailmerge.Web.Controls
{
    public partial class TemplateConverter : Act.Web.Framework.Page
    {
        private ConversionState state; // this user's conversion, kept in the session: the timer's callbacks come in later requests
        private static readonly object ConversionLock = new object(); // one conversion at a time walks the shared template folders

        /// <summary>
        /// Written by the worker and read by the timer callback, with the session carrying the same
        /// object from one request to the next.
        /// </summary>
        private class ConversionState
        {
            /// <summary>
            /// Set on the request thread before the worker is queued and cleared in the worker's
            /// finally, so a start request that arrives in between is ignored.
            /// </summary>
            public bool IsRunning = false;
            public string ErrorMsg = "";
            public int ProcessedCount = 0;
            public int TotalToProcess = 0;
            /// <summary>
            /// Grows until the next timer poll returns it and clears it, so each poll gets only the
            /// entries added since the previous one.
            /// </summary>
            public string ProcessLog = "";
        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            string masterPagePath = Server.MapPath("~/CoreMaster.Master");
            // CoreMaster.Master is used when the file exists on disk; otherwise the page falls
            // back to Site.Master.
            MasterPageFile = (File.Exists(masterPagePath) ? "~/CoreMaster.Master" : "~/Site.Master");
        }

        private bool IsPageRefresh(string referrer, string thisFilePath)
        {
            // Drops the leading "~" of an app-relative path, so "~/TemplateConverter.aspx" becomes
            // "/TemplateConverter.aspx" before the substring test on the referrer.
            thisFilePath = thisFilePath.Remove(0, 1);

            // string.Contains is ordinal and case-sensitive, so a referrer whose path differs only
            // in case is not treated as a refresh.
            return referrer.Contains(thisFilePath);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The type test also replaces a null session entry or one holding some other type.
            if (!(Session["ActMailmerge.TemplateConverter"] is ConversionState))
                Session["ActMailmerge.TemplateConverter"] = new ConversionState();
            state = (ConversionState)Session["ActMailmerge.TemplateConverter"];

            //Loading the Page....
            if (!this.IsPostBack && !this.IsCallback)
            {
                // A fresh, non-postback load resets this user's progress state, unless a
                // conversion is running.
                if (!state.IsRunning)
                {
                    //Initialize the Execution Flag...
                    state.ErrorMsg = "";
                    state.ProcessedCount = 0;
                    state.TotalToProcess = 0;

                    //Reset the Processing Log on first load....
                    state.ProcessLog = "";
                }
                // Runs only on a fresh GET, whether or not the reset above happened.
                LoadStrings();

                // Stays empty when the request has no referrer.
                this.hdnLastPageUrl.Value = this.Request.UrlReferrer?.ToString();
            }

            string requestHostName = this.Request.Url.Host.ToLower();
            string masterPagePath = Server.MapPath("~/CoreMaster.Master");
            bool isCoreMaster = File.Exists(masterPagePath);

            // The Loading.aspx detour applies only to hosts ending in .com or .net, or when
            // CoreMaster.Master exists; a host such as localhost without that file skips it.
            if (requestHostName.EndsWith(".com") || requestHostName.EndsWith(".net") || isCoreMaster)
            {
                //Prevent refresh of this page from starting the entire process over again....
                string urlReferrer = this.Request.UrlReferrer?.ToString() ?? string.Empty;
                string appRelativeCurrentExecutionFilePath = this.Request.AppRelativeCurrentExecutionFilePath;

                // A referrer of "/Loading.aspx?ReturnUrl=..." stops here with no redirect, while
                // "/Loading.aspx?ran=1" goes on to the checks below.
                if (urlReferrer.Contains("Loading.aspx") && !urlReferrer.Contains("ran="))
                {
                    return;
                }

                if (IsPageRefresh(urlReferrer, appRelativeCurrentExecutionFilePath))
                {
                    return;
                }

                // Request.Params looks in the query string, form, cookies and server variables, so
                // "ran" found in any of them skips the redirect.
                if (this.Request.Params.GetValues("ran") != null)
                {
                    return;
                }

                string returnUrl = appRelativeCurrentExecutionFilePath;
                if (this.Request.QueryString.Count > 0)
                {
                    // The query is appended so that Loading.aspx can send the visitor back with
                    // the same parameters.
                    returnUrl = returnUrl + "?" + this.Request.QueryString.ToString();
                }

                // Passing true ends the response here, so no page events run after the redirect.
                this.Response.Redirect("~/Loading.aspx?ReturnUrl=" + HttpUtility.UrlEncode(returnUrl), true);
            }
        }

        private void LoadStrings()
        {
            // The culture is set first so that every localized lookup below uses the selected
            // language.
            ActMailmerge.Web.Controls.Classes.LanguageSelector.GetInstance().SetCurrentCulture();

            ASPxRoundPanel2.HeaderText = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_Template_Converter;
            pnlProgress.HeaderText = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_Converting_Templates;
            pnlFinish.HeaderText = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_Template_Converter;
            ckbOverwrite.Text = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_Overwrite_previously_converted_templates;
            ASPxButton1.Text = ActMailmerge.Localization.Strings.CAPTION_BACK;
            ASPxButton2.Text = ActMailmerge.Localization.Strings.CAPTION_NEXT;
            spnProgress.InnerText = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_Converting_templates__Please_wait___;
            lblConfirmation.InnerText = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_The_template_converter_will_convert_all_existing_ADT_templates_into_the_newer_A4TPL_format__To_continue_with_the_conversion_process__please_press_Next_;
            btnNextTabConfirmation.Text = ActMailmerge.Localization.Strings.CAPTION_NEXT;
            spnConfirm.InnerText = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_The_template_conversion_process_has_been_completed_successfully_;
            spnFinish.InnerText = ActMailmerge.Localization.Strings.TemplateConverter_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_;
            btnFinish.Text = ActMailmerge.Localization.Strings.CAPTION_FINISH;
        }

        protected void pageControl_OnActiveTabChanging(object source, DevExpress.Web.TabControlCancelEventArgs e)
        {
        }

        protected void ASPxCallback1_Callback(object sender, DevExpress.Web.CallbackEventArgs e)
        {
            // Any parameter other than "RUN" starts a conversion, unless this user's is still running;
            // a "RUN" parameter does nothing and leaves the result unset.
            if (e.Parameter != "RUN" && !state.IsRunning)
            {
                e.Result = "";
                // Added before the worker starts, so the first timer poll already returns this
                // entry.
                AddToLog(ActMailmerge.Localization.Strings.TemplateConverter_ValidateControls_Beginning_the_conversion_process___);

                state.IsRunning = true;

                //Create and start the thread....
                System.Action workerAction = Bg_DoWork;
                // BeginInvoke queues Bg_DoWork on a thread-pool thread and returns at once, so the
                // callback answers while the conversion continues.
                workerAction.BeginInvoke(null, null);
            }
        }

        protected void timerCallback_Callback(object source, DevExpress.Web.CallbackEventArgs e)
        {
            // Takes the same lock as AddToLog, so an entry is either returned in this poll or left
            // for the next one.
            lock (state)
            {
                // For example "True;0;; *** <date> <time> - <processed-file text>a.adt" followed
                // by a newline: running flag, total, error message, then the log.
                e.Result = (state.IsRunning.ToString() + ";" + state.TotalToProcess.ToString() + ";" + state.ErrorMsg + ";" + state.ProcessLog);
                state.ProcessLog = "";
            }
        }

        private void Bg_DoWork()
        {
            try
            {
                state.IsRunning = true;

                string basePath = AppDomain.CurrentDomain.BaseDirectory;
                // When CurrentDatabase is 42, this gives "XTDATA-00042\<user ID>" under the
                // application base directory.
                string path = System.IO.Path.Combine(basePath, string.Format("XTDATA-{0:00000}\\{1}", this.ACTSessionManager.Framework.CurrentDatabase, this.ACTSessionManager.Framework.CurrentUser.ID));
                MergeHelper mergeHelper = new MergeHelper(this.ACTSessionManager.Framework, path);

                var rootDir = mergeHelper.GetSupplementalFolder(Act.Framework.SupplementalFiles.SupplementalType.FormLetterTemplates);
                // The lock is held for the whole recursive walk, so a second user's conversion
                // waits until this one ends.
                lock (ConversionLock)
                    this.ProcessAdtFiles(rootDir, mergeHelper);
            }
            catch (Exception ex)
            {
                // Only the message is kept, and the timer callback returns it as the third field.
                state.ErrorMsg = ex.Message;
            }
            finally
            {
                // Cleared even after an exception, so polling sees that the run has ended.
                state.IsRunning = false;
            }
        }

        private void AddToLog(string val)
        {
            lock (state)
                state.ProcessLog = state.ProcessLog + " *** " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " - " + val + Environment.NewLine;
        }

        public void ProcessAdtFiles(string folderPath, MergeHelper mergeHelper)
        {
            // The extension check ignores case, so ".ADT" also matches; the files in this folder
            // are handled before any subfolder.
            var adtFiles = Directory.GetFiles(folderPath).Where(file => Path.GetExtension(file).Equals(".adt", StringComparison.OrdinalIgnoreCase)).ToList();

            foreach (var file in adtFiles)
            {
                ProcessFile(file, mergeHelper);
            }

            foreach (var folder in Directory.GetDirectories(folderPath))
            {
                // Recursion goes depth-first into every subfolder and stops at folders that have
                // none.
                ProcessAdtFiles(folder, mergeHelper);
            }
        }

        void ProcessFile(string filePath, MergeHelper mergeHelper)
        {
            var file = Path.GetFileName(filePath);
            AddToLog(ActMailmerge.Localization.Strings.TemplateConverter_ConvertAdtFiles_Processed_file___ + file);
            // The overwrite checkbox decides whether existing converted templates are replaced.
            mergeHelper.ConvertAdtTemplate(filePath, this.ckbOverwrite.Checked);
        }
    }
}
