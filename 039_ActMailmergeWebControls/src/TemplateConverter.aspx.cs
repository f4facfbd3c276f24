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
            // The simple master page's presence on disk picks the layout; without it the list-view
            // master page is used.
            MasterPageFile = File.Exists(adtokenMaster) ? "~/MasterPages/SimpleMasterPage.master" : "~/MasterPages/ListViewMasterPage.master";
        }

        private bool IsPageRefresh(string referrer, string thisFilePath)
        {
            // Remove(0, 1) drops the leading "~" of the app-relative path, e.g.
            // "~/Modules/TemplateConverter.aspx" becomes "/Modules/TemplateConverter.aspx", before
            // matching it inside the referrer.
            return referrer.Contains(thisFilePath.Remove(0, 1));
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack && !Page.IsCallback)
            {
                if (!_bInProgress)
                {
                    _sMessage = "";
                    _iMaximum = 0;
                    _iProgress = 0;
                    _sLog = "";
                }
                LoadStrings();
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

            // Skipping the redirect when arriving from the index page, on a reload of this page,
            // or with a "frame" parameter stops the page redirecting in a loop.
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

            // The current path and query string are URL-encoded so they survive as a single "url"
            // parameter; passing true ends the response here.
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
            // A parameter of "-1" answers the callback without starting a conversion.
            if (e.Parameter == "-1")
            {
                return;
            }
            _bInProgress = true;
            AddToLog("Initializing mail merge process...");

            // setup background task
            var bg = new Action(Bg_DoWork);
            // BeginInvoke runs Bg_DoWork on a thread-pool thread and returns at once, so the
            // callback replies before conversion finishes; the timer callback then polls the
            // static fields.
            bg.BeginInvoke(null, null);
            e.Result = "";
        }

        protected void timerCallback_Callback(object source, CallbackEventArgs e)
        {
            // Result is four pipe-separated fields: in-progress flag, progress count, error
            // message, then the log text; a message or log containing "|" would add fields.
            e.Result = _bInProgress.ToString() + "|" +
                       _iProgress.ToString() + "|" + _sMessage + "|" +
                       _sLog;
            // Clearing after each read makes every timer poll return only the log lines added
            // since the previous poll.
            _sLog = "";
        }

        void Bg_DoWork()
        {
            try
            {
                _bInProgress = true;
                // Scratch files go under App_Data\AMM\Temp\<database>\<user id>, keeping each
                // user's temporary output separate per database.
                var temporyDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, String.Format("App_Data\\AMM\\Temp\\{0}\\{1}", ACTSessionManager.Framework.CurrentDatabase, ACTSessionManager.Framework.CurrentUser.ID));
                var mergeHelper = new MergeHelper(ACTSessionManager.Framework, temporyDirectory);
                var adtemplatesFolder = mergeHelper.GetSupplementalFolder(SupplementalType.Template);
                ProcessAdtFiles(adtemplatesFolder, mergeHelper);
            }
            catch (Exception ex)
            {
                // Only the message is kept; the first failing file ends the whole run, leaving
                // later files unconverted.
                _sMessage = ex.Message;
            }
            finally
            {
                // Runs even when conversion throws, so the polling client always sees the
                // in-progress flag turn false.
                _bInProgress = false;
            }
        }

        private void AddToLog(string val)
        {
            _sLog += "[" + DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString() + "]: " + val + Environment.NewLine;
        }

        /// <summary>
        /// These fields are static, so every request and every user in the application domain
        /// shares one progress state, message and log; the page resets them on a first load while no
        /// conversion runs.
        /// </summary>
        private static bool _bInProgress = false;
        private static string _sMessage = "";
        private static int _iMaximum = 0;
        private static int _iProgress = 0;
        private static string _sLog = "";

        /// <summary>
        /// Converts files in a folder before descending into its subfolders, so parents are logged
        /// ahead of children.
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
