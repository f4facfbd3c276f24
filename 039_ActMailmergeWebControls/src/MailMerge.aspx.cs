/*
 * Runs a wizard-style mail merge page that merges a chosen template against a chosen set of
 * contacts, either into one combined document for download or into one email per contact.
 * Page_Load builds the choices on the first request and keeps a per-user MergeState in the
 * session. A client callback then starts Bg_DoWork on a thread-pool thread, and a timer callback
 * polls the same MergeState for progress and log lines. The email path needs InitEmail to run
 * first because it loads _config, which SendEmailToContact and RefreshTokenAsync read later.
 * Attachments are uploaded to a per-database, per-user FileUploads folder, and the merged document
 * is saved under App_Data, where btnDownload_Click picks it up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ActMailmerge.Core;
using ActMailmerge.Core.Configuration;
using ActMailmerge.Localization;
using ActMailmerge.Web.Controls.Classes;
using ActMailmerge.Web.Controls.Configuration;
using DevExpress.Web;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using ActMailmerge.Logging;

namespace ActMailmerge.Web.Controls
{
    public partial class MailMerge : Act.Web.Framework.Page
    {
        #region Fields

        /// <summary>
        /// Mail settings loaded by InitEmail for each email merge; SendEmailToContact updates and
        /// saves them again when an OAuth token has expired.
        /// </summary>
        private ConfigItem _config = null;
        private MergeState _state = null; // this user's merge, kept in the session: the timer's callbacks come in later requests
        /// <summary>
        /// Static, so every request and user in the application shares one value; it is set to true
        /// when the host or master-page test in Page_Load matches.
        /// </summary>
        private static bool _isAPC = false;
        /// <summary>
        /// Created lazily by RefreshTokenAsync and then reused by every later refresh call.
        /// </summary>
        private static HttpClient _httpClient = null;
        /// <summary>
        /// Static, so one lock serializes log access for all sessions, both in AddToLog and in the
        /// timer's read-and-clear step.
        /// </summary>
        private static readonly object _logLock = new object();

        /// <summary>
        /// Progress shared between the background merge thread, which writes it, and the timer
        /// callback requests, which read it.
        /// </summary>
        private class MergeState
        {
            public bool _bInProgress = false;
            public string _sMessage = "";
            public int _iMaximum = 0;
            /// <summary>
            /// Zero-based index of the contact being processed, so during the last of 10 contacts
            /// it reads 9.
            /// </summary>
            public int _iProgress = 0;
            /// <summary>
            /// Log text not yet delivered to the client; the timer callback empties it after each
            /// read.
            /// </summary>
            public string _sLog = "";
        }

        #endregion

        #region PageEvents

        /// <summary>
        /// Uses the simple master page when its file is deployed, and the list-view master page
        /// otherwise; Page_Load repeats the same file test.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            var physicalPath = Server.MapPath("~/MasterPages/SimpleMasterPage.master");

            MasterPageFile = System.IO.File.Exists(physicalPath)
                ? "~/MasterPages/SimpleMasterPage.master"
                : "~/MasterPages/ListViewMasterPage.master";
        }

        /// <summary>
        /// Strips the leading '~' from the app-relative path, so "~/MailMerge.aspx" becomes
        /// "/MailMerge.aspx", and treats any referrer containing it as a reload or post from this
        /// page.
        /// </summary>
        private bool IsPageRefresh(string referrer, string thisFilePath)
        {
            return referrer.Contains(thisFilePath.Remove(0, 1));
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A fresh state is made on every first GET, so a new visit never sees an old merge;
            // callbacks and postbacks reuse the session object unless it is missing.
            if (!Page.IsPostBack && !Page.IsCallback || !(Session["ActMailmerge.MailMerge"] is MergeState))
            {
                Session["ActMailmerge.MailMerge"] = new MergeState();
            }
            _state = (MergeState)Session["ActMailmerge.MailMerge"];

            if (!Page.IsPostBack && !Page.IsCallback)
            {
                // Leftover attachments from an earlier visit are removed before the wizard starts.
                ClearUploadFolder();

                LoadStrings();

                // Kept in a hidden field, presumably for the client to return to after the wizard
                // finishes.
                hdnLastPageUrl.Value = Request.UrlReferrer?.ToString();

                //Merge Type Initilaization
                cbMergeType.Items.Add(Strings.MailMerge_Page_Load_Word);
                cbMergeType.Items.Add(Strings.MailMerge_Page_Load_Email);

                lstMergeType.SelectedIndex = 0;

                // With no type parameter the history and scope lists stay empty, and the return
                // also skips the host and redirect check below.
                if (String.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    return;
                }

                cbRecordHistory.Items.Add(Strings.MailMerge_Page_Load_No);

                // Type "0" is the document merge, which offers attaching to history and hides the
                // tab at index 2; type "1" is email, which offers the subject options and hides
                // the tab at index 3.
                if (Request.QueryString["type"] == "0")
                {
                    cbMergeType.SelectedIndex = 0;

                    cbRecordHistory.Items.Add(Strings
                        .MailMerge_Page_Load_Attach_document_to_history);

                    pageControl.TabPages[2].Visible = false;
                }
                else if (Request.QueryString["type"] == "1")
                {
                    cbMergeType.SelectedIndex = 1;

                    cbRecordHistory.Items.Add(Strings.MailMerge_Page_Load_Email_subject);
                    cbRecordHistory.Items.Add(Strings.MailMerge_Page_Load_Email_subject_and_body);

                    pageControl.TabPages[3].ClientVisible = false;
                }

                // Index 0 is always the "No" entry added above, so history recording is off by
                // default.
                cbRecordHistory.SelectedIndex = 0;

                // The order of these items matters: Bg_DoWork and OnSelectedIndexChanged select
                // the contact source by these indices 0 to 4.
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Current_Contact);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Current_Contact_Lookup);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_All_Contacts);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Selected_Group);
                lstMergeType.Items.Add(Strings.MailMerge_Page_Load_Selected_Company);

                lstMergeType.SelectedIndex = 0;
            }

            var url = Request.Url.Host.ToLower();
            string physicalPath = Server.MapPath("~/MasterPages/SimpleMasterPage.master");
            bool isAPCPath = File.Exists(physicalPath);

            if (url.EndsWith(".act.com") || url.EndsWith(".actops.com") || isAPCPath)
            {
                _isAPC = true;

                var referrer = Request.UrlReferrer?.ToString() ?? String.Empty;
                var thisFilePath = Request.AppRelativeCurrentExecutionFilePath;

                // The condition redirects when the referrer lacks "Index.aspx" or contains
                // "default.aspx", the request is not from this page, and there is no "frame"
                // parameter. For example, an empty referrer on "~/MailMerge.aspx?type=1" redirects
                // to Index.aspx with url set to the encoded "~/MailMerge.aspx?type=1".
                if (!(referrer.Contains("Index.aspx") && !referrer.Contains("default.aspx")) && !IsPageRefresh(referrer, thisFilePath) && Request.Params.GetValues("frame") == null)
                {
                    string fullPath = thisFilePath;
                    if (Request.QueryString.Count > 0)
                        fullPath += "?" + Request.QueryString.ToString();

                    // Passing true ends the response, so nothing after this runs for the request.
                    Response.Redirect("~/Index/Index.aspx?url=" + HttpUtility.UrlEncode(fullPath), true);
                }
            }
        }


        /// <summary>
        /// Deletes the user's whole upload folder recursively, subfolders included.
        /// </summary>
        private void ClearUploadFolder()
        {
            #region AMM-2485

            var rootPath = Path.Combine(WebHelpers.TempFolder,
                $"{ACTSessionManager.Framework.CurrentDatabase}\\{ACTSessionManager.Framework.CurrentUser.ID}\\FileUploads");

            if (Directory.Exists(rootPath))
            {
                Directory.Delete(rootPath, true);
            }

            #endregion
        }

        /// <summary>
        /// Returns full paths sorted by file name in descending order, for example b.pdf before
        /// a.txt, matching the order LoadUploadedFiles shows.
        /// </summary>
        private List<string> GetAttachmentsFiles()
        {
            var attachmentFiles = new List<string>();

            var rootPath = Path.Combine(WebHelpers.TempFolder,
                $"{ACTSessionManager.Framework.CurrentDatabase}\\{ACTSessionManager.Framework.CurrentUser.ID}\\FileUploads");

            if (Directory.Exists(rootPath))
            {
                foreach (var file in Directory.GetFiles(rootPath)
                    .Select(f => Path.GetFileName(f))
                    .OrderByDescending(f => f))
                {
                    attachmentFiles.Add(Path.Combine(rootPath, file));
                }
            }

            return attachmentFiles;
        }

        #endregion

        #region WebHandling

        /// <summary>
        /// The culture is set before any Strings property is read, so every caption below comes
        /// from the same culture's resources.
        /// </summary>
        private void LoadStrings()
        {
            LanguageSelector.GetInstance().SetCurrentCulture();

            hdnErrTemplate.Value = Strings.Please_select_a_valid_template_;
            hdnErrRecord.Value = Strings.MailMerge_LoadStrings_Please_select_a_valid_record_from_the_list_;

            ASPxRoundPanel3.HeaderText = Strings.MailMerge_LoadStrings_Template_Settings;
            cbMergeType.Caption = Strings.MailMerge_LoadStrings_Merge_Type;
            lblTemplate.InnerText = Strings.MailMerge_LoadStrings_Template;
            btnBrowse.Text = Strings.MailMerge_LoadStrings_Browse___;
            btnNextInitial.Text = Strings.CAPTION_NEXT;

            ASPxRoundPanel1.HeaderText = Strings.MailMerge_LoadStrings_Contact_Settings;
            lblContactSelection.InnerText =
                Strings.MailMerge_LoadStrings_Please_select_the_Contacts_for_the_mail_merge;
            btnNextTabContactSelection.Text = Strings.CAPTION_NEXT;
            btnBackTabContactSelection.Text = Strings.CAPTION_BACK;
            cbRecord.Caption = Strings
                .MailMerge_LoadStrings_Please_select_the_record_you_wish_to_use_with_the_mail_merge;

            ASPxRoundPanel5.HeaderText = Strings.MailMerge_LoadStrings_Email_Options;
            tbSubject.Caption = Strings.MailMerge_LoadStrings_Email_Subject;

            ASPxRoundPanel13.HeaderText = Strings.MailMerge_LoadStrings_CC_BCC_Settings;
            spnCC.InnerText = Strings
                .MailMerge_LoadStrings__Separate_multiple_email_addresses_with_comma_or_semicolon_;
            tbCCAddress.Caption = Strings.MailMerge_LoadStrings_CC_Addresses;
            tbBCCAddress.Caption = Strings.MailMerge_LoadStrings_BCC_Addresses;
            Aspxbutton5.Text = Strings.CAPTION_BACK;
            Aspxbutton6.Text = Strings.CAPTION_NEXT;

            ASPxRoundPanel4.HeaderText = Strings.MailMerge_LoadStrings_History_Settings;
            cbRecordHistory.Text = Strings.MailMerge_LoadStrings_Record_History;
            Aspxbutton3.Text = Strings.CAPTION_BACK;
            Aspxbutton4.Text = Strings.CAPTION_NEXT;

            ASPxRoundPanel2.HeaderText = Strings.MailMerge_LoadStrings_Confirmation;
            lblConfirmation.InnerText =
                Strings
                    .MailMerge_LoadStrings_All_details_regarding_the_mail_merge_has_been_collected__Please_press_the__Next__button_to_continue_;
            btnBackTabConfirmation.Text = Strings.CAPTION_BACK;
            btnNextTabConfirmation.Text = Strings.CAPTION_NEXT;

            pnlProgress.HeaderText = Strings.MailMerge_LoadStrings_Performing_mail_merge;
            spnProgress.InnerText =
                Strings.MailMerge_LoadStrings_Mail_merge_is_now_being_performed__Please_wait___;
            ASPxButton1.Text = Strings.CAPTION_BACK;
            ASPxButton2.Text = Strings.CAPTION_NEXT;

            pnlFinish.HeaderText = Strings.MailMerge_LoadStrings_Mail_Merge;
            spnConfirm.InnerText =
                Strings.MailMerge_LoadStrings_The_mail_merge_process_has_been_completed_successfully_;
            btnDownload.Text = Strings.MailMerge_LoadStrings_Download_File;
            spnFinish.InnerText =
                Strings.MailMerge_LoadStrings_You_may_click_the_Finish_button_to_return_to_the_previous_page_;
            btnFinish.Text = Strings.CAPTION_FINISH;

            ASPxRoundPanel6.HeaderText = Strings.FileAttachments;
            lblAttachmentIntro.InnerText = Strings.YouMayOptionallyIncludeAttachmentsInYourEmailBelow;
            uploadControl.BrowseButton.Text = Strings.Add;
            btnDelete.Text = Strings.Delete;
            Aspxbutton8.Text = Strings.CAPTION_NEXT;
            Aspxbutton7.Text = Strings.CAPTION_BACK;
        }

        #endregion

        #region EventHandlers

        protected void pageControl_OnActiveTabChanging(object source, TabControlCancelEventArgs e)
        {
        }

        /// <summary>
        /// Path.GetFileName keeps only the last segment of the selected value, so only a file
        /// directly in the user's upload folder can be deleted. With no selection the name becomes
        /// "undefined", which normally matches no file.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            string fileName = Path.GetFileName(lbAttachments.SelectedItem?.Value?.ToString() ?? "undefined");

            string filepath = Path.Combine(WebHelpers.TempFolder,
                $"{ACTSessionManager.Framework.CurrentDatabase}\\{ACTSessionManager.Framework.CurrentUser.ID}\\FileUploads",
                fileName);

            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }

            // The list is rebuilt from disk rather than by removing the item, so it always
            // reflects the folder's contents.
            LoadUploadedFiles();
        }

        protected void ASPxListBox1_Callback(object sender, CallbackEventArgsBase e)
        {
            LoadUploadedFiles();
        }

        /// <summary>
        /// Rebuilds the attachment list from the files in the upload folder, newest name first by
        /// descending sort; a missing folder leaves the list empty.
        /// </summary>
        private void LoadUploadedFiles()
        {
            lbAttachments.Items.Clear();

            var rootPath = Path.Combine(WebHelpers.TempFolder, $"{ACTSessionManager.Framework.CurrentDatabase}\\{ACTSessionManager.Framework.CurrentUser.ID}\\FileUploads");

            if (Directory.Exists(rootPath))
            {
                foreach (var file in Directory.GetFiles(rootPath)
                    .Select(f => Path.GetFileName(f))
                    .OrderByDescending(f => f))
                {
                    lbAttachments.Items.Add(file);
                }
            }
        }

        /// <summary>
        /// Saves each upload under its bare file name in the per-user folder, creating the folder
        /// on the first upload; GetAttachmentsFiles later sends everything in it.
        /// </summary>
        protected void ASPxUploadControl1_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            string dir = Path.Combine(WebHelpers.TempFolder,
                $"{ACTSessionManager.Framework.CurrentDatabase}\\{ACTSessionManager.Framework.CurrentUser.ID}\\FileUploads");

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            var filename = Path.GetFileName(e.UploadedFile.FileName);
            string filepath = Path.Combine(dir, filename);

            e.UploadedFile.SaveAs(filepath);
        }

        /// <summary>
        /// Each item shows the entity's text and stores its ID, which Bg_DoWork parses back into a
        /// Guid; a null list just leaves the box cleared.
        /// </summary>
        private void AddEntitiesToRecordsList(EntityList records)
        {
            cbRecord.Items.Clear();
            cbRecord.Text = "";

            if (records == null)
            {
                return;
            }

            foreach (Entity entity in records)
            {
                cbRecord.Items.Add(entity.ToString(), entity.ID.ToString());
            }
        }

        protected void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = lstMergeType.SelectedIndex;

            // Scopes 0 to 2 need no extra record, so the record picker is hidden and its old items
            // are kept.
            if (index == 0 || index == 1 || index == 2)
            {
                //0: Selected Contact
                //1: Current List
                //2: All Contacts
                grpRecordSelection.Visible = false;
                return;
            }
            else
            {
                grpRecordSelection.Visible = true;
            }

            cbRecord.Items.Clear();
            cbRecord.Text = "";

            // Groups and companies are loaded sorted by name in ascending order, so scope 3 lists
            // groups and scope 4 lists companies.
            if (index == 3)
            {
                //Get groups
                GroupList groups = ACTSessionManager.Framework.Groups.GetGroups(new SortCriteria[]
                {
                    new SortCriteria(ACTSessionManager.Framework.Groups.GetGroupFieldDescriptor("TBL_GROUP.NAME", true),
                        System.ComponentModel.ListSortDirection.Ascending)
                });
                AddEntitiesToRecordsList(groups);
            } //Get Companies
            else if (index == 4)
            {
                CompanyList companies = ACTSessionManager.Framework.Companies.GetCompanies(new SortCriteria[]
                {
                    new SortCriteria(ACTSessionManager.Framework.Companies.GetCompanyFieldDescriptor("TBL_COMPANY.NAME", true),
                        System.ComponentModel.ListSortDirection.Ascending)
                });
                AddEntitiesToRecordsList(companies);
            }
        }

        #endregion

        protected void ASPxCallback1_Callback(object sender, CallbackEventArgs e)
        {
            // "-1" is taken as a no-op request, so no merge starts and the result stays unset.
            if (e.Parameter == "-1")
            {
                return;
            }

            // Set before the work starts so the first timer poll already sees a running merge,
            // even if the thread pool has not yet started Bg_DoWork.
            _state._bInProgress = true;
            AddToLog(Strings.MailMerge_ASPxCallback1_Callback_Initializing_mail_merge_process___);

            Action action = Bg_DoWork;
            // BeginInvoke queues Bg_DoWork on a thread-pool thread and returns at once, so this
            // callback finishes while the merge runs.
            action.BeginInvoke(null, null);

            e.Result = "";
        }

        protected void timerCallback_Callback(object source, CallbackEventArgs e)
        {
            lock (_logLock)
            {
                // Replies as "inProgress|progress|message|log", for example "True|3||[date -
                // time]: Processing...", and then clears the log under the same lock, so each
                // entry is delivered once and none added in between is lost.
                e.Result = _state._bInProgress + "|" + _state._iProgress + "|" + _state._sMessage + "|" + _state._sLog;
                _state._sLog = "";
            }
        }

        /// <summary>
        /// Runs the whole merge on a background thread and reports only through _state. The finally
        /// block clears the in-progress flag on success, error or early return, so the client's
        /// polling always ends.
        /// </summary>
        private void Bg_DoWork()
        {
            try
            {
                _state._bInProgress = true;
                _state._sMessage = "";
 
                ContactList contactList = null;
                if (lstMergeType.SelectedIndex == 0)
                {
                    contactList = ACTSessionManager.Framework.Contacts.GetContactsByID(new SortCriteria[] { },
                        Guid.Parse(ACTSessionManager.CurrentContactID));
                }
                else if (lstMergeType.SelectedIndex == 1)
                    contactList = ACTSessionManager.Contacts.CurrentContactList;
                else if (lstMergeType.SelectedIndex == 2)
                    contactList = ACTSessionManager.Framework.Contacts.GetContacts(new SortCriteria[] { });
                else if (lstMergeType.SelectedIndex == 3)
                {
                    // Scopes 3 and 4 take the Guid stored in the selected record item and use the
                    // first entity found with it.
                    string id = cbRecord.SelectedItem.Value.ToString();
                    Group @group = ACTSessionManager.Framework.Groups.GetGroupsByID(new SortCriteria[] { },
                        Guid.Parse(id))[0];
                    contactList = @group.GetContacts(new SortCriteria[] { });
                }
                else if (lstMergeType.SelectedIndex == 4)
                {
                    string id = cbRecord.SelectedItem.Value.ToString();
                    Company company = ACTSessionManager.Framework.Companies.GetCompaniesByID(new SortCriteria[] { },
                        Guid.Parse(id))[0];
                    contactList = company.GetContacts(new SortCriteria[] { });
                }

                // A scope index outside 0 to 4 leaves the list null, and the merge ends without
                // output.
                if (contactList == null)
                {
                    return;
                }

                _state._iMaximum = contactList.Count;
                // Same per-database, per-user folder that btnDownload_Click reads the merged file
                // from.
                string rootTempPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    $"App_Data\\AMM\\Temp\\{ACTSessionManager.Framework.CurrentDatabase}\\{ACTSessionManager.Framework.CurrentUser.ID}");
               
                MergeHelper merge =
                    new MergeHelper(ACTSessionManager.Framework, rootTempPath);

                // Any other merge type index is treated as email.
                bool bIsMergeDoc = cbMergeType.SelectedIndex == 0 || cbMergeType.SelectedIndex == 2; //Word
                if (bIsMergeDoc)
                {
                    merge.InitializeForMerge2Document();
                }

                // The template name is resolved against the user's main letter template folder,
                // and IsInsideFolder rejects names whose resolved path leaves that folder.
                string file = merge.RemoveTemplateFilesFolderFromPath(txtTemplate.Text);
                string templateFolder = merge.GetMainSupplementalFolder(
                    merge.GetSupplementalFolder(SupplementalType.UserLetterNormal));
                string @filepath = Path.Combine(templateFolder, file);
                if (!IsInsideFolder(templateFolder, @filepath))
                {
                    throw new Exception(Strings.Please_select_a_valid_template_);
                }
                EmailEngine eng = null;

                // The send time is the current UTC time converted to the user's configured time
                // zone, and it is used for both the merged fields and the history records.
                TimeZoneInfo tzi = WebHelpers.GetTimezoneByFriendlyName(ACTSessionManager.CalendarInfo.TZManager.CurrentTimeZoneFriendlyName);
                DateTime SendDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tzi);


                if (!bIsMergeDoc) //EMail
                {
                    // InitEmail must run before any SendEmailToContact call because it loads
                    // _config, and it throws when no email address is configured, which lands in
                    // the catch below.
                    eng = InitEmail();
                }

                var lstAttachmentFiles = new List<string>();
                if (!bIsMergeDoc)
                {
                    lstAttachmentFiles = GetAttachmentsFiles();
                }

                for (int i = 0; i < _state._iMaximum; i++)
                {
                    Contact contact = contactList[i];

                    // Progress is set to the loop index before the contact is processed, so it
                    // runs from 0 to count minus 1.
                    _state._iProgress = i;
                    AddToLog(String.Format(Strings.MailMerge_Bg_DoWork_Processing_Contact___0_, contact));

                    string sFile = merge.PerformMergeToWord(@filepath, contact.ID, new List<PredefinedFormSetting>(),SendDateTime);

                    if (bIsMergeDoc)
                    {
                        // Each contact's merged file is appended to the combined document by its
                        // index; history is only written when an option other than "No" is
                        // selected.
                        merge.AppendDocumentForMerge2Word(sFile, i);

                        if (cbRecordHistory.SelectedIndex > 0) //History note
                            merge.RecordLetterToHistory(Path.GetFileNameWithoutExtension(file), sFile, contact,
                               new HistoryType(SystemHistoryType.MessageAddedToContact), SendDateTime);
                    }
                    else
                    {
                        // In email mode each merged file is converted to MHT before it is sent as
                        // that contact's message.
                        merge.ConvertToMht(sFile);
                        SendEmailToContact(eng, contact, Path.GetFileNameWithoutExtension(file), sFile, lstAttachmentFiles);
                    }
                }

                if (bIsMergeDoc)
                {
                    // The combined document is saved under the user's ID with no extension;
                    // btnDownload_Click looks for exactly this name.
                    string saveFile = Path.Combine(rootTempPath,
                        ACTSessionManager.Framework.CurrentUser.ID.ToString());
                    merge.SaveDocumentForMerge2Word(saveFile);
                }

            }
            catch (Exception ex)
            {
                // The message is left for the timer callback to send to the client, and the full
                // exception goes to the log.
                _state._sMessage = ex.Message;
                Logger.Instance.Log(ex.ToString());
                // For this one message the client gets the full exception text instead, compared
                // without regard to case.
                if (_state._sMessage.ToLower() == "unable to insert a history")
                {
                    _state._sMessage = ex.ToString();
                }

            }
            finally
            {
                _state._bInProgress = false;
            }
        }

        /// <summary>
        /// Adds one trailing separator before the prefix test so that a sibling folder is not
        /// matched. For example, with folder "C:\T", the path "C:\T\..\X\a.docx" resolves to
        /// "C:\X\a.docx", which fails, and "C:\T2\a" does not match "C:\T\".
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                          + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Task.Run keeps the awaits off the caller's synchronization context, so blocking on
        /// Result does not wait on a continuation that needs the blocked thread; failures surface
        /// wrapped in an AggregateException.
        /// </summary>
        private OAuthTokens RefreshToken(string refreshToken)
        {
            return Task.Run(async () =>
            {
                OAuthTokens result = await RefreshTokenAsync(refreshToken);
                return result;
            }).Result;
        }

        private async Task<OAuthTokens> RefreshTokenAsync(string refreshToken)
        {
            OAuthTokens tokens = null;

            // The trailing slash guarantees one separator, so a base of "svc" yields
            // "svc/Refresh/<EmailType>?refresh_token=...".
            string URL = System.Configuration.ConfigurationManager.AppSettings["OAuth-App-Url"];
            if (!URL.EndsWith("/"))
            {
                URL += "/";
            }

            if (_httpClient == null)
            {
                _httpClient = new HttpClient();
            }

            using (var request =
                new HttpRequestMessage(HttpMethod.Get,
                    URL + "Refresh/" + _config.EmailType.ToString() + "?refresh_token=" + refreshToken))
            using (var response = await _httpClient.SendAsync(request))
            {
                // The body is read before the status check so the same text serves as JSON on
                // success or as the exception message, with newlines removed, on failure.
                string errorResult = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    OAuthTokens resData = Newtonsoft.Json.JsonConvert.DeserializeObject<OAuthTokens>(errorResult);

                    // When the service returns no new refresh token, the old one is kept so the
                    // saved config still holds a usable value.
                    if (String.IsNullOrEmpty(resData.RefreshToken))
                    {
                        resData.RefreshToken = refreshToken;
                    }
                    tokens = new OAuthTokens
                    {
                        AccessToken = resData.AccessToken,
                        RefreshToken = resData.RefreshToken,
                        ExpiryTime = resData.ExpiryTime
                    };
                }
                else
                {
                    throw new Exception(errorResult.Replace("\n", ""));
                }

            }

            return tokens;
        }

        /// <summary>
        /// Sends one merged message to a single contact, refreshing an expired OAuth token first,
        /// then records history from the .eml copy and deletes that copy.
        /// </summary>
        private void SendEmailToContact(EmailEngine eng, Contact contact, string templateName, string damFile,
            List<string> lstAttachments)
        {
            string subject = tbSubject.Text;

            string message = "";
            // Splits on commas and semicolons, so "a@x;b@x" yields two addresses and an empty box
            // yields a list holding one empty string.
            List<string> ccAddresses = tbCCAddress.Text.Split(new char[] {',', ';'}).ToList();
            List<string> bccAddresses = tbBCCAddress.Text.Split(new char[] {',', ';'}).ToList();


            if (String.IsNullOrEmpty(contact.ValidEmailAddress))
            {
                AddToLog(Strings.MailMerge_SendEmailToContact_Contact_does_not_have_an_email_address__Skipping___);
                return;
            }

            AddToLog(Strings.MailMerge_SendEmailToContact_Sending_email_to__ + contact.ValidEmailAddress);

            // SMTP accounts skip this step; the others refresh when the saved expiry has passed,
            // re-encrypt both tokens, save the config and push the new token into the engine.
            if (_config.EmailType != EmailType.SMTP && DateTime.Now > _config.ExpiryDate)
            {
                ConfigManager mgr = new ConfigManager(WebHelpers.AppDataFolder,
                    ACTSessionManager.Framework.CurrentUser.ID.ToString(),
                    ACTSessionManager.Framework.CurrentDatabase);
                string refreshToken = new AES().Decrypt(_config.RefreshToken);
                OAuthTokens tokens = RefreshToken(refreshToken);
                _config.AccessToken = new AES().Encrypt(tokens.AccessToken);
                _config.RefreshToken = new AES().Encrypt(tokens.RefreshToken);
                _config.ExpiryDate = tokens.ExpiryTime.LocalDateTime;
                mgr.SaveConfig(_config);
                eng.OAuthAccessToken = tokens.AccessToken;
                eng.ReloadSMTPSettings();
            }

            Logger.Instance.Log("Sending email to " + contact.ValidEmailAddress);
            var sendstatus = eng.SendEmailToContact(templateName, new List<string>() {contact.ValidEmailAddress}, ccAddresses, bccAddresses,
                tbSubject.Text, damFile, false, "", ref message, lstAttachments);
            Logger.Instance.Log("Email sent to " + contact.ValidEmailAddress);
            AddToLog(Strings.MailMerge_SendEmailToContact_Email_sent_);
            // The engine's .eml copy shares the merged file's base name; it is attached to history
            // by RecordHistory before being deleted below, so this order must stay.
            damFile = Path.ChangeExtension(damFile, "eml");
            
            RecordHistory(contact, message, templateName, damFile);
            
            if (File.Exists(damFile))
                File.Delete(damFile);
           
        }

        /// <summary>
        /// The selected history option decides what is stored: 0 skips, 1 keeps the subject only, 2
        /// adds the sent body, and 3 and 4 attach the .eml file, with 4 also keeping the body.
        /// </summary>
        private void RecordHistory(Contact contact, string body, string attachmentName, string emailFile)
        {
            string subject = tbSubject.Text;
            string historyBody = "";
            Attachment historyAttachment = null;

            switch (cbRecordHistory.SelectedIndex)
            {
                case 0:
                    //Do not record history
                    Logger.Instance.Log("Skipping history creation");
                    return;
                case 1:
                    //Record Subject only
                    historyBody = "";
                    break;
                case 2:
                    //Record Subject and Body
                    historyBody = body;
                    break;
                case 3:
                    //Record Attachment only
                    historyAttachment = ACTSessionManager.Framework.SupplementalFileManager.CreateAttachment(
                        AttachmentMate.Contact, emailFile, attachmentName, false);
                    break;
                case 4:
                    //Record Subject, Body and Attachment
                    historyBody = body;
                    historyAttachment = ACTSessionManager.Framework.SupplementalFileManager.CreateAttachment(
                        AttachmentMate.Contact, emailFile, attachmentName, false);
                    break;
            }

            Logger.Instance.Log("Recording history...");
            AddToLog(Strings.MailMerge_RecordHistory_Recording_History___);

                HistoryType historyType = new HistoryType(SystemHistoryType.EmailMessageAddedToContact);
                // The history is created as an email added to the contact, with both times set to
                // now; Update persists it.
                History history = ACTSessionManager.Framework.Histories.CreateHistory(contact, Guid.Empty, historyType,
                    false, DateTime.Now, DateTime.Now, subject, historyBody, historyAttachment);
                history.Update();

            Logger.Instance.Log("History created.");
            AddToLog(Strings.MailMerge_RecordHistory_History_recorded);
        }

        private EmailEngine InitEmail()
        {

            var eng = new EmailEngine(EmailAccountType.Agent, ACTSessionManager.Framework.CurrentDatabase,
                ACTSessionManager.Framework.CurrentUser.ID, WebHelpers.TempFolder);

            // Reset so a failed load cannot leave an earlier request's settings in place.
            _config = null;

            ConfigManager mgr =
                new ConfigManager(WebHelpers.AppDataFolder,
                    ACTSessionManager.Framework.CurrentUser.ID.ToString(), 
                    ACTSessionManager.Framework.CurrentDatabase);

            _config = mgr.LoadConfig();
            // A missing config becomes an empty item, which has no email address and so fails the
            // check below with the setup instructions as the message.
            if (_config == null)
            {
                _config = new ConfigItem();
            }

            if (_config == null || String.IsNullOrEmpty(_config.EmailAddress))
            {
                throw new Exception(
                    Strings
                        .MailMerge_InitEmail_It_appears_you_have_not_yet_configured_your_email_account_settings__To_set_up_your_account__please_click_Tools___Preferences___E_mail___Configure_Mail_Server);
            }

            eng.EmailAddress = _config.EmailAddress;
            eng.EmailFrom = _config.EmailAddress;
            eng.SMTPHost = _config.SMTPServer;
            eng.SMTPPassword = new AES().Decrypt(_config.SMTPPassword);
            eng.SMTPPort = _config.Port;
            eng.SMTPUsername = _config.SMTPUsername;
            eng.UseTLS = _config.UseTLS;
            eng.UseSSL= _config.UseSSL;
            // Secrets are stored encrypted and decrypted only when handed to the engine.
            eng.OAuthAccessToken = new AES().Decrypt(_config.AccessToken);
            eng.EmailType = _config.EmailType;

            // Called after all fields are set so the engine applies the complete settings.
            eng.ReloadSMTPSettings();
            return eng;
        }


        private void AddToLog(string val)
        {
            lock (_logLock)
            {
                // Each entry is one line, for example "[date - time]: Email sent", appended to the
                // pending text the timer callback drains.
                _state._sLog += $"[{DateTime.Now.ToShortDateString()} - {DateTime.Now.ToShortTimeString()}]: {val}{Environment.NewLine}";
            }
        }

        protected void btnDownload_Click(object sender, EventArgs e)
        {
            string tempPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                $"App_Data\\AMM\\Temp\\{ACTSessionManager.Framework.CurrentDatabase}\\{ACTSessionManager.Framework.CurrentUser.ID}");
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            string fileName = ACTSessionManager.Framework.CurrentUser.ID.ToString();

            string filepath = Path.Combine(tempPath, fileName);

            // Merge type index 0 gets the .docx name and any other index gets .pdf; the bytes are
            // the same file either way.
            string extension = cbMergeType.SelectedIndex == 0 ? ".docx" : ".pdf";

            // No merged file, for example after a second click, makes the button do nothing.
            if (!File.Exists(filepath))
            {
                return;
            }

            // Read the file into a byte array
            byte[] fileBytes = File.ReadAllBytes(filepath);

            // Convert byte array to base64 string
            string base64String = Convert.ToBase64String(fileBytes);

            // Embed the base64 string in a data URL
            string dataUrl = "data:application/msword;base64," + base64String;

            // Store the file data (data URL) and filename in hidden fields
            hdnFileName.Value = "merged_document" + extension; 
            // The whole file travels to the browser as a base64 data URL, both in the hidden field
            // and in the startup script that clicks a temporary link to save it.
            hdnFileData.Value = dataUrl;

            // JavaScript to handle the download
            string script = $@"
                    console.log('Download triggered');
                    var a = document.createElement('a');
                    a.href = '{dataUrl}';
                    a.download = 'merged_document{extension}';
                    document.body.appendChild(a);
                    a.click();
                    document.body.removeChild(a);
                ";

            // Register the script to run on the client
            ScriptManager.RegisterStartupScript(this, GetType(), "DownloadScript", script, true);
            // The file is deleted once it has been read, so each merge can be downloaded only
            // once.
            File.Delete(filepath);
        }
    }
}
