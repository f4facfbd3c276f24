/*
 * Runs a multi-tab mail merge wizard. Page_Load keeps one MergeState per session and fills the
 * merge-type, history and contact-selection lists from the type query value. On hosted or
 * thick-box layouts it also sends the request to the login page, unless the request came back from
 * a login with no return URL, is a refresh of this page or carries an ActToken. Attachments are
 * uploaded into a folder named for the database and user, and the attachment list reads that
 * folder back. ASPxCallback1_Callback starts Bg_DoWork on a pool thread, which merges each contact
 * and either appends it to one Word document or emails it, writing progress into the shared
 * MergeState under a lock. timerCallback_Callback polls that state, and btnDownload_Click returns
 * the saved document as a base64 data URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ActMailmerge.AWS;
using ActMailmerge.Core;
using ActMailmerge.Core.Configuration;
using ActMailmerge.Localization;
using ActMailmerge.Logging;
using ActMailmerge.Web.Controls.Configuration;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.Web.Framework.Core;
using DevExpress.Web;
using Newtonsoft.Json;

namespace ActMailmerge.Web.Controls
{
	public partial class MailMerge : Act.Web.Framework.Page
	{
	    /// <summary>
	    /// Email settings loaded by InitEmail. SendEmailToContact reads them and overwrites their
	    /// tokens and expiry after a refresh, so InitEmail must run before the first email is sent.
	    /// </summary>
	    private ConfigItem config;
	    private MergeState state; // this user's merge, kept in the session: the timer's callbacks come in later requests
	    /// <summary>
	    /// Static, so one value is shared by every request and user in the app domain. The code
	    /// here only ever sets it to true, and InitEmail and SendEmailToContact use it to choose
	    /// AwsManager storage over ConfigManager files.
	    /// </summary>
	    private static bool isCloudHost = false;
	    /// <summary>
	    /// Created lazily by RefreshTokenAsync on first use, then reused for every later token
	    /// refresh in the app domain.
	    /// </summary>
	    private static HttpClient httpClient = null;

	    /// <summary>
	    /// Progress record shared by the background merge and the polling callback. isMerging tells
	    /// the client whether to keep polling, and recordsProcessed is the zero-based index of the
	    /// contact in progress. log gathers lines from AddToLog until the next poll empties it.
	    /// </summary>
	    private class MergeState
	    {
	        public bool isMerging = false;
	        public string errorMessage = "";
	        public int recordCount = 0;
	        public int recordsProcessed = 0;
	        public string log = "";
	    }

	    /// <summary>
	    /// Picks the master page before the controls are built, because MasterPageFile can only be
	    /// set at this stage. The thick-box layout wins whenever its file exists beside the page.
	    /// </summary>
	    protected void Page_PreInit(object sender, EventArgs e)
	    {
	        bool isThickBox = File.Exists(Server.MapPath("ThickBoxLayout.Master"));
            MasterPageFile = isThickBox ? "ThickBoxLayout.Master" : "Layout.Master";
	    }

	    /// <summary>
	    /// Drops the leading character of the app-relative path, so "~/Folder/Page.aspx" becomes
	    /// "/Folder/Page.aspx". A referrer containing that text counts as coming from this same
	    /// page.
	    /// </summary>
	    private bool IsPageRefresh(string referrer, string thisFilePath)
	    {
	        var s = thisFilePath.Remove(0, 1);

	        return referrer.Contains(s);
	    }

	    protected void Page_Load(object sender, EventArgs e)
		{
            // A new MergeState is made on each first GET, and also on a postback or callback whose
            // session no longer holds one. That way state is set from here on.
            if (!Page.IsPostBack && !Page.IsCallback || !(Session["ActMailmerge.MailMerge"] is MergeState))
                Session["ActMailmerge.MailMerge"] = new MergeState();
            state = (MergeState)Session["ActMailmerge.MailMerge"];

            if (!Page.IsPostBack && !Page.IsCallback)
            {
                // Removes attachments left over from an earlier visit, so the attachment list
                // starts empty.
                ClearUploadFolder();

                LoadStrings();

                // Keeps the referring URL in a hidden field for client script to use.
                hdnLastPageUrl.Value = Request.UrlReferrer?.ToString();

                cbMergeType.Items.Add(Strings.MailMerge_Page_Load_Word);
                cbMergeType.Items.Add(Strings.MailMerge_Page_Load_Email);

                lstMergeType.SelectedIndex = 0;

                string mergeType = Request.QueryString["type"];

                // This return leaves Page_Load entirely. The history and contact lists stay empty,
                // and the host check further down does not run for this request.
                if (string.IsNullOrEmpty(mergeType))
                    return;

                // Index 0 means no history. Bg_DoWork records letter history only for an index
                // above 0, and RecordHistory returns at once on 0.
                cbRecordHistory.Items.Add(Strings.MailMerge_Page_Load_No);

                // The type is accepted as either a digit or a word. Any other value leaves
                // cbMergeType unselected and only "No" in the history list.
                if (mergeType == "0" || mergeType == "word")
                {
                    cbMergeType.SelectedIndex = 0;
                    cbRecordHistory.Items.Add(Strings.MailMerge_Page_Load_Attach_document_to_history);
                    pageControl.TabPages[2].Visible = false;
                }
                else if (mergeType == "1" || mergeType == "email")
                {
                    cbMergeType.SelectedIndex = 1;
                    cbRecordHistory.Items.Add(Strings.MailMerge_Page_Load_Email_subject);
                    cbRecordHistory.Items.Add(Strings.MailMerge_Page_Load_Email_subject_and_body);
                    // Hidden only in the browser. The Word branch sets Visible instead, which
                    // leaves its tab out of the rendered page.
                    pageControl.TabPages[3].ClientVisible = false;
                }

                cbRecordHistory.SelectedIndex = 0;

                // The order of these entries sets the indexes that OnSelectedIndexChanged and
                // Bg_DoWork switch on: 0 current contact, 1 lookup, 2 all contacts, 3 group, 4
                // company.
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Current_Contact);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Current_Contact_Lookup);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_All_Contacts);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Selected_Group);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Selected_Company);

                lstMergeType.SelectedIndex = 0;
            }

            string host = Request.Url.Host.ToLower();
            bool isThickBox = File.Exists(Server.MapPath("ThickBoxLayout.Master"));

            // The login handling below applies only when the host ends with one of the two hosting
            // domains or the thick-box master exists.
            if (!host.EndsWith("hosting.example") && !host.EndsWith("cloud.example") && !isThickBox)
                return;

            // Because the flag is static, setting it here also affects later requests in this app
            // domain.
            isCloudHost = true;

		    string referrer = Request.UrlReferrer?.ToString() ?? string.Empty;
		    string thisFilePath = Request.AppRelativeCurrentExecutionFilePath;

            // A request that comes straight from a login page with no return URL is let through,
            // as are refreshes of this page and requests carrying ActToken. Every other request is
            // redirected.
            if (referrer.Contains("login") && !referrer.Contains("returnurl"))
                return;

            if (IsPageRefresh(referrer, thisFilePath))
                return;

            if (Request.Params.GetValues("ActToken") != null)
                return;

            // The app-relative path plus any query is encoded as the return URL. For example,
            // "~/Folder/Page.aspx?type=email" is passed whole to Login.aspx.
            string url = thisFilePath;

            if (Request.QueryString.Count > 0)
            {
                url = url + "?" + Request.QueryString.ToString();
            }

            // Passing true ends the response, so nothing after this line runs for the request.
            Response.Redirect("Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(url), true);
        }
		
		private void ClearUploadFolder()
		{
			// The folder name joins the current database and the user ID under the shared temp
			// folder. GetAttachmentsFiles, btnDelete_Click, LoadUploadedFiles and the upload
			// handler build the same name, so they must change together. Deleting with true
			// removes the folder and all of its files.
			var tempFileFolder = Path.Combine(Classes.WebHelpers.TempFolder, string.Format("{0}_{1}", ((SessionManager)ACTSessionManager).Framework.CurrentDatabase, ((SessionManager)ACTSessionManager).Framework.CurrentUser.ID));
			if (Directory.Exists(tempFileFolder))
				Directory.Delete(tempFileFolder, true);
		}

        /// <summary>
        /// Returns the full path of every file in the user's upload folder, in descending name
        /// order to match the list box. A missing folder yields an empty list, and the emails then
        /// go out with no attachments.
        /// </summary>
        private List<string> GetAttachmentsFiles()
        {
            var lstAttachments = new List<string>();

            var tempFileFolder = Path.Combine(Classes.WebHelpers.TempFolder, string.Format("{0}_{1}", ((SessionManager)ACTSessionManager).Framework.CurrentDatabase, ((SessionManager)ACTSessionManager).Framework.CurrentUser.ID));
            if (Directory.Exists(tempFileFolder))
            {
                var files = Directory.GetFiles(tempFileFolder).Select(Path.GetFileName).OrderByDescending(x => x);
                foreach (var file in files)
                {
                    lstAttachments.Add(Path.Combine(tempFileFolder, file));
                }
            }

            return lstAttachments;
        }

		private void LoadStrings()
		{
            // The culture is set first, so every Strings lookup after it returns text in the
            // selected language. This runs only on the first GET.
            Classes.LanguageSelector.GetInstance().SetCurrentCulture();

            // The error texts are placed in hidden fields for client script.
            hdnErrTemplate.Value = Strings.Please_select_a_valid_template_;
            hdnErrRecord.Value = Strings.MailMerge_LoadStrings_Please_select_a_valid_record_from_the_list_;

            spnCC.InnerText = Strings.MailMerge_LoadStrings__Separate_multiple_email_addresses_with_comma_or_semicolon_;

			// Template
			ASPxRoundPanel3.HeaderText = Strings.MailMerge_LoadStrings_Template_Settings;
			lblTemplate.InnerText = Strings.MailMerge_LoadStrings_Template;
			btnBrowse.Text = Strings.MailMerge_LoadStrings_Browse___;
            btnNextInitial.Text = Strings.CAPTION_NEXT;
            cbMergeType.Caption = Strings.MailMerge_LoadStrings_Merge_Type;

			// Contact Selection
			ASPxRoundPanel1.HeaderText = Strings.MailMerge_LoadStrings_Contact_Settings;
			lblContactSelection.InnerText = Strings.MailMerge_LoadStrings_Please_select_the_Contacts_for_the_mail_merge;
            btnBackTabContactSelection.Text = Strings.CAPTION_BACK;
            btnNextTabContactSelection.Text = Strings.CAPTION_NEXT;

            // Word / Email options 
		    cbRecord.Caption = Strings.MailMerge_LoadStrings_Please_select_the_record_you_wish_to_use_with_the_mail_merge;

            // Email Options
            ASPxRoundPanel5.HeaderText = Strings.MailMerge_LoadStrings_Email_Options;
		    tbSubject.Caption = Strings.MailMerge_LoadStrings_Email_Subject;

            // CC/BCC
            ASPxRoundPanel13.HeaderText = Strings.MailMerge_LoadStrings_CC_BCC_Settings;
	        tbCCAddress.Caption = Strings.MailMerge_LoadStrings_CC_Addresses;
            tbBCCAddress.Caption = Strings.MailMerge_LoadStrings_BCC_Addresses;
            Aspxbutton5.Text = Strings.CAPTION_BACK;
            Aspxbutton6.Text = Strings.CAPTION_NEXT;

            // File Attachments
            ASPxRoundPanel6.HeaderText = Strings.FileAttachments;
            lblAttachmentIntro.InnerText = Strings.YouMayOptionallyIncludeAttachmentsInYourEmailBelow;
            uploadControl.BrowseButton.Text = Strings.Add;
            btnDelete.Text = Strings.Delete;
            Aspxbutton8.Text = Strings.CAPTION_NEXT;
            Aspxbutton7.Text = Strings.CAPTION_BACK;

            // History
            ASPxRoundPanel4.HeaderText = Strings.MailMerge_LoadStrings_History_Settings;
            cbRecordHistory.Text = Strings.MailMerge_LoadStrings_Record_History;
            Aspxbutton3.Text = Strings.CAPTION_BACK;
            Aspxbutton4.Text = Strings.CAPTION_NEXT;

            // Confirmation
            ASPxRoundPanel2.HeaderText = Strings.MailMerge_LoadStrings_Confirmation;
            lblConfirmation.InnerText = Strings.MailMerge_LoadStrings_All_details_regarding_the_mail_merge_has_been_collected__Please_press_the__Next__button_to_continue_;
            btnBackTabConfirmation.Text = Strings.CAPTION_BACK;
            btnNextTabConfirmation.Text = Strings.CAPTION_NEXT;

            // Execution process
            pnlProgress.HeaderText = Strings.MailMerge_LoadStrings_Performing_mail_merge;
            spnProgress.InnerText = Strings.MailMerge_LoadStrings_Mail_merge_is_now_being_performed__Please_wait___;
            ASPxButton1.Text = Strings.CAPTION_BACK;
            ASPxButton2.Text = Strings.CAPTION_NEXT;

            // Finish
            pnlFinish.HeaderText = Strings.MailMerge_LoadStrings_Mail_Merge;
            spnConfirm.InnerText = Strings.MailMerge_LoadStrings_The_mail_merge_process_has_been_completed_successfully_;
            btnDownload.Text = Strings.MailMerge_LoadStrings_Download_File;
            spnFinish.InnerText = Strings.MailMerge_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_;
            btnFinish.Text = Strings.CAPTION_FINISH; 
		}

        protected void pageControl_OnActiveTabChanging(object source, TabControlCancelEventArgs e)
        {

        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Only the bare file name is taken from the selected item and joined to the user's
            // folder. With nothing selected the name is empty, so the path is the folder itself.
            // File.Exists is false for a directory, so nothing is deleted, and the list is
            // reloaded in either case.
            string fileName = lbAttachments.SelectedItem?.Value?.ToString() ?? string.Empty;

            var path = Path.Combine(Classes.WebHelpers.TempFolder, string.Format("{0}_{1}", ((SessionManager)ACTSessionManager).Framework.CurrentDatabase, ((SessionManager)ACTSessionManager).Framework.CurrentUser.ID), fileName);

            if (File.Exists(path))
                File.Delete(path);

            LoadUploadedFiles();
        }

        /// <summary>
        /// Rebuilds the attachment list on a client callback, without a full postback.
        /// </summary>
        protected void ASPxListBox1_Callback(object sender, CallbackEventArgsBase e)
        {
            LoadUploadedFiles();
        }

        private void LoadUploadedFiles()
        {
            // The list is cleared first, so repeated callbacks do not add the same entries twice.
            // Items hold only bare file names, which btnDelete_Click joins back onto the folder.
            lbAttachments.Items.Clear();

            var tempFileFolder = Path.Combine(Classes.WebHelpers.TempFolder, string.Format("{0}_{1}", ((SessionManager)ACTSessionManager).Framework.CurrentDatabase, ((SessionManager)ACTSessionManager).Framework.CurrentUser.ID));

            if (!Directory.Exists(tempFileFolder))
                return;

            var files = Directory.GetFiles(tempFileFolder).Select(Path.GetFileName).OrderByDescending(f => f);

            foreach (var file in files)
            {
                lbAttachments.Items.Add(file);
            }
        }

        protected void ASPxUploadControl1_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            string tempFileFolder = Path.Combine(Classes.WebHelpers.TempFolder, $"{((SessionManager)ACTSessionManager).Framework.CurrentDatabase}_{((SessionManager)ACTSessionManager).Framework.CurrentUser.ID}");

            // The user's folder is created on the first upload.
            if (!Directory.Exists(tempFileFolder))
            {
                Directory.CreateDirectory(tempFileFolder);
            }

            // GetFileName removes any client directory part, so "C:\docs\a.pdf" is saved as
            // "a.pdf" in the user's folder.
            string filename = Path.GetFileName(e.UploadedFile.FileName);

            string savePath = Path.Combine(tempFileFolder, filename);

            e.UploadedFile.SaveAs(savePath);
        }

        /// <summary>
        /// Each item shows the entity's text and carries its ID as a string, which Bg_DoWork turns
        /// back into a Guid with Guid.Parse. A null list leaves the combo empty.
        /// </summary>
        private void AddEntitiesToRecordsList(EntityList records)
        {
            cbRecord.Items.Clear();
            cbRecord.Text = "";

            if (records == null)
                return;

            foreach (Entity e in records)
            {
                cbRecord.Items.Add(e.ToString(), e.ID.ToString());
            }
        }

        protected void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = lstMergeType.SelectedIndex;

            grpRecordSelection.Visible = false;

            // Only group (3) and company (4) need a record choice. The other choices hide the
            // record box and return before any lookup. Both lookups are sorted ascending by name.
            if (index == 0 || index == 1 || index == 2)
                return;

            grpRecordSelection.Visible = true;
            cbRecord.Items.Clear();
            cbRecord.Text = "";

            if (index == 3)
            {
                GroupManager groupManager = ((SessionManager)ACTSessionManager).Framework.Groups;
                GroupList groups = groupManager.GetGroups(new SortCriteria[] { new SortCriteria(groupManager.GetGroupFieldDescriptor("Group.Name", true), ListSortDirection.Ascending) });
                AddEntitiesToRecordsList(groups);
            }
            else if (index == 4)
            {
                CompanyManager companyManager = ((SessionManager)ACTSessionManager).Framework.Companies;
                CompanyList companies = companyManager.GetCompanies(new SortCriteria[] { new SortCriteria(companyManager.GetCompanyFieldDescriptor("Company.Name", true), ListSortDirection.Ascending) });
                AddEntitiesToRecordsList(companies);
            }
        }

        protected void ASPxCallback1_Callback(object sender, CallbackEventArgs e)
        {
            // A download click is ignored here, and any other parameter starts a merge.
            if (String.Equals(e.Parameter, "isDownloadClicked"))
            {
                return;
            }

            // isMerging is set before the worker starts, so the first poll cannot report false
            // before the worker has begun.
            state.isMerging = true;

            AddToLog(ActMailmerge.Localization.Strings.MailMerge_ASPxCallback1_Callback_Initializing_mail_merge_process___);

            Action expensiveWork = new Action(Bg_DoWork);
            // BeginInvoke runs Bg_DoWork on a pool thread and returns at once. The callback
            // therefore answers with an empty result, and progress is read later through
            // timerCallback_Callback.
            expensiveWork.BeginInvoke(null, null);

            e.Result = "";
        }

        protected void timerCallback_Callback(object source, CallbackEventArgs e)
        {
            lock (state)
            {
                // Returns "isMerging|recordsProcessed|errorMessage|log", for example "True|3||"
                // followed by the pending log lines. The log is emptied inside the same lock, so
                // each line is delivered once.
                e.Result = string.Concat(new string[] { state.isMerging.ToString(), "|", state.recordsProcessed.ToString(), "|", state.errorMessage, "|", state.log });
                state.log = "";
            }
        }

	    /// <summary>
	    /// Runs off the request thread and reads its selections from the page's controls and
	    /// session manager. Any exception ends the whole merge, is logged, and leaves its message
	    /// for the next poll. The finally block clears isMerging so that polling stops even after a
	    /// failure.
	    /// </summary>
	    private void Bg_DoWork()
	    {
            try
		    {
	            state.isMerging = true;
	            state.errorMessage = "";

                var framework = ((SessionManager)ACTSessionManager).Framework;
                ContactList contacts = null;

                if( lstMergeType.SelectedIndex == 0 ) //Current Contact
                {
                    contacts = framework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { Guid.Parse(((Act.Web.Framework.ACTSessionManager)ACTSessionManager).CurrentContactID) });
                }
                else if( lstMergeType.SelectedIndex == 1 ) //Current Contact Lookup
                {
                    contacts = ((Act.Web.Framework.ACTSessionManager)ACTSessionManager).Contacts.CurrentContactList;
                }
		        else if (lstMergeType.SelectedIndex == 2) //All Contacts
		        {
		            contacts = framework.Contacts.GetContacts(new SortCriteria[0]);
		        }
                else if( lstMergeType.SelectedIndex == 3 ) //Selected Group
                {
                    // The ID is the value stored by AddEntitiesToRecordsList. If no item is
                    // selected, SelectedItem is null and the exception lands in the catch below.
                    string groupId = cbRecord.SelectedItem.Value.ToString();
                    Group group = ((GroupList)framework.Groups.GetGroupsByID(new SortCriteria[0], new Guid[] { Guid.Parse(groupId) }))[0];
                    contacts = group.GetContacts(new SortCriteria[0]);
                }
                else if( lstMergeType.SelectedIndex == 4 ) //Selected Company
                {
                    string companyId = cbRecord.SelectedItem.Value.ToString();
                    Company com = ((CompanyList)framework.Companies.GetCompaniesByID(new SortCriteria[0], new Guid[] { Guid.Parse(companyId) }))[0];
                    contacts = com.GetContacts(new SortCriteria[0]);
                }

		        // An index outside 0 to 4 leaves contacts null. The merge then ends with no error
		        // message, and finally clears isMerging.
		        if (contacts == null)
		            return;
		        
                // Fixed before the loop, so the loop runs exactly recordCount times over the list
                // as it was counted.
                state.recordCount = contacts.Count;

                // This folder is under the application base directory, not the upload temp folder.
                // The combined Word document is saved here, and btnDownload_Click reads it from
                // here.
                string tempFileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("{0}_{1}", framework.CurrentDatabase, framework.CurrentUser.ID));

                MergeHelper h = new MergeHelper(framework, tempFileFolder);
                
                // Word is the first merge type, and every other index takes the email path.
                bool bMergeToWord = (cbMergeType.SelectedIndex == 0 || cbMergeType.SelectedIndex == 2);

                if (bMergeToWord)
                    h.InitializeForMerge2Document();

                string tempname = h.RemoveTemplateFilesFolderFromPath(txtTemplate.Text);
                string templateFolder = h.GetMainSupplementalFolder(h.GetSupplementalFolder(SupplementalType.Letter));
                string templatePath = Path.Combine(templateFolder, tempname);

                // The template name is joined to the letter supplemental folder and checked with
                // IsInsideFolder. A name such as "..\..\x.docx" that resolves outside that folder
                // aborts the merge with the template error.
                if (!IsInsideFolder(templateFolder, templatePath))
                    throw new Exception(Strings.Please_select_a_valid_template_);

                EmailEngine eng = null;

                // Email settings are loaded once, before the loop. InitEmail throws when no
                // account is set up, which stops the merge before any contact is processed.
                if (!bMergeToWord)
                {
                    eng = InitEmail();
                }

                // The attachment list is also read once. Every email in the merge then gets the
                // same attachment files.
                List<string> lstAttachments = new List<string>();

                if (!bMergeToWord)
                {
                    lstAttachments = GetAttachmentsFiles();
                }
                
                for (int i = 0; i < state.recordCount; i++)
		        {
		            Contact contact = (Contact)contacts[i];
                    // Holds the current contact's index, so after the last contact it reads
                    // recordCount minus 1, for example 4 for five contacts.
                    state.recordsProcessed = i;
                    AddToLog(string.Format(Strings.MailMerge_Bg_DoWork_Processing_Contact___0_, contact));

		            // Every contact is merged into the template first. In the Word path the result
		            // is then appended at position i, and a letter history is recorded only when a
		            // history option other than "No" is chosen.
		            string mergedFile = h.PerformMergeToWord(templatePath, contact.ID);
		            if (bMergeToWord)
                    {
                        h.AppendDocumentForMerge2Word(mergedFile, i);
                    
                        if(cbRecordHistory.SelectedIndex > 0)
                            h.RecordLetterToHistory(Path.GetFileNameWithoutExtension(tempname), mergedFile, contact, new HistoryType(SystemHistoryType.Letter));
                    }
		            else
                    {
                        h.ConvertToMht(mergedFile);
                        SendEmailToContact(eng, contact, Path.GetFileNameWithoutExtension(tempname), mergedFile, lstAttachments);
                    }
		        }

                if (bMergeToWord)
                {
                    // The combined document is saved under the user's ID with no extension.
                    // btnDownload_Click builds this same path.
                    string attname = Path.Combine(tempFileFolder, framework.CurrentUser.ID.ToString());

                    h.SaveDocumentForMerge2Word(attname);
                }
		    }
            catch (Exception ex)
            {
                state.errorMessage = ex.Message;

                Logger.Instance.Log(ex.ToString());

                // A bare "undefined" message, compared without case, is replaced by the full
                // exception text so the client gets more detail.
                if (state.errorMessage.ToLower() == "undefined")
                    state.errorMessage = ex.ToString();
            }
            finally
            {
                state.isMerging = false;
            }
	    }

	    private static bool IsInsideFolder(string baseFolder, string path)
	    {
	        // Both paths go through GetFullPath, which resolves ".." segments. The root gets
	        // exactly one trailing separator, so "C:\Letters2\a.docx" does not match the root
	        // "C:\Letters\". An empty base means the current directory, and the comparison ignores
	        // case.
	        string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
	            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

	        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
	    }

	    private OAuthTokens RefreshToken(string refreshToken)
	    {
	        // Waits on the async call from the synchronous send path. Task.Run runs it on the pool
	        // with no captured context, and .Result wraps any failure in an AggregateException.
	        return Task.Run(() => RefreshTokenAsync(refreshToken)).Result;
	    }

	    private async Task<OAuthTokens> RefreshTokenAsync(string refreshToken)
	    {
	        OAuthTokens result = null;

	        // A trailing slash is added when missing, so the request goes to "<url>/refresh" with
	        // the configured email type and the refresh token as query values.
	        string url = ConfigurationManager.AppSettings["OAuthServiceUrl"];
	        if (!url.EndsWith("/"))
	            url = url + "/";

	        if (httpClient == null)
	            httpClient = new HttpClient();

	        using (var request = new HttpRequestMessage(HttpMethod.Get, string.Concat(new string[] { url, "refresh?type=", config.EmailType.ToString(), "&refreshToken=", refreshToken })))
	        using (var response = await httpClient.SendAsync(request))
	        {
	            string content = await response.Content.ReadAsStringAsync();

	            // A failed status throws, using the response body with its quotes stripped as the
	            // message.
	            if (!response.IsSuccessStatusCode)
	                throw new Exception(content.Replace("\"", ""));

	            OAuthTokens tokens = JsonConvert.DeserializeObject<OAuthTokens>(content);

	            // If the service returns no new refresh token, the one just used is kept, so the
	            // caller still has a token to encrypt and store.
	            if (string.IsNullOrEmpty(tokens.RefreshToken))
	                tokens.RefreshToken = refreshToken;

	            result = new OAuthTokens
	            {
	                AccessToken = tokens.AccessToken,
	                RefreshToken = tokens.RefreshToken,
	                ExpiryTime = tokens.ExpiryTime
	            };
	        }

	        return result;
	    }

	    private void SendEmailToContact(EmailEngine eng, Contact contact, string templateName, string emailFile, List<string> lstAttachments)
	    {
	        // Split on commas and semicolons, so "first,second;third" gives three entries. An
	        // empty box gives one empty string.
	        List<string> ccAddresses = tbCCAddress.Text.Split(new char[] { ',', ';' })?.ToList();
	        List<string> bccAddresses = tbBCCAddress.Text.Split(new char[] { ',', ';' })?.ToList();
	        string body = "";

	        // A contact without a valid address is logged and skipped with no history, and the
	        // loop in Bg_DoWork moves on.
	        if (string.IsNullOrEmpty(contact.ValidEmailAddress))
	        {
	            AddToLog(Strings.MailMerge_SendEmailToContact_Contact_does_not_have_an_email_address__Skipping___);
	            return;
	        }

	        AddToLog(Strings.MailMerge_SendEmailToContact_Sending_email_to__ + contact.ValidEmailAddress);

	        var framework = ((SessionManager)ACTSessionManager).Framework;

	        // For non-SMTP accounts whose token has expired, the token is refreshed before
	        // sending. The re-encrypted tokens and the new expiry are written back to the store
	        // InitEmail read: AwsManager under "database/userId" on cloud hosts, the ConfigManager
	        // file otherwise. Because config is changed in place, later contacts in the same merge
	        // see the new expiry and skip the refresh.
	        if (config.EmailType != EmailType.SMTP && DateTime.Now > config.ExpiryDate)
	        {
	            if (isCloudHost)
	            {
	                Guid userId = framework.CurrentUser.ID;
	                string database = framework.CurrentDatabase;
	                string preferenceId = database + "/" + userId.ToString();

	                string refreshToken = new AES().Decrypt(config.RefreshToken);
	                OAuthTokens tokens = RefreshToken(refreshToken);
	                config.AccessToken = new AES().Encrypt(tokens.AccessToken);
	                config.RefreshToken = new AES().Encrypt(tokens.RefreshToken);
	                config.ExpiryDate = tokens.ExpiryTime.LocalDateTime;

	                AwsManager mgr = GetManagerFromConfig();
	                MailmergePreference preference = new MailmergePreference
	                {
	                    Id = preferenceId,
	                    Preference = JsonConvert.SerializeObject(config)
	                };
	                mgr.SaveData(preference);
	            }
	            else
	            {
	                ConfigManager conf = new ConfigManager(Classes.WebHelpers.AppDataFolder, framework.CurrentUser.ID.ToString(), framework.CurrentDatabase);

	                string refreshToken = new AES().Decrypt(config.RefreshToken);
	                OAuthTokens tokens = RefreshToken(refreshToken);
	                config.AccessToken = new AES().Encrypt(tokens.AccessToken);
	                config.RefreshToken = new AES().Encrypt(tokens.RefreshToken);
	                config.ExpiryDate = tokens.ExpiryTime.LocalDateTime;

	                conf.SaveConfig(config);
	            }
	        }

	        Logger.Instance.Log("Sending email to " + contact.ValidEmailAddress);

	        // Sends to this contact's address alone, with the shared CC and BCC lists and subject.
	        // body is filled by reference, and the returned file name is passed on to
	        // RecordHistory.
	        string historyFile = eng.SendEmailToContact(templateName, new List<string> { contact.ValidEmailAddress }, ccAddresses, bccAddresses, tbSubject.Text, emailFile, false, "", ref body, lstAttachments);

	        Logger.Instance.Log("Email sent to " + contact.ValidEmailAddress);

	        AddToLog(Strings.MailMerge_SendEmailToContact_Email_sent_);

	        // The file deleted is the .mht sibling of the merged file. It is removed only after
	        // history is recorded, so a failure before then leaves it on disk.
	        emailFile = Path.ChangeExtension(emailFile, ".mht");

	        RecordHistory(contact, body, templateName, historyFile);

	        File.Delete(emailFile);
	    }

	    /// <summary>
	    /// The selected history index sets what is stored. 0 stores nothing, 1 stores only the
	    /// subject, and 2 adds the sent body. 3 and 4 also attach a copy of the file the email
	    /// engine returned. The history is of type EmailSent, uses the current time for start and
	    /// end, and is saved by Update.
	    /// </summary>
	    private void RecordHistory(Contact contact, string body, string attachmentName, string emailFile)
	    {
	        var framework = ((SessionManager)ACTSessionManager).Framework;

	        string subject = tbSubject.Text;
	        string details = "";
	        Attachment attachment = null;

	        switch (cbRecordHistory.SelectedIndex)
	        {
	            case 0:
	                Logger.Instance.Log("History will not be recorded");
	                return;
	            case 1:
	                details = "";
	                break;
	            case 2:
	                details = body;
	                break;
	            case 3:
	                details = "";
	                attachment = framework.SupplementalFileManager.CreateAttachment(AttachmentMate.Copy, emailFile, attachmentName, false);
	                break;
	            case 4:
	                details = body;
	                attachment = framework.SupplementalFileManager.CreateAttachment(AttachmentMate.Copy, emailFile, attachmentName, false);
	                break;
	        }

	        Logger.Instance.Log("Recording history");

	        AddToLog(Strings.MailMerge_RecordHistory_Recording_History___);

	        HistoryType historyType = new HistoryType(SystemHistoryType.EmailSent);

	        History history = framework.Histories.CreateHistory(contact, Guid.Empty, historyType, false, DateTime.Now, DateTime.Now, subject, details, attachment);

	        history.Update();

	        Logger.Instance.Log("History recorded");

	        AddToLog(Strings.MailMerge_RecordHistory_History_recorded);
	    }

	    /// <summary>
	    /// Missing app settings become empty strings rather than null, so AwsManager receives three
	    /// strings.
	    /// </summary>
	    private AwsManager GetManagerFromConfig()
	    {
	        string accessKey = ConfigurationManager.AppSettings["AWSAccessKey"] ?? "";
	        string secretKey = ConfigurationManager.AppSettings["AWSSecretKey"] ?? "";
	        string region = ConfigurationManager.AppSettings["AWSRegion"] ?? "";

	        return new AwsManager(accessKey, secretKey, region);
	    }

		/// <summary>
		/// Builds an engine that starts as SMTP and loads the user's ConfigItem: from the
		/// AwsManager store on cloud hosts, otherwise from ConfigManager's files. Its settings are
		/// copied onto the engine, with the password and access token decrypted by AES, and the
		/// stored EmailType replaces the starting type before ReloadSMTPSettings. A missing
		/// preference or an empty email address throws the "not configured" message, which
		/// Bg_DoWork returns to the client.
		/// </summary>
		private EmailEngine InitEmail()
		{
			var framework = ((SessionManager)ACTSessionManager).Framework;

			EmailEngine eng = new EmailEngine(EmailAccountType.SMTP, framework.CurrentDatabase, framework.CurrentUser.ID, Classes.WebHelpers.TempFolder);

			config = null;

            if (isCloudHost)
            {
                AwsManager mgr = GetManagerFromConfig();
                Guid userId = framework.CurrentUser.ID;
                string database = framework.CurrentDatabase;
                string preferenceId = database + "/" + userId.ToString();

                MailmergePreference res = mgr.LoadData(preferenceId) ?? new MailmergePreference();

                if (string.IsNullOrEmpty(res.Preference))
                    throw new Exception(Strings.MailMerge_InitEmail_It_appears_you_have_not_yet_configured_your_email_account_settings__To_set_up_your_account__please_click_Tools___Preferences___E_mail___Configure_Mail_Server);

                config = JsonConvert.DeserializeObject<ConfigItem>(res.Preference);
            }
            else
            {
                ConfigManager conf = new ConfigManager(Classes.WebHelpers.AppDataFolder, framework.CurrentUser.ID.ToString(), framework.CurrentDatabase);
                config = conf.LoadConfig() ?? new ConfigItem();
            }

            if (config == null || string.IsNullOrEmpty(config.EmailAddress))
            {
                throw new Exception(Strings.MailMerge_InitEmail_It_appears_you_have_not_yet_configured_your_email_account_settings__To_set_up_your_account__please_click_Tools___Preferences___E_mail___Configure_Mail_Server);
            }

            eng.EmailAddress = config.EmailAddress;
            eng.EmailFrom = config.EmailAddress;
            eng.SMTPHost = config.SMTPServer;
            eng.SMTPPassword = new AES().Decrypt(config.SMTPPassword);
            eng.SMTPPort = config.Port;
            eng.SMTPUsername = config.SMTPUsername;
            eng.UseTLS = config.UseTLS;
            eng.UseSSL = config.UseSSL;
            eng.OAuthAccessToken = new AES().Decrypt(config.AccessToken);
            eng.EmailType = (EmailAccountType)config.EmailType;
            eng.ReloadSMTPSettings();

			return eng;
		}

		/// <summary>
		/// Each entry is stamped with the short date and time and ends with a newline. The lock
		/// matches the one in timerCallback_Callback, so an entry cannot be lost between reading
		/// the log and clearing it.
		/// </summary>
		private void AddToLog(string val)
		{
			lock (state)
				state.log += DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " " + val + Environment.NewLine;
		}

        /// <summary>
        /// Reads the document that Bg_DoWork saved under the user's ID and turns it into a base64
        /// data URL. The URL goes to the client download function with the name "Document" or
        /// "Email", depending on the merge type.
        /// </summary>
        protected void btnDownload_Click(object sender, EventArgs e)
        {
            var framework = ((SessionManager)ACTSessionManager).Framework;

            string tempFileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("{0}_{1}", framework.CurrentDatabase, framework.CurrentUser.ID));

            // Creating the folder here means a click before any merge finds an empty folder rather
            // than a missing one.
            if (!Directory.Exists(tempFileFolder))
                Directory.CreateDirectory(tempFileFolder);

            string attname = Path.Combine(tempFileFolder, framework.CurrentUser.ID.ToString());

		    string filename;
		    if (cbMergeType.SelectedIndex==0)
		        filename = "Document";
		    else
		        filename = "Email";
            
            // With no file, the method returns before the hidden fields or the script are set.
            if (!File.Exists(attname))
                return;

            byte[] bytes = File.ReadAllBytes(attname);
            string dataString = "data:application/octet-stream;base64," + Convert.ToBase64String(bytes);

            hdnFileName.Value = "download_" + filename;

            hdnFileData.Value = dataString;

            // The data URL is put into the script literal without escaping. Base64 uses only
            // letters, digits, +, / and =, so it holds no quote.
            string script = string.Concat(new string[] { "download('", dataString, "', '", filename, "');" });

            ScriptManager.RegisterStartupScript(this, GetType(), "download", script, true);

            // The file is deleted after it is sent, so a second click finds nothing and returns
            // with no download.
            File.Delete(attname);
        }
    }
}
