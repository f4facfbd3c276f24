/*
 * Runs a page that converts .adt templates in the supplemental template folder tree on a
 * background thread and reports progress to the browser through polling callbacks. Page_Load gets
 * or creates a per-session ConversionState and, on hosted domains or when the simple master page
 * exists, may redirect to the index page. The first callback starts Bg_DoWork, which walks the
 * folder tree under a static lock and logs each file. The timer callback returns the status and
 * drains the log. The request threads and the worker thread share the session's ConversionState,
 * and appends to the log and reads of it go through lock(_state).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using ActMailmerge.Core;
using ActMailmerge.Web.Controls.Classes;
using DevExpress.Web;
using Act.Framework.SupplementalFiles;

namespace ActMailmerge.Web.Controls
{
    public partial class TemplateConverter : Act.Web.Framework.Page
    {
        protected void Page_PreInit(object sender, EventArgs e)
        {

            // Determine which master page to load
            var adtokenMaster = Server.MapPath("~/MasterPages/SimpleMasterPage.master");
            // The choice rests only on whether the simple master file exists on disk, and the same
            // check decides the redirect in Page_Load.
            MasterPageFile = File.Exists(adtokenMaster) ? "~/MasterPages/SimpleMasterPage.master" : "~/MasterPages/ListViewMasterPage.master";
        }

        private bool IsPageRefresh(string referrer, string thisFilePath)
        {
            // Remove(0, 1) drops the leading "~" of the app-relative path, so
            // "~/TemplateConverter.aspx" is matched as "/TemplateConverter.aspx" inside the
            // referrer, meaning the request came from this page itself.
            return referrer.Contains(thisFilePath.Remove(0, 1));
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session entry, or one holding another type, is replaced by a fresh state.
            if (!(Session["ActMailmerge.TemplateConverter"] is ConversionState))
            {
                Session["ActMailmerge.TemplateConverter"] = new ConversionState();
            }
            _state = (ConversionState)Session["ActMailmerge.TemplateConverter"];

            if (!Page.IsPostBack && !Page.IsCallback)
            {
                // A running conversion keeps its state, so reopening the page picks the same run
                // up again instead of wiping its log.
                if (!_state._bInProgress)
                {
                    _state._sMessage = "";
                    _state._iMaximum = 0;
                    _state._iProgress = 0;
                    _state._sLog = "";
                }
                LoadStrings();
                // Null when the browser sent no referrer.
                hdnLastPageUrl.Value = Request.UrlReferrer?.ToString();
            }

            var currentHost = Request.Url.Host.ToLower();
            var adtokenMaster = Server.MapPath("~/MasterPages/SimpleMasterPage.master");
            var bAdTokenMasterExists = File.Exists(adtokenMaster);

            // only redirect to the index page for hosted domains or when the simple master page exists
            if (!currentHost.EndsWith(".crm-host.example") && !currentHost.EndsWith(".crm-ops.example") && !bAdTokenMasterExists)
            {
                return;
            }

            var referrerUrl = Request.UrlReferrer?.ToString() ?? String.Empty;
            var sCurrentUrl = Request.AppRelativeCurrentExecutionFilePath;

            // No redirect when the page is reached from Index.aspx (unless the referrer also
            // contains default.aspx), when it is reloaded from itself, or when a "frame" parameter
            // is present, which keeps the redirect from looping.
            if ((referrerUrl.Contains("Index.aspx")
                && !referrerUrl.Contains("default.aspx"))
                || IsPageRefresh(referrerUrl, sCurrentUrl)
                || Request.Params.GetValues("frame") != null)
            {
                return;
            }

            var urlstr = sCurrentUrl;
            if (Request.QueryString.Count > 0)
            {
                urlstr += "?" + Request.QueryString;
            }

            // The path and query are URL-encoded so they travel as the single url parameter;
            // passing true ends the current response.
            Response.Redirect("~/Index/Index.aspx?url=" + HttpUtility.UrlEncode(urlstr), true);
        }

        private void LoadStrings()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();
            lblConfirmation.InnerText = Localization.Strings.TemplateConverter_LoadStrings_The_template_converter_will_convert_all_existing_ADT_templates_into_the_newer_A4TPL_format__To_continue_with_the_conversion_process__please_press_Next_;
            ASPxRoundPanel2.HeaderText = Localization.Strings.TemplateConverter_LoadStrings_Template_Converter;
            ckbOverwrite.Text = Localization.Strings.TemplateConverter_LoadStrings_Overwrite_previously_converted_templates;
            btnNextTabConfirmation.Text = Localization.Strings.CAPTION_NEXT;
            pnlProgress.HeaderText = Localization.Strings.TemplateConverter_LoadStrings_Converting_Templates;
            spnProgress.InnerText = Localization.Strings.TemplateConverter_LoadStrings_Converting_templates__Please_wait___;
            ASPxButton1.Text = Localization.Strings.CAPTION_BACK;
            ASPxButton2.Text = Localization.Strings.CAPTION_NEXT;
            pnlFinish.HeaderText = Localization.Strings.TemplateConverter_LoadStrings_Template_Converter;
            spnConfirm.InnerText = Localization.Strings.TemplateConverter_LoadStrings_The_template_conversion_process_has_been_completed_successfully_;
            spnFinish.InnerText = Localization.Strings.TemplateConverter_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_;
            btnFinish.Text = Localization.Strings.CAPTION_FINISH;
        }

        protected void pageControl_OnActiveTabChanging(object source, TabControlCancelEventArgs e)
        {
        }

        protected void ASPxCallback1_Callback(object sender, CallbackEventArgs e)
        {
            // A parameter of "-1" answers the callback without starting a conversion, as does a
            // callback while this user's conversion still runs.
            if (e.Parameter == "-1" || _state._bInProgress)
            {
                return;
            }
            // The flag is set before the worker starts, so a repeated callback returns at the
            // check above.
            _state._bInProgress = true;
            AddToLog("Initializing mail merge process...");

            // setup background task
            var bg = new Action(Bg_DoWork);
            // BeginInvoke runs Bg_DoWork on a thread-pool thread and returns at once, so the
            // callback replies before conversion finishes; the timer callback then polls this
            // user's state.
            bg.BeginInvoke(null, null);
            e.Result = "";
        }

        protected void timerCallback_Callback(object source, CallbackEventArgs e)
        {
            lock (_state)
            {
                // The reply has the form "True|0|message|log lines", which the client splits on
                // "|".
                e.Result = _state._bInProgress.ToString() + "|" +
                           _state._iProgress.ToString() + "|" + _state._sMessage + "|" +
                           _state._sLog;
                // Emptying the log under the same lock as AddToLog means each entry reaches the
                // client once and no append is lost between the read and the clear.
                _state._sLog = "";
            }
        }

        void Bg_DoWork()
        {
            try
            {
                _state._bInProgress = true;
                // Working files go under App_Data\AMM\Temp\<database>\<user ID> in the application
                // folder, separate for each database and user.
                var temporyDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, String.Format("App_Data\\AMM\\Temp\\{0}\\{1}", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID));
                var mergeHelper = new MergeHelper(ACTSessionManager.Framework, temporyDirectory);
                var adtemplatesFolder = mergeHelper.GetSupplementalFolder(SupplementalType.Template);
                // The static lock serializes conversions across every session in the application
                // domain, so a second user's run waits here while its flag already reads true.
                lock (_conversionLock)
                {
                    ProcessAdtFiles(adtemplatesFolder, mergeHelper);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the whole walk, so files not yet reached stay unconverted, and
                // the message is shown through the timer callback.
                _state._sMessage = ex.Message;
            }
            finally
            {
                // The flag is cleared even after a failure, so polling sees the end and a later
                // callback may start a new run.
                _state._bInProgress = false;
            }
        }

        private void AddToLog(string val)
        {
            lock (_state)
            {
                // Each entry reads "[short date - short time]: text" followed by a newline.
                _state._sLog += "[" + DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString() + "]: " + val + Environment.NewLine;
            }
        }

        private ConversionState _state = null; // this user's conversion, kept in the session: the timer's callbacks come in later requests
        private static readonly object _conversionLock = new object(); // one conversion at a time walks the shared template folders

        /// <summary>
        /// One user's progress state, message and log; the page resets them on a first load while no
        /// conversion runs.
        /// </summary>
        private class ConversionState
        {
            /// <summary>
            /// These fields are written by the worker thread and read by request threads.
            /// </summary>
            public bool _bInProgress = false;
            public string _sMessage = "";
            public int _iMaximum = 0;
            public int _iProgress = 0;
            public string _sLog = "";
        }

        /// <summary>
        /// Walks depth first: the files of a folder are converted before its subfolders are
        /// entered. Path.GetExtension takes only the last extension, so "a.ADT" matches and
        /// "a.adt.bak" does not.
        /// </summary>
        public void ProcessAdtFiles(string folderPath, MergeHelper mergeHelper)
        {
            // Get list of files in current directory that have the expected extension
            // (don't recurse)
            List<string> fileList = Directory.GetFiles(folderPath)
                                            .Where(file => Path.GetExtension(file).Equals(".adt", StringComparison.OrdinalIgnoreCase))
                                            .ToList();

            foreach (string filePath in fileList)
            {
                ProcessFile(filePath, mergeHelper);
            }

            // Get subdirectory list of current directory
            // then recurse into subdirectories
            var subdirectoryList = Directory.GetDirectories(folderPath);
            foreach (string subdirectoryPath in subdirectoryList)
            {
                ProcessAdtFiles(subdirectoryPath, mergeHelper);
            }
        }

        /// <summary>
        /// The overwrite flag is read from this page instance's checkbox on the worker thread, as
        /// it stood when the run started.
        /// </summary>
        private void ProcessFile(string filePath, MergeHelper mergeHelper)
        {
            // Get the basename of the file
            string basename = Path.GetFileName(filePath);

            AddToLog("Processing file: " + basename);

            // call into conversion logic
            mergeHelper.ConvertAdtTemplate(filePath, ckbOverwrite.Checked);
        }
    }
}
