/*
 * Mail-merges one stored document for each selected record of a custom table and emails each
 * result, and also formats grid cells and serves a one-time file download. SendMergedEmails reads
 * the table name from the request and the table manager from session. It copies the document from
 * the attachment folder into a temp folder for the database and logon, clears the user's App_Data
 * merge folder, and loads SMTP settings from the current email account. For each record it merges
 * child rows and field values into a private copy, builds an EML for the first linked contact, and
 * saves it as an attachment on a new history. The grid handler and Download_File take their
 * manager, field descriptor and file path from session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared;
using Act.Shared.Collections;
using Act.Web;
using Act.Web.Email;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using Act.Web.Framework.Email;
using Act.Web.Framework.Email.Drivers.InternetDriver;

using DevExpress.Web;
using DevExpress.Web.ASPxHtmlEditor;
using DevExpress.XtraRichEdit;

using ValroTix.Core;
using ValroTix.Export;
using ValroTix.MailMerge;
using ValroTix.Shared;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls.Controls {
    public partial class BRADEVIOGridView : Act.Web.Framework.WebUserControl {

        #region SendMergedEmails(HashSet<Guid> ids, string dmsFileName, string dmsFileTitle)

        /// <summary>
        /// ids are sub-entity IDs of the table named in the request. dmsFileName is a document name
        /// taken relative to the attachment folder. dmsFileTitle is passed to CreateEML and to each
        /// history record.
        /// </summary>
        private void SendMergedEmails(HashSet<Guid> ids, string dmsFileName, string dmsFileTitle) {
            string selectedTableName = Request[Constants.SELECTED_TABLE_NAME];
            // The table manager must already be in session under TABLE_MGR, and the session
            // manager must be a SessionManager for the cast to succeed.
            tableManager = (TableManager)((SessionManager)ACTSessionManager).ACTSession[Constants.TABLE_MGR];

            CustomTable tempTable = null;
            // Matches the table name ignoring case and takes the first match, or null when none
            // matches.
            tempTable = tableManager.CustomTables.FirstOrDefault(ct =>
            {
                return ct.Table.Name.Equals(selectedTableName, StringComparison.OrdinalIgnoreCase);
            });

            // All records are fetched in one call with no sort criteria, so they are processed in
            // the order returned.
            CustomEntityList<CustomSubEntity> entities = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(tempTable.Table).GetCustomEntitiesByID(new SortCriteria[0], ids.ToArray());
            // The temp folder built next is separated by database name and by logon name, with
            // characters not valid in file names replaced by '_'.
            string tempFileName = "";

            //Create a Temp folder to serve as the temporary storage for our dms files
            string tempDir = Path.GetTempPath() + "Temp_Files" +
                ValroTix.Shared.ActHelper.MakeValidFileName((ValroTix.Shared.ActHelper.GetActFwk().CurrentDatabase), '_', true) + @"\" +
                ValroTix.Shared.ActHelper.MakeValidFileName((ValroTix.Shared.ActHelper.GetActFwk().CurrentUser.UserLogOn), '_', true) + @"\";

            #region File handling

            // No document means nothing to merge, so the method returns before creating any folder
            // or touching email settings.
            if (string.IsNullOrEmpty(dmsFileName))
            { //make sure we have a file to process
                return;
            }
            //only the filename is recorded, so combine it with the attachment folder to get the full path
            //and copy the dms to the TEMP folder
            dmsFileName = WebHelper.RemoveTemplateFilesFolderFromPath(dmsFileName);
            // An empty attachment folder setting falls back to the current directory.
            string attachmentFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(actFramework, SupplementalType.Attachment));
            attachmentFolder = Path.GetFullPath(string.IsNullOrEmpty(attachmentFolder) ? "." : attachmentFolder);
            // GetFullPath resolves segments such as "..", so the prefix check below compares real
            // locations: "..\x.doc" under C:\A\Att becomes C:\A\x.doc and fails the check.
            dmsFileName = Path.GetFullPath(Path.Combine(attachmentFolder, dmsFileName));
            // The trailing separator keeps a sibling folder from passing. Without it,
            // C:\A\Att2\x.doc would start with C:\A\Att.
            string attachmentFolderPrefix = attachmentFolder.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? attachmentFolder
                : attachmentFolder + Path.DirectorySeparatorChar;
            if (!dmsFileName.StartsWith(attachmentFolderPrefix, StringComparison.OrdinalIgnoreCase))
            { //the document must lie inside the attachment folder
                return;
            }

            //Check for the Temp folder and create it if it does not exist
            if (!Directory.Exists(tempDir))
                Directory.CreateDirectory(tempDir);

            tempFileName = Path.Combine(tempDir, Path.GetFileName(dmsFileName));
            // Overwrites any copy left by an earlier run with the same file name.
            File.Copy(dmsFileName, tempFileName, true);

            //folder of the current user where the merged documents are stored
            string emlPath = Path.Combine(HttpRuntime.AppDomainAppPath, @"App_Data\Temp" + actFramework.CurrentUser.ID.ToString());
            // Deleting and recreating the per-user folder removes every output of a previous run
            // before new merges are written there.
            if (Directory.Exists(emlPath))
                Directory.Delete(emlPath, true);
            Directory.CreateDirectory(emlPath);

            #endregion File handling

            #region Email Settings
            //Setting the email preferences from the configured email account

            EmailEngine mailEngine = new EmailEngine();

            // The casts below need the current account to be an InternetDriver account. Any other
            // account type makes them throw InvalidCastException.
            Act.Web.Framework.Email.Account account = EmailSystemManager.GetConfiguredEmailSystem(ACTSessionManager).AccountManager.GetCurrentAccount();

            string pp = ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).Password;
            var encoderDecoder = new EncoderDecoder();
            // The stored account password goes through EncoderDecoder.Decode, and the result is
            // used as the SMTP password.
            string encodedPW = encoderDecoder.Decode(pp);

            // Without a sender address the method throws before any record is merged or mailed.
            if (string.IsNullOrEmpty(((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account)?.EmailAddress))
            {

                throw new Exception(ValroTix.Lang.Strings.SMTPSettingsForm_btnTestSMTPSettings_Click_Unable_to_connect_to_SMTP_server__Please_check_the_server_address__port__and_encryption_settings_);
            }
            mailEngine.EmailAddress = ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).EmailAddress;
            mailEngine.EmailFrom = ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).EmailAddress;
            mailEngine.SMTPHost = ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).SMTPServer;
            mailEngine.SMTPPassword = encodedPW;
            mailEngine.SMTPPort = ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).Port;
            mailEngine.SMTPUsername = ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).AccountName;
            // Applies the host, port and credentials set above, so it must come after them.
            mailEngine.ReloadSMTPSettings();

            #endregion Email Settings

            #region Processing attachments

            if (entities == null)
                return;

            //Loop through all the records that have the ids that have been set
            foreach (CustomSubEntity contact in entities)
            {
                Contact mergeContact = null;

                // Only the first linked contact receives the email and the history; a record with
                // no contacts is skipped.
                ContactList contacts = contact.GetContacts(new SortCriteria[0]);
                if (contacts == null || contacts.Count == 0)
                {
                    mergeContact = null;
                    continue;
                }
                else
                {
                    mergeContact = contacts[0];
                }

                // A fresh helper is made for each record and bound to the current framework before
                // use.
                MailMergeHelper helper = new MailMergeHelper();
                helper.SetActFWK(actFramework);
                //Process child table data
                Dictionary<string, string> childTables = tableManager.Schema.GetChildTablesByParentTableName(customTable.Table.Name);
                List<string> childTableList = new List<string>();
                if (childTables != null)
                {
                    foreach (var tableKeys in childTables.Keys)
                    {
                        childTableList.Add(tableKeys.ToUpper());
                    }
                }

                // Child rows are written into a copy of the document made for this record, so each
                // record is merged without the rows inserted for earlier records.
                string recordFileName = Path.Combine(tempDir, contact.ID.ToString() + "_" + Path.GetFileName(tempFileName));
                // The copy's name starts with the record ID, so copies for different records never
                // overwrite each other.
                File.Copy(tempFileName, recordFileName, true);
                // Child rows are looked up only when this record's copy actually contains child
                // table fields.
                if (helper.HasChildTableFields(recordFileName, childTableList))
                {
                    string parentId = contact.ID.ToString();
                    // The inner loop takes only the key matching childTable, so each child table
                    // is looked up and inserted once.
                    foreach (string childTable in childTableList)
                    {
                        foreach (string key in childTables.Keys.Where(k => k.ToUpper() == childTable))
                        {
                            // The fields named in the document for this child table become the
                            // columns requested from the lookup.
                            List<string> childTableFields = helper.GetChildTableFields(recordFileName, key);
                            List<CustomizeColumnsObject> lstCols = new List<CustomizeColumnsObject>();
                            childTableFields.ForEach(cField =>
                            {
                                CustomizeColumnsObject obj = new CustomizeColumnsObject();
                                obj.FieldName = cField;
                                lstCols.Add(obj);
                            });
                            // The lookup gets the child table name, its columns, its dictionary
                            // value and the parent record ID. The resulting rows are inserted into
                            // this record's copy only.
                            DataSet childTableData = lookupEngine.LookupLinkedRecords(key, lstCols, childTables[key], parentId);
                            helper.InsertChildTableData(recordFileName, key, childTableData);
                        }
                    }
                }
                // The merge table combines the current user's contact, the recipient contact and
                // the record itself. The two null arguments leave those sources out.
                DataTable table = helper.CreateMergeTable(actFramework.CurrentUser.Contact, mergeContact, null, contact, null);
                string body = "";

                // Converts the merged Doc into Mht inside emlPath. The returned path is the
                // content handed to CreateEML, which also returns the email body through its out
                // parameter.
                string tempFile = helper.PerformMailMergeWithFormat(recordFileName, table, DocumentFormat.Doc, DocumentFormat.Mht, "6F270BAF-B947-4C82-8296-F07C21C26D55.tmp", emlPath);
                //creates a new email with the merged document as its content

                string attachmentPath = mailEngine.CreateEML(Path.GetFileNameWithoutExtension(dmsFileName), new List<string>() { mergeContact.ValidEmailAddress }, new List<string>(), new List<string>(), dmsFileTitle, tempFile, false, "", out body, false, new List<string>());

                // An empty path means CreateEML failed. Its LastError is logged and the whole
                // method returns, so later records are not processed.
                if (string.IsNullOrEmpty(attachmentPath))
                {
                    logger.Log(mailEngine.LastError);
                    return;
                }
                // The new name is placed in emlPath, the current user's merge folder.
                string clonedAttachmentPath = Path.Combine(emlPath, Path.GetFileNameWithoutExtension(tempFile) + ".eml");
                // File.Move throws when the destination exists, so an older file with the same
                // name is removed first.
                if (File.Exists(clonedAttachmentPath))
                {
                    File.Delete(clonedAttachmentPath);
                }
                File.Move(attachmentPath, clonedAttachmentPath);
                // From here tempFile names the moved EML, which becomes the history attachment.
                tempFile = clonedAttachmentPath;

                string htmlText = "";
                // The email body is exported as MHT through an HTML editor and read back as text
                // to serve as the history details.
                using (MemoryStream ms = new MemoryStream())
                {
                    DevExpress.Web.ASPxHtmlEditor.ASPxHtmlEditor html = new DevExpress.Web.ASPxHtmlEditor.ASPxHtmlEditor();
                    html.Html = body;
                    html.Export(HtmlEditorExportFormat.Mht, (Stream)ms);
                    // The stream must be rewound after export, otherwise ReadToEnd starts at the
                    // end and returns an empty string.
                    ms.Position = 0;
                    using (StreamReader sR = new StreamReader(ms))
                    {
                        htmlText = sR.ReadToEnd();
                    }
                }
                // Stores the EML as an email attachment under its own file name.
                Act.Framework.SupplementalFiles.Attachment attachment = actFramework.SupplementalFileManager.CreateAttachment(AttachmentMate.Email, tempFile, Path.GetFileName(tempFile), false);

                actFramework.Histories.CreateHistory();
                // The history uses the incoming email type, with start and end both set to now and
                // the current user's ID in both user arguments.
                HistoryType historyType = new HistoryType(SystemHistoryType.IncomingEmail);

                ContactList historyContacts = actFramework.Contacts.GetContactAsContactList(mergeContact);
                // The history is linked only to the recipient contact, with no group, company or
                // opportunity. Update saves it.
                actFramework.Histories.CreateHistory(historyContacts, (GroupList)null, (CompanyList)null,
                                               (OpportunityList)null, Guid.Empty, historyType, false, DateTime.Now, DateTime.Now, dmsFileTitle, htmlText,
                                               attachment, actFramework.CurrentUser.ID, actFramework.CurrentUser.ID).Update();

                // The merge table is disposed for each record, so nothing builds up across
                // records.
                table.Dispose();

            }

            #endregion Processing attachments

            #region Cleanup

            // The template copy and all per-record copies are removed only after the loop ends.
            // The per-user emlPath folder and its EML files stay in place.
            Directory.Delete(tempDir, true);

            #endregion Cleanup
        }

        #endregion

        #region CustomColumnDisplayText handler
        /// <summary>
        /// Null and DBNull values return at once and keep the grid's default text. The other
        /// branches return the same way whenever a lookup fails.
        /// </summary>
        protected void grid_CustomColumnDisplayText(object sender, ASPxGridViewColumnDisplayTextEventArgs e) {
            Type columnType = e.Column.GetType();

            if (e.Value == null) {
                return;
            }
            if (e.Value.GetType() == typeof(DBNull)) {
                return;
            }

            // Column types are compared exactly, so a subclass of these column types matches no
            // branch.
            if (columnType == typeof(GridViewDataTimeEditColumn)) {
                DateTime dbValue = (DateTime)e.Value;
                // Time columns convert the value to local time and show it in short time form.
                e.DisplayText = dbValue.ToLocalTime().ToShortTimeString();
            } else if (columnType == typeof(CustomParentGridViewDataColumn)) {
                object fieldValue = e.Value;
                string entityIDString = fieldValue != null ? fieldValue.ToString() : null;

                // The manager and field descriptor are read from session under keys built from a
                // resource string plus ParentTableName. A missing descriptor leaves the text
                // unchanged.
                CustomSubEntityManager<CustomSubEntity> mgr = Session[GetStringById(19626) + ParentTableName?.ToString()] as CustomSubEntityManager<CustomSubEntity>;
                MutableEntityFieldDescriptor field = Session[GetStringById(19654) + ParentTableName?.ToString()] as MutableEntityFieldDescriptor;
                if (field == null) {
                    return;
                }
                if (string.IsNullOrEmpty(entityIDString)) {
                    return;
                }

                // The cell holds a record ID. It is parsed as a Guid, its one record is fetched,
                // and the display text comes from the descriptor's field on that record.
                CustomEntityList<CustomSubEntity> entities = mgr.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { new Guid(entityIDString) });
                if (entities == null || entities.Count == 0) {
                    return;
                }
                SetDisplayText(e, GetActHelperValue(field, entities[0]));
            } else if (columnType == typeof(CustomActivityGridViewDataColumn)) {
                object fieldValue = e.Value;
                string activityIDString = fieldValue != null ? fieldValue.ToString() : null;
                if (string.IsNullOrEmpty(activityIDString)) {
                    return;
                }

                // Activity columns hold an activity ID and display the time returned by
                // GetActivityOccurTime.
                Activity activity = (Activity)GetActivityById(new Guid(activityIDString));
                if (activity == null) {
                    return;
                }
                e.DisplayText = GetActivityOccurTime(activity).ToString();
            }
        }

        #region Download_File(object sender, EventArgs e)

        /// <summary>
        /// Streams the file whose path is stored in session under "DownloadFilePath", then deletes
        /// it, so each file can be downloaded once.
        /// </summary>
        protected void Download_File(object sender, EventArgs e)
        {
            string filePath = HttpContext.Current.Session["DownloadFilePath"].ToString();

            Response.Clear();
            Response.AddHeader(GetStringById(19680), "application/octet-stream");
            // Only the file name is sent to the browser, never its directory.
            Response.AddHeader("Content-Disposition", "attachment;filename=\"" + Path.GetFileName(filePath) + "\"");

            // The stream is closed in finally even if writing fails, so the file is no longer held
            // open when it is deleted below.
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                Response.AddHeader("Content-Length", fs.Length.ToString());
                // The file is copied in 4096-byte chunks until Read returns 0 at end of file.
                byte[] buf = new byte[4096];
                int len;

                while ((len = fs.Read(buf, 0, buf.Length)) > 0)
                {
                    Response.OutputStream.Write(buf, 0, len);
                }
            }
            finally
            {
                if (fs != null)
                {
                    ((IDisposable)fs).Dispose();
                }
            }

            Response.Flush();
            // The delete comes after Flush, once the whole file has been sent. Response.End then
            // stops further page processing.
            File.Delete(filePath);
            Response.End();
        }
        #endregion

        #endregion
    }
}
