/*
 * Handles custom callbacks from the record grid and picks an action by which string-table prefix
 * the callback parameter starts with. Before any action, the thread culture and UI culture are set
 * from the session's date culture. One branch rebuilds the grid, one deletes the focused record,
 * and one links a contact, company, group or opportunity held in session to a sub entity also held
 * in session. Two branches mail-merge the focused record through a template from the template
 * supplemental folder and log a history with the result attached. The email merge builds an EML
 * file addressed to the record's first contact; the document merge leaves its file path in the
 * HTTP session and sets a flag for the client.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using Act.Web.Email;
using Act.Web.Framework;
using Act.Web.Framework.Email;
using DevExpress.Web;
using DevExpress.Web.ASPxHtmlEditor;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ValroTix.Core;
using ValroTix.MailMerge;
using ValroTix.Shared;
using ValroTix.Utilities;
using static ValroTix.Web.Controls.RecordCalls;

namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOGridView : WebUserControl
    {
        #region Event Handlers
        /// <summary>
        /// Event Handler for grid_CustomCallback.
        /// </summary>
        protected void grid_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
        {
            object sessionManager = GetSessionManager(this);
            // Both the thread culture and the UI culture follow the date culture in the session's
            // calendar settings, so dates parsed and shown during the callback use the user's
            // format; with no session manager, null is passed instead.
            SetThreadCulture(GetCurrentThread(), sessionManager == null ? null : ReadDateCulture(ReadActivityFormatUtils(ReadCalendarInfo(sessionManager))));
            sessionManager = GetSessionManager(this);
            SetThreadUICulture(GetCurrentThread(), sessionManager == null ? null : ReadDateCulture(ReadActivityFormatUtils(ReadCalendarInfo(sessionManager))));

            // The parameter is one string. Each branch below checks its leading prefix, and the
            // merge branches also read '|'-separated parts after it. A parameter that matches none
            // of the prefixes falls through with no effect.
            string parameters = (string)GetCallbackParameters(e);

            if (StartsWithText(parameters, GetStringById(1554)))
            {
                // Rebuilds the grid's data so that changes made elsewhere show up, then returns
                // without doing anything else.
                ReinitializeGrid();
                return;
            }
            else if (StartsWithText(parameters, GetStringById(1280)))
            {
                // delete the focused record
                int focusedRowIndex = GetFocusedRowIndex(ASPxGridView1);
                // A negative focused index means no row is focused, so the delete returns without
                // touching data or the grid.
                if (focusedRowIndex < 0)
                    return;

                // Column 0 of the grid's data row holds the record's Guid as text. It is parsed
                // and looked up as a single-item ID list with no sort criteria.
                string recordId = GetDataRowValue(GetGridDataRow(ASPxGridView1, focusedRowIndex), 0).ToString();
                CustomEntityList<CustomSubEntity> records = ((CustomEntityManager<CustomSubEntity>)subEntityManager).GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { ParseGuid(recordId) });
                // A missing record is an error, not a silent return: the message places the record
                // id between two string-table entries.
                if (records == null || GetDataListCount(records) == 0)
                    throw new Exception((string)ConcatStrings(GetStringById(19022), recordId, GetStringById(19064)));

                ((CustomEntityManager<CustomSubEntity>)subEntityManager).DeleteCustomEntity(records[0]);
                // The grid is rebuilt after the delete so the removed row disappears from view.
                ReinitializeGrid();
                return;
            }
            else if (StartsWithText(parameters, GetStringById(11360)))
            {
                // link the entity held in the session to the record
                Entity entity = null;
                // The pending sub entity is kept in the session under a key made of a string-table
                // prefix plus sTableName, so each table has its own slot. A missing slot throws.
                CustomSubEntity subEntity = GetSessionValue(GetAppSession(GetSessionManager(this)), ConcatStrings(GetStringById(3532), sTableName)) as CustomSubEntity;
                RecordType recordType = RecordType.Contact;
                if (subEntity == null)
                    throw new Exception((string)GetStringById(19170));

                // The session's entity-type value chooses one of four kinds. For each kind, the
                // matching session id is parsed as a Guid and fetched as a one-item list, and
                // element 0 is taken as the entity to link.
                string entityType = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9446)).ToString();
                if (StringsEqual(entityType, GetStringById(2742)))
                {
                    recordType = RecordType.Contact;
                    string contactId = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9318)).ToString();
                    entity = (Entity)GetContactAt(GetContactsById(GetFrameworkContacts(actFramework), new SortCriteria[0], new Guid[] { ParseGuid(contactId) }), 0);
                }
                else if (StringsEqual(entityType, GetStringById(5050)))
                {
                    recordType = RecordType.Company;
                    string companyId = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9486)).ToString();
                    entity = (Entity)GetCompanyAt(GetCompaniesById(GetFrameworkCompanies(actFramework), new SortCriteria[0], new Guid[] { ParseGuid(companyId) }), 0);
                }
                else if (StringsEqual(entityType, GetStringById(5036)))
                {
                    recordType = RecordType.Group;
                    string groupId = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9610)).ToString();
                    entity = (Entity)GetGroupAt(GetGroupsById(GetFrameworkGroups(actFramework), new SortCriteria[0], new Guid[] { ParseGuid(groupId) }), 0);
                }
                else if (StringsEqual(entityType, GetStringById(2760)))
                {
                    recordType = RecordType.Opportunity;
                    string opportunityId = GetSessionValue(GetAppSession(GetSessionManager(this)), GetStringById(9726)).ToString();
                    entity = (Entity)GetOpportunityAt(GetOpportunitiesById(GetFrameworkOpportunities(actFramework), new SortCriteria[0], new Guid[] { ParseGuid(opportunityId) }), 0);
                }

                // An entity type that matches none of the four kinds leaves entity null, which is
                // logged as a warning and ends the callback without changing the link or the grid.
                if (entity == null)
                {
                    LogMessage(logger, GetStringById(19328), LogLevel.Warning);
                    return;
                }

                LogMessage(logger, ConcatStrings(GetStringById(19414), entity.ToString()));

                if (subEntity != null)
                {
                    // Link ids are gathered in a set so that linking an entity that is already
                    // linked adds nothing. For example, existing links {A, B} plus entity B still
                    // give {A, B}.
                    HashSet<Guid> linkedIds = new HashSet<Guid>();
                    EntityList linkedEntities = null;
                    // The existing links of the same kind are read first. Setting only the new id
                    // would replace the whole list and drop the earlier links.
                    if (recordType == RecordType.Contact)
                        linkedEntities = (EntityList)GetSubEntityContacts(subEntity, new SortCriteria[0]);
                    else if (recordType == RecordType.Company)
                        linkedEntities = (EntityList)GetSubEntityCompanies(subEntity, new SortCriteria[0]);
                    else if (recordType == RecordType.Group)
                        linkedEntities = (EntityList)GetSubEntityGroups(subEntity, new SortCriteria[0]);
                    else if (recordType == RecordType.Opportunity)
                        linkedEntities = (EntityList)GetSubEntityOpportunities(subEntity, new SortCriteria[0]);

                    if (linkedEntities != null)
                    {
                        foreach (Entity linkedEntity in linkedEntities)
                            linkedIds.Add(GetEntityId(linkedEntity));
                    }
                    linkedIds.Add(GetEntityId(entity));

                    // The merged id set is fetched again as a full list of that kind and written
                    // back to the sub entity, replacing its previous list of links.
                    if (recordType == RecordType.Contact)
                        SetSubEntityContacts(subEntity, GetContactsById(GetFrameworkContacts(actFramework), new SortCriteria[0], linkedIds.ToArray()));
                    else if (recordType == RecordType.Company)
                        SetSubEntityCompanies(subEntity, GetCompaniesById(GetFrameworkCompanies(actFramework), new SortCriteria[0], linkedIds.ToArray()));
                    else if (recordType == RecordType.Group)
                        SetSubEntityGroups(subEntity, GetGroupsById(GetFrameworkGroups(actFramework), new SortCriteria[0], linkedIds.ToArray()));
                    else if (recordType == RecordType.Opportunity)
                        SetSubEntityOpportunities(subEntity, GetOpportunitiesById(GetFrameworkOpportunities(actFramework), new SortCriteria[0], linkedIds.ToArray()));

                    // The sub entity is saved only after its list has been replaced, and the grid
                    // is then rebuilt to show the new link.
                    UpdateEntity(subEntity);
                }
                ReinitializeGrid();
                return;
            }
            else if (StartsWithText(parameters, GetStringById(19472)))
            {
                // merge the focused record into an email
                SetActFramework(actFramework);
                // The parameter must have at least three '|'-separated parts. For
                // "<prefix>|Letters\Offer.doc|Your offer", part 1 is the template path
                // "Letters\Offer.doc" and part 2 is the email subject "Your offer". Fewer parts
                // throw IndexOutOfRangeException.
                string templatePath = ((string[])SplitText(parameters, new char[] { '|' }))[1];
                string subject = ((string[])SplitText(parameters, new char[] { '|' }))[2];
                string mergedTemplatePath = "";
                // The per-user working folder is the temp path joined with string-table pieces,
                // the current database name and the user's logon. Both names pass through
                // MakeValidFileName with '_' as the replacement character, so each user of each
                // database gets a separate folder.
                string tempFolder = (string)CombinePaths(new string[] { (string)ConcatStringArray(new string[] { (string)GetTempFolderPath(), (string)GetStringById(19478), ActHelper.MakeValidFileName((string)GetCurrentDatabase(GetActFramework()), '_', true), (string)GetStringById(518), ActHelper.MakeValidFileName((string)GetUserLogOn(GetCurrentUser(GetActFramework())), '_', true), (string)GetStringById(518) }) });
                if (IsStringEmpty(templatePath))
                    return;

                // The template-files folder part is removed from the given path, and the rest is
                // joined under the template supplemental folder. The callback stops without work
                // if IsPathInsideFolder reports that the result lies outside that folder.
                templatePath = (string)RemoveTemplateFilesFolder(templatePath);
                string templateFolder = (string)GetMainSupplementalFolderPath(GetSupplementalFolderPath(actFramework, (SupplementalType)2));
                templatePath = (string)CombinePaths(templateFolder, templatePath);
                if (!IsPathInsideFolder(templateFolder, templatePath))
                    return;
                if (!DirectoryExists(tempFolder))
                    CreateDirectoryAt(tempFolder);
                mergedTemplatePath = (string)CombinePaths(tempFolder, GetFileNameFromPath(templatePath));
                // The template is copied into the working folder, overwriting any earlier copy.
                // Child-table data is later inserted into this copy, so the stored template is not
                // changed.
                CopyFile(templatePath, mergedTemplatePath, true);

                int focusedRowIndex = GetFocusedRowIndex(ASPxGridView1);
                if (focusedRowIndex < 0)
                    return;

                string recordId = GetDataRowValue(GetGridDataRow(ASPxGridView1, focusedRowIndex), 0).ToString();
                CustomEntityList<CustomSubEntity> records = ((CustomEntityManager<CustomSubEntity>)subEntityManager).GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { ParseGuid(recordId) });
                if (records == null || GetDataListCount(records) == 0)
                    throw new Exception((string)ConcatStrings(GetStringById(19022), recordId, GetStringById(19064)));

                // The merge output folder sits under the application's root path and is named by a
                // string-table prefix plus the current user's id. It is deleted and recreated so
                // each merge starts with an empty folder.
                string mergeFolder = (string)CombinePaths(GetAppDomainAppPath(), ConcatStrings(GetStringById(19508), GetUserId(GetCurrentUser(actFramework)).ToString()));
                if (DirectoryExists(mergeFolder))
                    DeleteDirectory(mergeFolder, true);
                CreateDirectoryAt(mergeFolder);

                ValroTix.Core.EmailEngine email = new EmailEngine();
                // The SMTP settings come from the current email account of the session's email
                // system. The stored password is decoded before use, and the account name serves
                // as the SMTP user name. ReloadEngineSmtpSettings runs after all the setters so
                // the engine works with the full set.
                Account account = (Account)ReadCurrentAccount(GetAccountManager(ResolveEmailSystem(GetSessionManager(this))));
                string password = (string)DecodeText(new EncoderDecoder(), ReadAccountPassword(account));
                SetEngineEmailAddress(email, ReadAccountEmailAddress(account));
                SetEngineEmailFrom(email, ReadAccountEmailAddress(account));
                SetEngineSmtpHost(email, ReadAccountSmtpServer(account));
                SetEngineSmtpPassword(email, password);
                SetEngineSmtpPort(email, ReadAccountPort(account));
                SetEngineSmtpUsername(email, ReadAccountName(account));
                ReloadEngineSmtpSettings(email);

                // Takes the first custom table accepted by MatchesTableByName; FirstOrDefault
                // gives null when none matches.
                CustomTable recordTable = tableManager.CustomTables.FirstOrDefault(MatchesTableByName);
                ((CustomEntityManager)GetCustomEntities(actFramework)).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(recordTable));

                CustomSubEntity record = records[0];
                // Only the first linked contact is used, both as the merge contact and as the
                // recipient. With no linked contacts, contact stays null and the history later
                // gets no contact list.
                ContactList recordContacts = (ContactList)GetSubEntityContacts(record, new SortCriteria[0]);
                Contact contact = null;
                ContactList historyContacts = null;
                if (recordContacts != null && GetDataListCount2(recordContacts) != 0)
                    contact = (Contact)GetContactAt(recordContacts, 0);

                MailMergeHelper mailMergeHelper = new MailMergeHelper();
                SetMailMergeFramework(mailMergeHelper, actFramework);
                // Child tables of this custom table are keyed by name. Their names are uppercased
                // into a separate list, which is what HasChildTableFields checks the template
                // against.
                Dictionary<string, string> childTables = ((TableSchema)GetTableSchema(tableManager)).GetChildTablesByParentTableName((string)GetEntityDescriptorName(GetCustomTableData(customTable)));
                List<string> childTableNames = new List<string>();
                if (childTables != null)
                {
                    foreach (string childTable in childTables.Keys)
                        childTableNames.Add((string)ToUpperText(childTable));
                }

                if (mailMergeHelper.HasChildTableFields(mergedTemplatePath, childTableNames))
                {
                    string linkedRecordId = GetEntityId(record).ToString();
                    // The nested loop pairs each uppercased name with its original key, so the
                    // lookup and the template insert get the key's real spelling. The dictionary
                    // value for that key is passed on to LookupLinkedRecords.
                    foreach (string childTableName in childTableNames)
                    {
                        foreach (string childTable in childTables.Keys)
                        {
                            if ((string)ToUpperText(childTable) != childTableName)
                                continue;
                            ChildColumnAdder columnAdder = new ChildColumnAdder();
                            List<string> childFields = mailMergeHelper.GetChildTableFields(mergedTemplatePath, childTable);
                            columnAdder.lstCols = new List<CustomizeColumnsObject>();
                            // Every child-table field named in the template becomes a column
                            // request. The lookup then fetches only those columns of the rows
                            // linked to this record's id.
                            childFields.ForEach(columnAdder.AddColumn);
                            DataSet childData = lookupEngine.LookupLinkedRecords(childTable, columnAdder.lstCols, childTables[childTable], linkedRecordId);
                            InsertMailMergeChildData(mailMergeHelper, mergedTemplatePath, childTable, childData);
                        }
                    }
                }

                // The merge table combines the current user's own contact, the record's contact
                // (which may be null) and the record itself. It is the single data source for the
                // merge.
                DataTable mergeTable = mailMergeHelper.CreateMergeTable((Contact)GetUserContact(GetCurrentUser(actFramework)), contact, null, record, null);
                string htmlEmailBody = "";
                // The merge reads the template copy as Doc and writes Mht into the merge folder.
                // The Mht output is then the message body that CreateEML packs, together with the
                // subject and the single recipient.
                string mergedFile = (string)PerformMailMergeWithFormat2(mailMergeHelper, mergedTemplatePath, mergeTable, DevExpress.XtraRichEdit.DocumentFormat.Doc, DevExpress.XtraRichEdit.DocumentFormat.Mht, GetStringById(19522), mergeFolder);
                string emailBodyFile = email.CreateEML((string)GetFileNameWithoutExt(templatePath), new List<string> { (string)GetContactValidEmail(contact) }, new List<string>(), new List<string>(), subject, mergedFile, false, "", out htmlEmailBody, false, new List<string>());
                // CreateEML returns an empty string on failure. The engine's last error is then
                // logged and the callback ends with no history written.
                if (IsStringEmpty(emailBodyFile))
                {
                    LogMessage(logger, GetEmailEngineLastError(email));
                    return;
                }

                // The EML file is renamed into the merge folder as the merged file's base name
                // plus a string-table extension. Any file already at that path is deleted first so
                // the move does not collide with it.
                string emailFile = (string)CombinePaths(mergeFolder, ConcatStrings(GetFileNameWithoutExt(mergedFile), GetStringById(19534)));
                if (FileExists(emailFile))
                    DeleteFile(emailFile);
                MoveFile(emailBodyFile, emailFile);
                mergedFile = emailFile;

                // The HTML body is converted to plain text by exporting it through an HTML editor
                // into a memory stream. The stream position is reset to 0 before reading, because
                // after the export it sits at the end and the reader would return an empty string.
                MemoryStream textStream = new MemoryStream();
                ASPxHtmlEditor htmlEditor = new ASPxHtmlEditor();
                SetHtmlEditorHtml(htmlEditor, htmlEmailBody);
                ExportHtmlEditor(htmlEditor, HtmlEditorExportFormat.Txt, textStream);
                SetStreamPosition(textStream, 0L);
                string emailText = (string)ReadTextToEnd(new StreamReader(textStream));

                // The EML file becomes the history's attachment. The history is stamped with the
                // current time as both start and end, the subject as its regarding text, the
                // plain-text body as its details, and the current user as both owner fields.
                Attachment attachment = (Attachment)CreateAttachment2(GetSupplementalFileManager(actFramework), (AttachmentMate)2, mergedFile, GetFileNameFromPath(mergedFile), false);
                CreateHistory2(GetHistories(actFramework));
                HistoryType type = new HistoryType((SystemHistoryType)16);
                if (contact != null)
                    historyContacts = (ContactList)GetContactAsContactList2(GetFrameworkContacts(actFramework), contact);
                UpdateHistory(CreateHistoryRecord(GetHistories(actFramework), historyContacts, null, null, null, Guid.Empty, type, false, GetNow(), GetNow(), subject, emailText, attachment, GetUserId(GetCurrentUser(actFramework)), GetUserId(GetCurrentUser(actFramework))));
                // After the history is saved, the merge table is disposed and the working folder
                // with the template copy is deleted.
                DisposeComponent(mergeTable);
                DeleteDirectory(tempFolder, true);
                return;
            }
            else if (StartsWithText(parameters, GetStringById(19546)))
            {
                // merge the focused record into a Word document
                SetActFramework(actFramework);
                // Only part 1 (the template path) is read here. An empty path ends the callback
                // before any file work.
                string templatePath = ((string[])SplitText(parameters, new char[] { '|' }))[1];
                if (IsStringEmpty(templatePath))
                    return;

                templatePath = (string)RemoveTemplateFilesFolder(templatePath);
                string templateFolder = (string)GetMainSupplementalFolderPath(GetSupplementalFolderPath(actFramework, (SupplementalType)2));
                templatePath = (string)CombinePaths(templateFolder, templatePath);
                if (!IsPathInsideFolder(templateFolder, templatePath))
                    return;
                string tempFolder = (string)CombinePaths(new string[] { (string)ConcatStringArray(new string[] { (string)GetTempFolderPath(), (string)GetStringById(19478), ActHelper.MakeValidFileName((string)GetCurrentDatabase(GetActFramework()), '_', true), (string)GetStringById(518), ActHelper.MakeValidFileName((string)GetUserLogOn(GetCurrentUser(GetActFramework())), '_', true), (string)GetStringById(518) }) });
                // Unlike the email branch, this branch empties the working folder by deleting and
                // recreating it before the template copy is placed there.
                if (DirectoryExists(tempFolder))
                    DeleteDirectory(tempFolder, true);
                CreateDirectoryAt(tempFolder);
                string localTemplatePath = (string)CombinePaths(tempFolder, GetFileNameFromPath(templatePath));
                CopyFile(templatePath, localTemplatePath, true);

                int focusedRowIndex = GetFocusedRowIndex(ASPxGridView1);
                if (focusedRowIndex < 0)
                    return;

                string recordId = GetDataRowValue(GetGridDataRow(ASPxGridView1, focusedRowIndex), 0).ToString();
                CustomEntityList<CustomSubEntity> records = ((CustomEntityManager<CustomSubEntity>)subEntityManager).GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { ParseGuid(recordId) });
                if (records == null || GetDataListCount(records) == 0)
                    throw new Exception((string)ConcatStrings(GetStringById(19022), recordId, GetStringById(19064)));

                CreateDirectoryAt(tempFolder);
                CustomTable recordTable = tableManager.CustomTables.FirstOrDefault(MatchesTableIdentity);
                ((CustomEntityManager)GetCustomEntities(actFramework)).GetSubEntityManager<CustomSubEntity>((CustomEntityDescriptor)GetCustomTableData(recordTable));

                CustomSubEntity record = records[0];
                ContactList recordContacts = (ContactList)GetSubEntityContacts(record, new SortCriteria[0]);
                Contact contact = null;
                ContactList historyContacts = null;
                if (recordContacts != null && GetDataListCount2(recordContacts) != 0)
                    contact = (Contact)GetContactAt(recordContacts, 0);

                Dictionary<string, string> childTables = ((TableSchema)GetTableSchema(tableManager)).GetChildTablesByParentTableName((string)GetEntityDescriptorName(GetCustomTableData(customTable)));
                List<string> childTableNames = new List<string>();
                MailMergeHelper mailMergeHelper = new MailMergeHelper();
                SetMailMergeFramework(mailMergeHelper, actFramework);
                // The merge helper is prepared for document output before child data is inserted
                // and before the merge runs.
                InitializeMergeToWord(mailMergeHelper);
                if (childTables != null)
                {
                    foreach (string childTable in childTables.Keys)
                        childTableNames.Add((string)ToUpperText(childTable));
                }

                // Child-table fields are filled the same way as in the email branch, here into the
                // local template copy.
                if (mailMergeHelper.HasChildTableFields(localTemplatePath, childTableNames))
                {
                    string linkedRecordId = GetEntityId(record).ToString();
                    foreach (string childTableName in childTableNames)
                    {
                        foreach (string childTable in childTables.Keys)
                        {
                            if ((string)ToUpperText(childTable) != childTableName)
                                continue;
                            MailMergeChildColumns childColumns = new MailMergeChildColumns();
                            List<string> childFields = mailMergeHelper.GetChildTableFields(localTemplatePath, childTable);
                            childColumns.lstCols = new List<CustomizeColumnsObject>();
                            childFields.ForEach(childColumns.AddColumn);
                            DataSet childData = lookupEngine.LookupLinkedRecords(childTable, childColumns.lstCols, childTables[childTable], linkedRecordId);
                            InsertMailMergeChildData(mailMergeHelper, localTemplatePath, childTable, childData);
                        }
                    }
                }

                DataTable mergeTable = mailMergeHelper.CreateMergeTable((Contact)GetUserContact(GetCurrentUser(actFramework)), contact, null, record, null);
                // The merge output is finished in a fixed order: merge, append, then save. The
                // history is written only after the file has been saved.
                string mergedFile = (string)PerformMailMerge2(mailMergeHelper, localTemplatePath, mergeTable);
                AppendDocumentForMergeToWord(mailMergeHelper, mergedFile, 1);
                SaveDocumentForMergeToWord(mailMergeHelper, mergedFile);

                // The saved document is attached to a history whose regarding text is the merged
                // file's name without extension and whose details are empty. The history is linked
                // to the record's first contact when there is one.
                Attachment attachment = (Attachment)CreateAttachment2(GetSupplementalFileManager(actFramework), (AttachmentMate)2, mergedFile, GetFileNameFromPath(mergedFile), false);
                CreateHistory2(GetHistories(actFramework));
                HistoryType type = new HistoryType((SystemHistoryType)5);
                if (contact != null)
                    historyContacts = (ContactList)GetContactAsContactList2(GetFrameworkContacts(actFramework), contact);
                UpdateHistory(CreateHistoryRecord(GetHistories(actFramework), historyContacts, null, null, null, Guid.Empty, type, false, GetNow(), GetNow(), GetFileNameWithoutExt(mergedFile), "", attachment, GetUserId(GetCurrentUser(actFramework)), GetUserId(GetCurrentUser(actFramework))));
                DisposeComponent(mergeTable);

                // The merged file is renamed in the working folder as the template's base name
                // plus a string-table extension. Any earlier file with that name is deleted first
                // so the move succeeds.
                string documentFile = (string)CombinePaths(tempFolder, ConcatStrings(GetFileNameWithoutExt(templatePath), GetStringById(19552)));
                if (FileExists(documentFile))
                    DeleteFile(documentFile);
                MoveFile(mergedFile, documentFile);
                mergedFile = documentFile;

                // The final path is stored in the HTTP session under a string-table key for a
                // later request to pick up. The grid's JSProperties then pass the client a value
                // taken from the same string-table entry as the delete prefix.
                SetSessionVariable(GetHttpSession(GetCurrentHttpContext()), GetStringById(19566), mergedFile);
                ASPxGridView1.JSProperties[(string)GetStringById(19600)] = GetStringById(1280);
            }
        }

        #endregion
    }
}
