/*
 * Merges selected custom-table records into one combined Word document, and also deletes those
 * records, loads their linked contacts, companies, groups or opportunities as the current list,
 * and links records to them. Each action method takes the table name from the request and reloads
 * the TableManager into the shared tableManager field before fetching entities by ID. A merge
 * copies the chosen template into a per-user temp folder. When the template uses child-table
 * fields, each entity gets its own copy filled with linked rows. Each entity is then merged,
 * stored as an attachment on a new history and appended to the combined document, whose path goes
 * to the session for the client script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;
using DevExpress.Web;
using DevExpress.XtraSpreadsheet.Utils;
using RecordType = Act.Framework.RecordType;
using ValroTix.Core;
using ValroTix.Export;
using ValroTix.MailMerge;
using ValroTix.Shared;
using ValroTix.Utilities;
using ValroTix.Web.Shared;
using Table = Act.Framework.CustomEntities.CustomEntityDescriptor;
using System.Data;

namespace ValroTix.Web.Controls.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public partial class BRADEVIOGridView : Act.Web.Framework.WebUserControl
    {
        /// <summary>
        /// Execute Mail Merge and relay to Javascript using the JSProperties
        /// </summary>
        void MergeRecordsToDocument(HashSet<Guid> entityIDs, string strSelectedTemplate)
        {
            string sTableName = this.Page.Request[ReqKeys.TableName];
            tableManager = (TableManager)ACTSessionManager.ACTSession[SessionKeys.TableManager];
            LookupEngine le = (LookupEngine)ACTSessionManager.ACTSession[SessionKeys.LookupEngine];
            // The table name is compared exactly and case-sensitively here, unlike the lower-cased
            // comparisons in the helper methods near the end.
            var table = tableManager.CustomTables.FirstOrDefault(tbl => tbl.Table.Name == sTableName);

            var customEntityManager = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(table.Table);
            var customEntities = customEntityManager.GetCustomEntitiesByID(new SortCriteria[] { }, entityIDs.ToArray());
            ActHelper.SetActFwk(actFramework);

            // Validation
            if (string.IsNullOrEmpty(strSelectedTemplate))
                return;

            // The path is reduced to a name relative to the template-files folder and then rooted
            // in the document supplemental folder. IsPathInsideFolder stops the merge if the
            // combined path resolves outside that folder, for example through "..\" segments.
            strSelectedTemplate = WebHelper.RemoveTemplateFilesFolderFromPath(strSelectedTemplate);
            string strDocumentFolder = WebHelper.GetMainSupplementalFolder(WebHelper.GetSupplementalFolder(actFramework, SupplementalType.Document));
            strSelectedTemplate = Path.Combine(strDocumentFolder, strSelectedTemplate);
            if (!IsPathInsideFolder(strDocumentFolder, strSelectedTemplate))
                return;

            //The following is added for creating a temporary folder for converting rtf file to word file
            //The rtf file will be placed on this temporary folder
            string strRTF2DocTemp = Path.Combine(HttpRuntime.AppDomainAppPath, MergeConsts.sRTF2DOC_FOLDER + actFramework.CurrentUser.ID.ToString());
            // The recursive delete removes everything left by this user's previous merge,
            // including per-row subfolders and the last combined document.
            if (Directory.Exists(strRTF2DocTemp))
            { // Clean up - delete folder if it existed.
                Directory.Delete(strRTF2DocTemp, true);
            }
            // Make the tempFolder for merge
            Directory.CreateDirectory(strRTF2DocTemp);

            // Copy the file to the tempFolder
            var strTemplate = Path.Combine(strRTF2DocTemp, Path.GetFileName(strSelectedTemplate));
            // Child table data is inserted into per-row copies of this copy, so the template in the supplemental
            // folder is never changed. The copy overwrites any file of the same name.
            File.Copy(strSelectedTemplate, strTemplate, true);

            // With no entities, the method returns after the temp folder and template copy have
            // been created, and nothing is merged.
            if (customEntities == null)
                return;

            using (MailMergeHelper mailHelper = new MailMergeHelper())
            {
                mailHelper.InitializeForMerge2Word();
                int nEntityIndex = 0;
                Boolean bHaveChildTableFields = false;

                // Keys are child-table abbreviations, upper-cased for the field check below. Each
                // key and its value are passed together to LookupLinkedRecords for every entity.
                Dictionary<string, string> childTableDict = tableManager.Schema.GetChildTablesByParentTableName(customTable.Table.Name);
                List<string> lstChildTableAbbreviations = new List<string>();
                if (childTableDict != null)
                {
                    foreach (string value in childTableDict.Keys)
                    {
                        lstChildTableAbbreviations.Add((string)value.ToUpper());
                    }
                }

                // The check runs once against the shared template copy and decides for every
                // entity whether a filled per-row copy is needed.
                bHaveChildTableFields = mailHelper.HasChildTableFields(strTemplate, lstChildTableAbbreviations);
                string strTemplateSource = strTemplate;

                foreach (CustomSubEntity cse in customEntities)
                {
                    try
                    {
                        string strATSFile = strTemplate;

                        // The index is incremented before any work, so the first entity gets 1. An
                        // entity that later fails still uses up its number.
                        nEntityIndex++;
                        ContactList reqcontact = cse.GetContacts(new SortCriteria[] { });
                        OpportunityList reqopp = cse.GetOpportunities(new SortCriteria[] { });

                        Contact singleContact = null;
                        Opportunity singleOpp = null;
                        ContactList contactList = null;
                        OpportunityList opportunityList = null;

                        // Only the first linked contact and the first linked opportunity feed the
                        // merge fields and the history. With none linked, the value stays null.
                        if (reqcontact == null || reqcontact.Count == 0)
                            singleContact = null;
                        else
                            singleContact = reqcontact[0];

                        if (reqopp == null || reqopp.Count == 0)
                            singleOpp = null;
                        else
                            singleOpp = reqopp[0];

                        if (bHaveChildTableFields)
                        {
                            string currentEntityID = cse.ID.ToString();
                            // For example, the third entity gets its copy at <temp
                            // folder>\3\<template file name>.
                            string strRowFolder = Path.Combine(strRTF2DocTemp, nEntityIndex.ToString());
                            Directory.CreateDirectory(strRowFolder);
                            strATSFile = Path.Combine(strRowFolder, Path.GetFileName(strTemplateSource));
                            File.Copy(strTemplateSource, strATSFile, true);

                            foreach (string strChildTable in childTableDict.Keys)
                            {
                                // The child fields are read from the row copy, turned into lookup
                                // columns, and used to fetch that child table's rows linked to
                                // this entity's ID. The resulting DataSet is then written into the
                                // same copy.
                                List<String> lstChildTableFields = mailHelper.GetChildTableFields(strATSFile, strChildTable);

                                List<CustomizeColumnsObject> lstCols = new List<CustomizeColumnsObject>();
                                lstChildTableFields.ForEach(x => lstCols.Add(new CustomizeColumnsObject { FieldName = x }));
                                DataSet dsChildTableData = le.LookupLinkedRecords(strChildTable, lstCols, childTableDict[strChildTable], currentEntityID);

                                mailHelper.InsertChildTableData(strATSFile, strChildTable, dsChildTableData);
                            }
                            strTemplate = strATSFile;
                        }

                        // This second helper merges only the current record, while mailHelper
                        // holds the combined document across the loop.
                        MailMergeHelper mm = new MailMergeHelper();

                        // The merge row combines the current user's contact, the first contact,
                        // the first opportunity and the entity itself.
                        DataTable drMerge = mm.CreateMergeTable(ACTSessionManager.Framework.CurrentUser.Contact, singleContact, singleOpp, cse, null);
                        string strMergeFile = mm.PerformMailMerge(strTemplate, drMerge);
                        AttachmentMate am = AttachmentMate.Activity;
                        // The merged file becomes an activity attachment for the Word mail merge
                        // history created below. That history names the template, uses the current
                        // time for start and end, and is regarding the contact and opportunity
                        // only when they exist.
                        var attachment = ACTSessionManager.Framework.SupplementalFileManager.CreateAttachment(am, strMergeFile, Path.GetFileName(strMergeFile), false);
                        ACTSessionManager.Framework.Histories.CreateHistory();
                        HistoryType historyType = new HistoryType(SystemHistoryType.WordMailMerge);
                        if (singleContact != null)
                            contactList = ACTSessionManager.Framework.Contacts.GetContactAsContactList(singleContact);
                        if (singleOpp != null)
                            opportunityList = ACTSessionManager.Framework.Opportunities.GetOpportunityAsOpportunityList(singleOpp);
                        ACTSessionManager.Framework.Histories.CreateHistory(contactList, null, null, opportunityList, Guid.Empty, historyType, false, DateTime.Now, DateTime.Now,
                            Path.GetFileNameWithoutExtension(strTemplate), "", attachment,
                            ACTSessionManager.Framework.CurrentUser.ID, ACTSessionManager.Framework.CurrentUser.ID).Update();

                        // The merged single-record file is appended to the combined document under
                        // this entity's index.
                        mailHelper.AppendDocumentForMerge2Word(strMergeFile, nEntityIndex);

                        // Disposal runs only after the file has been appended and the history
                        // saved, because both still use these objects.
                        if (drMerge != null)
                            drMerge.Dispose();

                        if (cse != null)
                            cse.Dispose();
                        if (singleOpp != null)
                            singleOpp.Dispose();
                        if (singleContact != null)
                            singleContact.Dispose();
                        if (attachment != null)
                            attachment.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged and the loop goes on. A failing entity is
                        // left out of the combined document while the others are still merged.
                        Logger.GetInstance.Log("Error in Merge2Word execution : " + ex.Message, LogLevel.Error);
                    }
                }

                // Save the Merged Document to the temp folder
                string strMergedDocumentPath = Path.Combine(strRTF2DocTemp, Path.GetFileNameWithoutExtension(strTemplate) + MergeConsts.sWORD_EXTENSION);
                if (File.Exists(strMergedDocumentPath))
                {
                    File.Delete(strMergedDocumentPath);
                }
                mailHelper.SaveDocumentForMerge2Word(strMergedDocumentPath);

                // Set the session to be used by the javascript
                System.Web.HttpContext.Current.Session[SessionKeys.Merge2WordPath] = strMergedDocumentPath;

                // Update javascript using the Document JS property
                ASPxGridView1.JSProperties[JavaScriptResponseType.Action] = JavaScriptResponseType.MergeDocument;

            }
        }

        /// <summary>
        /// Each selected entity is deleted one at a time, and the grid is then reinitialized so the
        /// deleted rows disappear.
        /// </summary>
        void DeleteCustomEntities(HashSet<Guid> entityIDs)
        {
            string sTableName = this.Page.Request[ReqKeys.TableName];
            tableManager = (TableManager)Session[SessionKeys.TableManager];
            var table = tableManager.CustomTables.FirstOrDefault(tbl => tbl.Table.Name == sTableName);

            var cseMgr = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(table.Table);
            var customEntities = cseMgr.GetCustomEntitiesByID(new SortCriteria[] { }, entityIDs.ToArray());
            if (customEntities != null)
            {
                foreach (CustomSubEntity cse in customEntities)
                {
                    cseMgr.DeleteCustomEntity(cse);
                }

            }
            ReinitializeGrid();
        }

        /// <summary>
        /// Gathers the IDs of every record of the requested type linked to any selected entity. The
        /// HashSet keeps each ID once, so two entities linked to the same contact add one ID. For
        /// other record types, nothing is collected and no list is set.
        /// </summary>
        void SetCurrentRecordList(RecordType recordType, HashSet<Guid> entityIDs)
        {
            string sTableName = this.Page.Request[ReqKeys.TableName];
            tableManager = (TableManager)Session[SessionKeys.TableManager];
            var table = tableManager.CustomTables.FirstOrDefault(tbl => tbl.Table.Name == sTableName);

            var customEntities = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(table.Table).GetCustomEntitiesByID(new SortCriteria[] { }, entityIDs.ToArray());
            HashSet<Guid> entityRecordIDs = new HashSet<Guid>();

            if (customEntities != null)
            {
                foreach (CustomSubEntity cse in customEntities)
                {
                    switch (recordType)
                    {
                        case RecordType.Contact:
                            entityRecordIDs.AddRange(cse.GetContacts(new SortCriteria[] { }).Select(c => c.ID).ToList());
                            break;
                        case RecordType.Company:
                            entityRecordIDs.AddRange(cse.GetCompanies(new SortCriteria[] { }).Select(c => c.ID).ToList());
                            break;
                        case RecordType.Group:
                            entityRecordIDs.AddRange(cse.GetGroups(new SortCriteria[] { }).Select(c => c.ID).ToList());
                            break;
                        case RecordType.Opportunity:
                            entityRecordIDs.AddRange(cse.GetOpportunities(new SortCriteria[] { }).Select(c => c.ID).ToList());
                            break;
                    }
                }

                // After all entities are scanned, the collected IDs are loaded in one call and set
                // as the session's current list for that type.
                switch (recordType)
                {
                    case RecordType.Contact:
                        var contacts = actFramework.Contacts.GetContactsByID(new SortCriteria[] { }, entityRecordIDs.ToArray());
                        ACTSessionManager.Contacts.SetCurrentContactList(contacts, null);
                        break;
                    case RecordType.Company:
                        var companies = actFramework.Companies.GetCompaniesByID(new SortCriteria[] { }, entityRecordIDs.ToArray());
                        ACTSessionManager.Companies.SetCurrentCompanyList(companies, null);
                        break;
                    case RecordType.Group:
                        var groups = actFramework.Groups.GetGroupsByID(new SortCriteria[] { }, entityRecordIDs.ToArray());
                        ACTSessionManager.Groups.SetCurrentGroupList(groups, null);
                        break;
                    case RecordType.Opportunity:
                        var opportunities = actFramework.Opportunities.GetOpportunitiesByID(new SortCriteria[] { }, entityRecordIDs.ToArray());
                        ACTSessionManager.Opportunities.SetCurrentOpportunityList(opportunities, null);
                        break;
                }

            }
        }

        /// <summary>
        /// Every selected entity receives the same records, which are loaded from recordIDs once
        /// per entity. Update then saves each entity after its links are set, including for a
        /// record type the switch does not handle.
        /// </summary>
        void AssignRecordsToEntities(RecordType recordType, HashSet<Guid> entityIDs, HashSet<Guid> recordIDs)
        {
            string sTableName = this.Page.Request[ReqKeys.TableName];
            tableManager = (TableManager)Session[SessionKeys.TableManager];
            var table = tableManager.CustomTables.FirstOrDefault(tbl => tbl.Table.Name == sTableName);

            var customEntities = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(table.Table).GetCustomEntitiesByID(new SortCriteria[] { }, entityIDs.ToArray());
            if (customEntities != null)
            {
                foreach (CustomSubEntity cse in customEntities)
                {
                    switch (recordType)
                    {
                        case RecordType.Contact:
                            cse.SetContacts(ACTSessionManager.Framework.Contacts.GetContactsByID(new SortCriteria[] { }, recordIDs.ToArray()));
                            break;
                        case RecordType.Company:
                            cse.SetCompanies(ACTSessionManager.Framework.Companies.GetCompaniesByID(new SortCriteria[] { }, recordIDs.ToArray()));
                            break;
                        case RecordType.Group:
                            cse.SetGroups(ACTSessionManager.Framework.Groups.GetGroupsByID(new SortCriteria[] { }, recordIDs.ToArray()));
                            break;
                        case RecordType.Opportunity:
                            cse.SetOpportunities(ACTSessionManager.Framework.Opportunities.GetOpportunitiesByID(new SortCriteria[] { }, recordIDs.ToArray()));
                            break;
                    }
                    cse.Update();
                }

            }

        }

        /// <summary>
        /// Compares the table's name with the sTableName field, not the request value, ignoring
        /// case by lower-casing both sides.
        /// </summary>
        private bool MatchesSelectedTable(CustomTable table)
        {
            return table.Table.Name.ToLower() == sTableName.ToLower();
        }

        private bool IsChildTableToDisplay(KeyValuePair<string, string> childTable)
        {
            // Matches a child-table entry by its abbreviation key against the ChildTableToDisplay
            // setting, ignoring case.
            return childTable.Key.ToLower() == tableSchemaSettings.ChildTableToDisplay.ToLower();
        }

        private bool MatchesTableByName(CustomTable table)
        {
            return table.Table.Name.ToLower() == sTableName.ToLower();
        }

        private bool MatchesTableIdentity(CustomTable table)
        {
            return table.Table.Name.ToLower() == sTableName.ToLower();
        }

        /// <summary>
        /// Both paths are resolved with GetFullPath before comparing, so "." and ".." segments are
        /// applied first. An empty base folder resolves to the current directory.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            // The trailing separator is trimmed and added back once. This way "C:\Docs" becomes
            // "C:\Docs\" and rejects "C:\DocsOld\a.rtf", which a plain prefix test would accept.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The prefix test ignores case, so paths that differ only in letter case count as
            // inside the folder.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
