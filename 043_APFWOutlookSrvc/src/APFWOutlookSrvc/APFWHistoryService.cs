/*
 * Turns mail messages into history records in a contact database, and offers web methods for logon
 * tests, version checks, company, group and contact lookups, and preference reads.
 * ProcessOutlookHistory decrypts an XML block, and ReadHistoryXml turns it into options and
 * credentials. The method then logs a fresh framework on, saves any trailing DIME attachment to a
 * temp file, and resolves contacts. Resolution goes through GetMatchedContacts (recipient arrays
 * to MatchContact, ContactFound and CreateContact) or CreateContactList (addresses plus explicit
 * IDs) before CreateHistory runs. The other session-enabled methods share one framework per
 * session through SetupWebMethodFramework and CustomSessionManager, which also caches company and
 * group lists. Most failures come back as strings or booleans rather than as thrown faults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using System.Xml;

using Microsoft.Win32;

using Act.Framework;
using Act.Framework.Displays;
using Act.Framework.Contacts;
using Act.Framework.Activities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Companies;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Notes;
using Act.Framework.SupplementalFields;
using Act.Framework.SupplementalFiles;
using Act.Framework.Tickets;

using Act.Shared.Collections;

using Act.Security.Cryptography;

using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Dime;

using Act.Outlook.Service;
using Act.Outlook.Service.Desktop;
using Act.Outlook.Service.Shared;

using Act.Outlook.Service.Interfaces;
using GroupType = Act.Framework.Groups.GroupType;
using Contact = Act.Framework.Contacts.Contact;

namespace APFWOutlookSrvc
{
    [WebService(Namespace="http://crm.example/webservices/")]
    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    public partial class APFWHistoryService : System.Web.Services.WebService
    {

        #region QuickAttach query strings

        /// <summary>
        /// Contact field name passed to GetContactFieldDescriptor or GetCriteriaColumn.
        /// QueryContaining uses it as the email field in each returned OutlookContact, and
        /// LookupSelectedContacts matches on it.
        /// </summary>
        private const string BUSINESS_EMAIL_STRING = "TBL_CONTACT.BUSINESS_EMAIL";
        /// <summary>
        /// Field used for email matching in ContactFound, CreateContactList and
        /// LookupOnAllContacts, where each recipient address is compared with Equal or checked for
        /// being non-empty.
        /// </summary>
        private const string ANY_EMAIL_STRING = "TBL_CONTACT.ANY_ADDRESS";
        /// <summary>
        /// Name fields used for the sort criteria in QueryContaining and LookupOnAllContacts and
        /// for the name-part criteria in LookupSelectedContacts; COMPANYNAME is the alternate sort
        /// and lookup column.
        /// </summary>
        private const string LASTNAME = "TBL_CONTACT.LASTNAME";
        private const string FIRSTNAME = "TBL_CONTACT.FIRSTNAME";
        private const string COMPANYNAME = "TBL_CONTACT.COMPANYNAME";

        #endregion

        /// <summary>
        /// The instance keeps no fields; per-caller state lives in the session store reached
        /// through CustomSessionManager, so a new instance per request loses nothing.
        /// </summary>
        public APFWHistoryService()
        {
            // no-op
        }

        #region QuickAttach web methods

        /// <summary>
        /// This web service inserts Outlook history for the specified contact.
        /// </summary>
        /// <param name="attachHistoryXML">The Outlook history information in an encrypted xml block.</param>
        /// <param name="messageAddresses">An encrypted, [|] delimited string of email addresses that the message was sent to or received from.</param>
        /// <param name="messageSentDateTime">The date/time a message was sent or received.</param>
        /// <param name="subject">An encrypted string that contains the subject of the message.</param>
        /// <param name="body">An encrypted string that contains the trimmed body of the message.</param>
        /// <param name="info">The database information, if the selected user is different.</param>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <param name="cc">CC.</param>
        /// <returns>If successful, a string containing the GUID of the history record.  Otherwise, a string
        /// containing an error message is returned.</returns>
        [WebMethod(EnableSession=true)]
        public string ProcessOutlookHistory(string attachHistoryXML, string messageAddresses, DateTime messageSentDateTime, string subject, string body,  string info, OutlookRecipient[] from, OutlookRecipient[] to, OutlookRecipient[] cc)
        {
            // DebugHelper.InitDebugSession receives this object by ref a few lines down, so it has
            // to run before the first Decrypt call on it.
            Security oSecurity = new Security();
            // Every branch below assigns this, either the new history ID or a message, so callers
            // tell success from failure only by the content of the string.
            string returnValue = "";

            // Validate the data
            if (attachHistoryXML != null && attachHistoryXML.Length > 0)
            {
                // This outer handler catches what the inner handlers do not cover: a failing
                // InitDebugSession, Decrypt of attachHistoryXML, or
                // GetDatabaseInfoFromEncryptedString on info. All of them map to
                // Strings.UnableToDecryptHistory.
                try
                {
                    DebugHelper.InitDebugSession(ref oSecurity);

                    // decrypt the attachHistoryXML block
                    string stringToAttachTo = oSecurity.Decrypt(attachHistoryXML);
                    if (stringToAttachTo != null && stringToAttachTo.Length > 0)
                    {
                        string dbHost = "";
                        string dbDatabase = "";
                        string dbUserName = "";
                        string dbPassword = "";
                        
                        // Stays null when info is null or empty; the logon code below then falls
                        // back to the credentials carried inside the history XML.
                        IDatabaseInfo oOpenOnFailInfo = null;
                        if (info != null && info.Length > 0)
                        {
                            // A malformed info string throws here, outside the ReadEx handler, so
                            // it is reported as UnableToDecryptHistory rather than as an XML
                            // error.
                            oOpenOnFailInfo = GetDatabaseInfoFromEncryptedString(info);
                        }

                        // Left unassigned on purpose; each branch of the three-way history type
                        // decision below assigns it before CreateHistory reads it.
                        Act.Framework.Histories.HistoryType historyType;
                        string historyTitle = string.Empty;
                        string htmlBody = string.Empty;
                        // The sent time is used unchanged and is passed twice to CreateHistory.
                        DateTime historyDateTime = messageSentDateTime;

                        // Three nested handlers, ReadEx, attachEx and frameworkEx, each format
                        // their own message. The "::ReadEx", "::attachEx" or "::frameworkEx"
                        // suffix in debug output shows which one produced it.
                        try
                        {

                            // Fills dbHost, dbDatabase, dbUserName and dbPassword by ref, leaving
                            // them empty when the XML has no database/data entries. Malformed XML
                            // throws an exception whose message is Strings.ErrorReadingXml, and
                            // the ReadEx handler returns that in non-debug mode.
                            EmailHistoryInfo history = ReadHistoryXml(stringToAttachTo, ref dbHost, ref dbDatabase, ref dbUserName, ref dbPassword);

                            try
                            {
                                // Declared outside the try so the finally block can delete the
                                // file. It stays empty when attachments are off, and File.Exists
                                // on an empty path is false, so no deletion is tried then.
                                string attachfilename = string.Empty;

                             
                                // A separate framework instance per call, not the session-held one
                                // used by the other web methods; the finally block logs it off and
                                // disposes it.
                                ActFramework oFramework = new ActFramework();

                                try
                                {
                                    // The logon uses the credentials from the info parameter when
                                    // it is given; without it, the host, database, user and
                                    // password read from the history XML are used.
                                    if (oOpenOnFailInfo != null)
                                    {
                                        // The info credentials serve as both primary and failover
                                        // here, so an InvalidLogonException leads OpenDatabase to
                                        // retry with the same values once before the error
                                        // escapes.
                                        OpenDatabase(oFramework, oOpenOnFailInfo.UserName, oOpenOnFailInfo.Password, oOpenOnFailInfo.Host, oOpenOnFailInfo.Database, oOpenOnFailInfo);
                                    }
                                    else
                                    {
                                        // With no failover info, an InvalidLogonException from
                                        // these XML credentials is rethrown and ends in the
                                        // frameworkEx handler.
                                        OpenDatabase(oFramework, dbUserName, dbPassword, dbHost, dbDatabase, null);
                                    }
                                    // Guards the case where logon returns without an exception but
                                    // no session is open. In non-debug mode the caller then
                                    // receives only the exception type name.
                                    if (!oFramework.IsLoggedOn)
                                    {
                                        throw new NotLoggedOnException();
                                    }

                                    // Bitwise test: the Create flag must be present in the user's
                                    // contact permissions, whether or not any contact is actually
                                    // created later.
                                    if ((oFramework.Contacts.ContactPermission & ContactPermission.Create) != ContactPermission.Create)
                                    {
                                        throw new PermissionDeniedException();
                                    }

                                    // AllowEmailAttachments gates three things below: saving the
                                    // DIME attachment, choosing a mail history type instead of the
                                    // generic one, and attaching the message file.
                                    if (oFramework.SupplementalFileManager.AllowEmailAttachments)
                                    {
                                        // A fresh GUID name under the temp folder keeps concurrent
                                        // requests from writing the same file, giving a path such
                                        // as <temp>\<guid>.msg.
                                        attachfilename = Guid.NewGuid().ToString() + ".msg";
                                        attachfilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), attachfilename);

                                        // RequestSoapContext.Current exposes the WSE context of
                                        // this SOAP request, whose Attachments collection holds
                                        // the DIME parts sent with it.
                                        SoapContext requestSoapContext = RequestSoapContext.Current;
                                        int attachmentCount = requestSoapContext.Attachments.Count;
                                        // With zero attachments no file is written.
                                        // MessageFileLocation still gets the path, so the
                                        // AttachFile format check further down throws
                                        // FileNotFoundException for it.
                                        if (attachmentCount > 0)
                                        {
                                            // if we are sending an attachment, it will be the last DIME attachment found
                                            SaveAttachment((DimeAttachment)requestSoapContext.Attachments[attachmentCount - 1], attachfilename);
                                        }
                                        history.MessageFileLocation = attachfilename;
                                    }

                                    // Decrypt the message addresses, if any
                                    string[] theAddresses = null;
                                    // Decrypted addresses are split on '|'. For example, "a@x|b@y"
                                    // gives two entries, and "a@x||b@y" gives three, the middle
                                    // one empty, which CreateContactList skips through its Trim
                                    // check.
                                    if (messageAddresses != null && messageAddresses.Length > 0)
                                    {
                                        // parse the message addresses list
                                        theAddresses = oSecurity.Decrypt(messageAddresses).Split(new char[] {'|'});
                                    }

                                    // decrypt the history title, if any
                                    if (subject != null && subject.Length > 0)
                                    {
                                        // Null or empty subject and body are left as they are. A
                                        // null subject formats into the title as an empty string,
                                        // because string.Format treats null arguments that way.
                                        subject = oSecurity.Decrypt(subject);
                                    }

                                    // decrypt the history body, if any
                                    if (body != null && body.Length > 0)
                                    {
                                        body = oSecurity.Decrypt(body);
                                    }

                                    // The recipient-matching path runs when a quick-attach option
                                    // is set or the history type is FolderAttach. FolderAttach
                                    // with NoQuickAttach still goes there and matches only the
                                    // sender. Every other case uses the decrypted address list and
                                    // the contact IDs from the XML.
                                    ContactList oContactList1 = null;

                                    if (history.QuickAttachContactType != QuickAttachContactType.NoQuickAttach || history.HistoryType == OutlookHistoryType.FolderAttach)
                                    {
                                        // A null from, to or cc array that the chosen option reads
                                        // throws NullReferenceException inside addGuidToList, and
                                        // that exception reaches the frameworkEx handler.
                                        oContactList1 = GetMatchedContacts(oFramework, history, from, cc, to, history.QuickAttachContactType, history.CreateMissingContacts, info);
                                    }
                                    else
                                    {
                                        oContactList1 = CreateContactList(oFramework, history, theAddresses);
                                    }

                                    // GetMatchedContacts returns null when nothing matched, and
                                    // CreateContactList can return an empty list; both count as no
                                    // contacts. In non-debug mode the frameworkEx handler returns
                                    // only this exception's type name, not the localized text.
                                    if (oContactList1 == null || oContactList1.Count.Equals(0))
                                    {
                                        throw new NoContactsFoundException(string.Format(Localization.GetText("ContactNotFoundException")));
                                    }

                                    // Determine history type
                                    if (history.HistoryType == OutlookHistoryType.None || !oFramework.SupplementalFileManager.AllowEmailAttachments)
                                    {
                                        historyType = new Act.Framework.Histories.HistoryType(SystemHistoryType.GeneralHistoryGeneric);
                                    }
                                    else if (history.HistoryType == OutlookHistoryType.FolderAttach)
                                    {
                                        historyType = new Act.Framework.Histories.HistoryType(SystemHistoryType.GeneralHistoryEMailTransmitted);
                                    }
                                    else
                                    {
                                        historyType = new Act.Framework.Histories.HistoryType(SystemHistoryType.GeneralHistoryEMail);
                                    }

                                    // Add subject to title
                                    historyTitle = string.Format(Localization.GetText("HistorySubjectFormatString"), subject);

                                    // Determine attachment/body
                                    Attachment attachment = null;
                                    // AttachFile needs attachments allowed and an existing saved
                                    // file. HtmlInBody makes the decrypted body the history text.
                                    // Any other format option leaves htmlBody empty and attachment
                                    // null.
                                    if (history.HistoryFormatOptions.Equals(HistoryFormatOptions.AttachFile) && oFramework.SupplementalFileManager.AllowEmailAttachments)
                                    {
                                        FileInfo fInfo = new FileInfo(history.MessageFileLocation);
                                        if (fInfo.Exists.Equals(false))
                                        {
                                            throw new FileNotFoundException(history.MessageFileLocation);
                                        }
                                        // The attachment is built from the temp file, and
                                        // CreateHistory consumes it before the finally block
                                        // deletes that file.
                                        attachment = oFramework.SupplementalFileManager.CreateAttachment(AttachmentMate.HistoryEmail, fInfo.FullName, fInfo.Name, false);
                                    }
                                    else if (history.HistoryFormatOptions.Equals(HistoryFormatOptions.HtmlInBody))
                                    {
                                        htmlBody = body;
                                    }

                                    // When per-user mail attachments are disallowed, group-type
                                    // entries are removed from the list by tagging only the other
                                    // entries and fetching the tagged set.
                                    ContactList taggedContactList = null;
                                    if (!oFramework.SupplementalFileManager.AllowUserEmailAttachments)
                                    {
                                        if (oContactList1 != null)
                                        {

                                            ContactList.TaggedContactCollection taggedContacts = oContactList1.TaggedItems;
                                            // Clearing first makes sure only the positions added
                                            // below count, not tags left on the list from the
                                            // lookup that built it.
                                            taggedContacts.Clear();

                                            // Despite its name, guidsToTag collects list
                                            // positions. For a three-entry list whose entry 1 is a
                                            // Group contact, it holds 0 and 2.
                                            List<int> guidsToTag = new List<int>();
                                            for (int i = 0; i < oContactList1.Count; i++)
                                            {
                                                if (oContactList1[i].ContactType != Act.Framework.Contacts.ContactType.Group)
                                                {
                                                    guidsToTag.Add(i);
                                                }
                                            }
                                            taggedContacts.AddRangeUnique(guidsToTag.ToArray());
                                            taggedContactList = oFramework.Contacts.GetTaggedContacts((SortCriteria[])null, oContactList1);
                                        }
                                    }
                                    else
                                    {
                                        taggedContactList = oContactList1;
                                    }
                                    // Creates the record from the tagged list, the chosen type,
                                    // the private option from the XML, the message time twice, the
                                    // title, htmlBody and the attachment, which is null when none
                                    // was built.
                                    Act.Framework.Histories.History oHistory = oFramework.Histories.CreateHistory(taggedContactList,
                                        Guid.Empty, historyType, history.HistoryPrivateOption, historyDateTime, historyDateTime, historyTitle, htmlBody, attachment);

                                    // The new record's ID string is the only success result the
                                    // caller receives.
                                    returnValue = oHistory.ID.ToString();
                                }
                                catch (Exception frameworkEx)
                                {
                                    // Debug mode returns as much detail as possible: ToString,
                                    // then Message, then StackTrace, then the type name with a
                                    // handler suffix, each used only when the previous one is
                                    // empty.
                                    if (IsDebug.Equals(true))
                                    {
                                        returnValue = frameworkEx.ToString();
                                        if (returnValue.Length.Equals(0))
                                        {
                                            returnValue = frameworkEx.Message;
                                            if (returnValue.Length.Equals(0))
                                            {
                                                returnValue = frameworkEx.StackTrace;
                                            }
                                        }
                                        if (returnValue.Length.Equals(0))
                                        {
                                            returnValue = frameworkEx.GetType().ToString() + "::frameworkEx";
                                        }
                                    }
                                    else
                                    {
                                        // Non-debug mode returns only the exception type name for
                                        // failures in the framework work, such as
                                        // NotLoggedOnException or PermissionDeniedException.
                                        returnValue = frameworkEx.GetType().ToString();
                                    }
                                }
                                finally
                                {
                                    // Logoff and disposal happen together and only for a framework
                                    // that reports being logged on.
                                    if (oFramework != null && oFramework.IsLoggedOn)
                                    {
                                        oFramework.LogOff();
                                        oFramework.Dispose();
                                    }
                                    // Runs on success and on failure, so the saved message file
                                    // never outlives the request that wrote it.
                                    if (File.Exists(attachfilename))
                                    {
                                        System.IO.File.Delete(attachfilename);
                                    }
                                }
                            }
                            catch (Exception attachEx)
                            {
                                // The attachEx handler catches failures of the framework
                                // constructor and of the cleanup in the finally block above, using
                                // the same debug fallback chain as the other handlers.
                                if (IsDebug.Equals(true))
                                {
                                    returnValue = attachEx.ToString();
                                    if (returnValue.Length.Equals(0))
                                    {
                                        returnValue = attachEx.Message;
                                        if (returnValue.Length.Equals(0))
                                        {
                                            returnValue = attachEx.StackTrace;
                                        }
                                    }
                                    if (returnValue.Length.Equals(0))
                                    {
                                        returnValue = attachEx.GetType().ToString() + "::attachEx";
                                    }
                                }
                                else
                                {
                                    // Non-debug callers get a fixed attachment error string for
                                    // these failures instead of exception details.
                                    returnValue = Strings.AttachmentError;
                                }
                            }
                            finally
                            {
                                // The parsed history info is disposed whether or not a record was
                                // created.
                                if (history != null)
                                {
                                    history.Dispose();
                                }
                            }

                        

                        }
                        catch (Exception ReadEx)
                        {
                            // ReadEx catches parsing failures from ReadHistoryXml and anything
                            // escaping the attachEx handler or its finally block.
                            if (IsDebug.Equals(true))
                            {
                                returnValue = ReadEx.ToString();
                                if (returnValue.Length.Equals(0))
                                {
                                    returnValue = ReadEx.Message;
                                    if (returnValue.Length.Equals(0))
                                    {
                                        returnValue = ReadEx.StackTrace;
                                    }
                                }
                                if (returnValue.Length.Equals(0))
                                {
                                    returnValue = ReadEx.GetType().ToString() + "::ReadEx";
                                }
                            }
                            else
                            {
                                // For XML failures this is the Strings.ErrorReadingXml text of the
                                // wrapping exception, not the inner parser message.
                                returnValue = ReadEx.Message;
                            }
                        }
                    }
                    else
                    {
                        // An empty decryption result is treated the same as a failed decryption.
                        returnValue = Strings.UnableToDecryptHistory;
                    }
                }
                catch (Exception)
                {
                    returnValue = Strings.UnableToDecryptHistory;
                }
            }
            else
            {
                // Returned when attachHistoryXML is null or empty, before any decryption or logon
                // is tried.
                returnValue = Strings.MissingHistoryInfo;
            }
            return returnValue;
        }

        /// <summary>
        /// Logs off the web service's framework session, if there is one.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public void LogOff()
        {
               // Clears this session's CustomSessionManager values, which hold the session
               // framework, the current database info and the cached company and group lists read
               // by the other web methods.
               CustomSessionManager.ClearSessionValues();
        }
        #endregion

        #region generic web methods

        /// <summary>
        /// Gets a list of Companies from a database.
        /// </summary>
        /// <param name="request">Used to specify the search criteria for Companies in a database and returns
        /// an array of Companies found.</param>
        /// <param name="info">An encrypted string containing the username, password, host and database information.
        /// password, host and database information.</param>
        /// <returns>Returns empty string if successful, otherwise the error that occurred.</returns>
        [WebMethod(EnableSession=true)]
        public string GetCompanies(ref CompanyRequest request, string info)
        {
            // Any failure, including logon or role rejection in SetupWebMethodFramework, is turned
            // into a message by GetMessageForException and returned instead of thrown.
            try
            {
                // Set the framework object
                this.SetupWebMethodFramework(info);

                CompanyList oCompanyList = null;
                // The company list is fetched once per session, unsorted, and reused. Companies
                // added after the first call stay out of the results until the session values are
                // cleared, for example by LogOff.
                if (CustomSessionManager.CompanyInfo.CompanyList != null)
                {
                    oCompanyList = CustomSessionManager.CompanyInfo.CompanyList;
                }
                else
                {
                    oCompanyList = ActFramework.Companies.GetCompanies((SortCriteria[])null, null);
                    CustomSessionManager.CompanyInfo.CompanyList = oCompanyList;
                }

                // Total equals the number of companies returned, because the whole cached list is
                // copied with no paging.
                request.Total = oCompanyList.Count;
                List<OutlookCompany> aList = new List<OutlookCompany>(request.Total);

                for (int i = 0; i < oCompanyList.Count; i++)
                {
                    aList.Add(new OutlookCompany(oCompanyList[i]));
                }
                request.Companies = aList.ToArray();
            }
            catch (Exception e)
            {
                return GetMessageForException(e);
            }
            // Success returns null, not an empty string, so callers should test for null or empty.
            return null;
        }
   
            /// <summary>
        /// Gets a list of Group's from a database.
        /// </summary>
        /// <param name="request">Used to specify the search criteria for Group's in a database and returns
        /// an array of Groups found.</param>
        /// <param name="info">An encrypted string containing the username, password, host and database information.
        /// password, host and database information.</param>
        /// <returns>Returns empty string if successful, otherwise the error that occurred.</returns>
        [WebMethod(EnableSession=true)]
        public string GetGroups(ref GroupRequest request, string info)
        {
            // Same shape as GetCompanies: log on through the session framework, reuse or fill the
            // session group cache, copy every group into the request, and return null on success.
            try
            {
                // Set the framework object
                this.SetupWebMethodFramework(info);

                GroupList oGroupList = null;
                // Cached per session like the company list; groups created later are missing until
                // the session values are cleared.
                if (CustomSessionManager.GroupInfo.GroupList != null)
                {
                    oGroupList = CustomSessionManager.GroupInfo.GroupList;
                }
                else
                {
                    oGroupList = ActFramework.Groups.GetGroups((SortCriteria[])null);
                    CustomSessionManager.GroupInfo.GroupList = oGroupList;
                }

                request.Total = oGroupList.Count;
                List<OutlookGroup> aList = new List<OutlookGroup>(request.Total);

                for (int i = 0; i < oGroupList.Count; i++)
                {
                    aList.Add(new OutlookGroup(oGroupList[i]));
                }
                request.Groups = aList.ToArray();
            }
            catch (Exception e)
            {
                return GetMessageForException(e);
            }
            return null;
        }

       /// <summary>
        /// Gets all the sites that correspond to this IIS web server.
        /// </summary>
        /// <param name="virtualName">The physical ACT! installation, AKA virtual name.</param>
        /// <param name="databases">A string array of databases, delimited database:host.</param>
        /// <returns>True if databases were found for the installation, false otherwise.</returns>
        [WebMethod]
        public bool GetSiteDatabases(string virtualName, ref string[] databases)
        {
            // Needs no session or logon; it reads only the registry and a file on this server.
            bool found = false;
            List<string> theDatabases = new List<string>();

            // A null or empty installation name returns false immediately and leaves databases
            // unchanged.
            if (virtualName == null || virtualName.Equals(string.Empty))
            {
                return false;
            }

            // check the ACT! data folder for an Admin.xml file that contains a list of databases for the specific ACT! installation
            string path;
            // The install folder is read from the local machine registry, and the database list is
            // expected in PadFiles\Admin.xml below it.
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ACT\Install");
            path = (string)key.GetValue("InstallPath");
            path = Path.Combine(path, @"PadFiles\Admin.xml");

            if (File.Exists(path))
            {
                found = true;

                DataSet dsAdmin = new DataSet("Admin");
                // The schema is inferred from the file itself, and then the XML is loaded through
                // XmlDataDocument so the DataSet tables fill from the document.
                dsAdmin.InferXmlSchema(path, null);

                // load the file into the data set through an XML data document
                XmlDataDocument x = new XmlDataDocument(dsAdmin);
                x.Load(path);

                // Tables[1] is the second inferred table. In a DataColumn expression, Parent.name
                // reads the name column of each row's parent row, so only databases under the
                // requested installation are kept.
                DataView dbList = new DataView(dsAdmin.Tables[1]);
                // Single quotes are doubled for the filter expression, so a name like O'Neil
                // matches literally instead of ending the string.
                dbList.RowFilter = "parent.name='" + virtualName.Replace("'", "''") + "'";
                dbList.Sort = "dbName ASC";

                // Each row becomes "dbName:dbHost", or just dbName when the host is empty. Rows
                // with an empty dbName produce an empty string.
                foreach (DataRowView myDR in dbList)
                {
                    string data = string.Empty;
                    string dbname = (string)myDR["dbName"];
                    string dbhost = (string)myDR["dbHost"];
                    if (dbname != string.Empty)
                    {
                        data = dbname;
                        if (dbhost != string.Empty)
                        {
                            data += ":" + dbhost;
                        }
                    }
                    // Anything shorter than two characters is dropped, so an empty entry is
                    // skipped, and so is a one-letter database name with no host, such as "A".
                    if (data.Length > 1)
                    {
                        theDatabases.Add(data);
                    }
                }

                // found stays true only when the file exists and at least one entry survived. The
                // databases array is assigned only in that case.
                if (theDatabases.Count > 0)
                {
                    databases = theDatabases.ToArray();
                }
                else
                {
                    found = false;
                }
            }

            return found;
        }

        /// <summary>
        /// Attempts to log onto a the ACT! database specified by the info parameter and run some tests
        /// for version compatibility.
        /// </summary>
        /// <param name="error">Returns an empty string if successful, otherwise an error message.</param>
        /// <param name="info">An encrypted string containing the username, password, host and database information.</param>
        /// <returns>Returns true if we can successful log onto the database, false otherwise.</returns>
        [WebMethod(EnableSession=true)]
        public bool TestLogOn(ref string error, string info)
        {
            // Runs outside the try, so an undecryptable or short info string reaches the caller as
            // a SOAP fault rather than as false.
            IDatabaseInfo dbInfo = GetDatabaseInfoFromEncryptedString(info);
            ActFramework framework = new ActFramework();
            
            // Attempt to logon
            try
            {
                // Uses the same logon overload and flags as SetupWebMethodFramework, but on a
                // throwaway framework instead of the session one.
                framework.LogOn(dbInfo.UserName, dbInfo.Password, 
                   "SQL", dbInfo.Host, dbInfo.Database, true, 
                   true, true, true, false, LogonTrack.Default);

            }
            catch (Exception e)
            {
                // Logon failures are written to the Application event log under a fixed source
                // name. The source is registered on first use, which needs permission to create
                // event sources.
                string sSource = "ACT! Outlook Integration";
                string sLog = "Application";


                if (!EventLog.SourceExists(sSource))
                    EventLog.CreateEventSource(sSource, sLog);

                EventLog.WriteEntry(sSource, string.Format("{0} | {1}", e.Message, e.StackTrace), EventLogEntryType.Error);
                        
                // Failure text comes from GetMessageForException, so an invalid logon reports only
                // its exception type name.
                error = GetMessageForException(e);
                return false;
            }
            finally
            {
                // Even after a successful logon, a user whose role is not Administrator, Manager
                // or Standard gets error set to BrowseUserLogon while the method still returns
                // true, so callers must check error as well.
                if (framework.IsLoggedOn)
                {
                    if (framework.CurrentUser.Role != framework.Roles.Role_Administrator &&
                        framework.CurrentUser.Role != framework.Roles.Role_Manager &&
                        framework.CurrentUser.Role != framework.Roles.Role_Standard)
                    {
                        error = Strings.BrowseUserLogon;
                    }
                    try 
                    {
                        //keep errors from throwing trial expired here
                        framework.LogOff();
                    }
                    catch {}
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the web service's version with the version passed in.  In debug mode, the
        /// VersionCheckResult application setting can force a specific result.
        /// </summary>
        /// <param name="version">The version of the interfaces DLL making the web service call.</param>
        /// <returns>Return VersionCheckResult.Valid if versions are compatible.
        /// VersionCheckResult.InvalidUpdateRequired if out of date code is installed on client machine.
        /// (see Strings.UpdateRequiredMessage)
        /// VersionCheckResult.ValidUpdateExists only when forced by the application setting.</returns>
        [WebMethod]
        public VersionCheckResult CheckVersion(string version)
        {
            // Valid is the default, so a client that is equal to or newer than the service passes.
            VersionCheckResult result = VersionCheckResult.Valid;

            bool checkVersion = true;

            if (IsDebug)
            {
                // Forcing a result works only in debug mode. A missing VersionCheckResult setting
                // makes Equals throw on null, which the empty catch absorbs, and the real
                // comparison then runs. A value other than "0", "1" or "2" has the same effect.
                try
                {
                    string forceResult = ConfigurationManager.AppSettings["VersionCheckResult"];

                    if (forceResult.Equals("0"))
                    {
                        result = VersionCheckResult.Valid;
                        checkVersion = false;
                    }
                    else if (forceResult.Equals("1"))
                    {
                        result = VersionCheckResult.ValidUpdateExists;
                        checkVersion = false;
                    }
                    else if (forceResult.Equals("2"))
                    {
                        result = VersionCheckResult.InvalidUpdateRequired;
                        checkVersion = false;
                    }
                }
                catch
                {
                }
            }

            if (checkVersion)
            {
                // Check the provided version with the version stored on AssemblyInfo.cs
                Version requestedVersion = new Version(version);

                Version foundVersion1 = new Version(GetInstalledVersion());
                int comparison = foundVersion1.CompareTo(requestedVersion);


                if (comparison > 0)
                {
                    // User has not installed an update and needs to do so
                    result = VersionCheckResult.InvalidUpdateRequired;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the version number of the web service.
        /// </summary>
        /// <remarks>The reason why this calls routine is used rather than the CheckVersion routine is because
        /// it returns the web service's version, which is used to determine the message displayed when a
        /// newer version of the web service is installed.</remarks>
        /// <returns>A string containing the web service's version number.</returns>
        [WebMethod]
        public string GetInstalledVersion()
        {
            // Reports the version of the assembly containing this class; CheckVersion compares
            // client versions against the same value.
            return this.GetType().Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Does a contains lookup of a database based in the request parameter.
        /// </summary>
        /// <param name="request">Used to search for specified contacts in an ACT! database</param>
        /// <param name="info">An encrypted string containing the username, password, host and database information.
        /// password, host and database information.</param>
        /// <returns>Returns null.</returns>
        [WebMethod(EnableSession=true)]
        public string QueryContaining(ref ContactsRequest request, string info)
        {
            // Never reassigned, so this method always returns null; results or their absence show
            // only in request.
            string returnValue = null;
            try
            {
                //set default framework
                this.SetupWebMethodFramework(info);

                // parse the searchString
                ActFramework.Contacts.ContactNameParser.Parse(request.SearchString);

                // With no last-name part the request is left untouched.
                if (ActFramework.Contacts.ContactNameParser[ContactNameParser.NamePartType.LastName] != null)
                {
                    //default to email
                    MutableEntityFieldDescriptor oMutableEntityForEmail = ActFramework.Contacts.GetContactFieldDescriptor(BUSINESS_EMAIL_STRING, true);
                    MutableEntityFieldDescriptor oMutableEntityLastName = ActFramework.Contacts.GetContactFieldDescriptor(LASTNAME, true);
                    MutableEntityFieldDescriptor oMutableEntityFirstName = ActFramework.Contacts.GetContactFieldDescriptor(FIRSTNAME, true);

                    SortCriteria[] oSortOrder = new SortCriteria[2] { new SortCriteria(oMutableEntityLastName, request.SortOrder), 
                                                                      new SortCriteria(oMutableEntityFirstName, request.SortOrder)
                    };

                    // Step one matches contacts whose last name contains the parsed last name,
                    // sorted by last name then first name in the requested direction.
                    ContactLookup oContactLookup = ActFramework.Lookups.LookupContactsReplace(ActFramework.Contacts.ContactNameParser[ContactNameParser.NamePartType.LastName], OperatorEnum.Contains, oMutableEntityLastName, true, true);

                    ContactList oContactList = oContactLookup.GetContacts(oSortOrder);

                    // Fallback and narrowing: no last-name hits means a fresh first-name search
                    // replaces it. Hits plus a parsed first name narrow them. For example, last
                    // name "Lee" with first name "Ann" keeps only Lee matches whose first name
                    // contains "Ann".
                    if (oContactList.Count == 0)
                    {
                        // attempt first name
                        oContactLookup = ActFramework.Lookups.LookupContactsReplace(ActFramework.Contacts.ContactNameParser[ContactNameParser.NamePartType.FirstName], OperatorEnum.Contains, oMutableEntityFirstName, true, true);
                        oContactList = oContactLookup.GetContacts(oSortOrder);
                    }
                    else
                    {
                        if (ActFramework.Contacts.ContactNameParser[ContactNameParser.NamePartType.FirstName] != null)
                        {
                            oContactLookup = ActFramework.Lookups.LookupContactsNarrow(ActFramework.Contacts.ContactNameParser[ContactNameParser.NamePartType.FirstName], OperatorEnum.Contains, oMutableEntityFirstName, oContactLookup);
                            oContactList = oContactLookup.GetContacts(oSortOrder);
                        }
                    }
                    OutlookContact[] aOutlookContactListReturned = new OutlookContact[oContactList.Count];

                    for (int i = 0; i < oContactList.Count; i++)
                    {
                        // Each contact carries its business email through the email descriptor,
                        // with no extra field descriptors.
                        aOutlookContactListReturned[i] = new OutlookContact(oContactList[i], oMutableEntityForEmail, (Act.Framework.ComponentModel.DBFieldDescriptor[])null);
                    }

                    request.Contacts = aOutlookContactListReturned;
                    request.TotalContacts = aOutlookContactListReturned.Length;
                }
            }
            catch (Exception)
            {
            }
            return returnValue;
        }
        #endregion

        #region Get Preferences

        /// <summary>
        /// Returns the provided array of preference constants.
        /// </summary>
        /// <param name="ids">An array containing preference constants.</param>
        /// <param name="info">An encrypted string containing the username, password, host and database information.
        ///  password, host and database information.</param>
        /// <returns>A container containing the requested preferences.  The number of elements returned will match the
        /// number passed in.  If the preference returns an invalid value, such as null then an empty string is returned
        /// for the given id.  If the preference is not found, an empty string is returned for the given id.</returns>
        [WebMethod(EnableSession=true)]
        public string[] GetPreferences(string[] ids, string info)
        {
            // Entries are appended in the order of ids, so position i of the result answers ids[i]
            // while no exception occurs.
            List<string> listReturn = new List<string>();

            try
            {
                //set default framework
                this.SetupWebMethodFramework(info);

                if (ids != null && ids.Length > 0)
                {
                    foreach (string id in ids)
                    {
                        // These two names are answered from the attachment settings as "True" or
                        // "False" instead of from user preferences.
                        if ("AllowFileAttachments".Equals(id))
                        {
                            listReturn.Add(ActFramework.SupplementalFileManager.AllowFileAttachments.ToString());
                        }
                        else if ("AllowEmailAttachments".Equals(id))
                        {
                            listReturn.Add(ActFramework.SupplementalFileManager.AllowEmailAttachments.ToString());
                        }
                        else
                        {
                            // Attempt to get preference value
                            object value = ActFramework.Preferences.UserPreferences.GetObjectValue(id);
                            // Unknown ids and null preference values both become empty strings,
                            // keeping one result per id.
                            if (value != null)
                            {
                                listReturn.Add(value.ToString());
                            }
                            else
                            {
                                listReturn.Add(string.Empty);
                            }
                        }
                    }
                }
            }

            catch (Exception)
            {
            }

            return listReturn.ToArray();
        }
		#endregion
        #region social methods

        /// <summary>
        /// Gets the contacts from the user and recipient email information.
        /// </summary>
        /// <param name="framework">An ACT! framework class instance.</param>
        /// <param name="historyInfo">Email history information.</param>
        /// <param name="From">The author of the email.</param>
        /// <param name="Cc">Carbon copy recipients.</param>
        /// <param name="To">Direct recipient(s) of the email.</param>
        /// <param name="option">Which email contacts to use.</param>
        /// <param name="createContact">Whether to create contacts if the contact is not found.</param>
        /// <param name="dbinfo">An encrypted string containing the username, password, host and database information.</param>
        /// <returns>A list of the matched contacts, or null if none are found.</returns>
        private ContactList GetMatchedContacts(ActFramework framework, IEmailHistoryInfo historyInfo, 
            OutlookRecipient[] From, OutlookRecipient[] Cc, OutlookRecipient[] To, QuickAttachContactType option,
            bool createContact, string dbinfo)
        {
            // Null framework or history info is rejected up front; the recipient arrays are not
            // checked here.
            if (framework == null)
            {
                throw new ArgumentNullException("framework");
            }
            if (historyInfo == null)
            {
                throw new ArgumentNullException("historyInfo");
            }
            
            // Collects contact IDs from the selected recipient arrays. The same contact can be
            // added twice, for example as sender and as Cc; AddRangeUnique drops repeats when
            // tagging.
            List<Guid> bccGuid = new List<Guid>();
            switch (option)
            {
                // NoQuickAttach and unknown option values behave the same: only FolderAttach
                // histories record the sender.
                case QuickAttachContactType.NoQuickAttach:
                    if (historyInfo.HistoryType == OutlookHistoryType.FolderAttach)
                    {
                        addGuidToList(framework, From, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    }
                    break;

                case QuickAttachContactType.SenderOnly:
                    addGuidToList(framework, From, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    break;

                case QuickAttachContactType.ToAndSender:
                    addGuidToList(framework, From, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    addGuidToList(framework, To, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    break;

                case QuickAttachContactType.CcAndSender:
                    addGuidToList(framework, From, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    addGuidToList(framework, Cc, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    break;

                case QuickAttachContactType.ToAndCcAndSender:
                    addGuidToList(framework, From, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    addGuidToList(framework, To, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    addGuidToList(framework, Cc, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    break;

                default:
                    if (historyInfo.HistoryType == OutlookHistoryType.FolderAttach)
                    {
                        addGuidToList(framework, From, createContact, ref bccGuid, dbinfo, historyInfo.ExcludeMyRecord_QuickAttach);
                    }
                    break;
            }

            // No IDs means null, which ProcessOutlookHistory turns into a no-contacts error.
            if (bccGuid == null || bccGuid.Count == 0)
            {
                return null;
            }

            List<Criteria> oCriteria = new List<Criteria>();
            // Loads a contact list, tags the collected IDs on it, and then fetches just the tagged
            // contacts as the result.
            ContactList bccContactList = framework.Contacts.GetContacts(null);
            ContactList taggedContactList = null;
            try
            {
                if (bccGuid != null && bccGuid.Count > 0)
                {
                    bccContactList.TaggedItems.AddRangeUnique(bccGuid.ToArray());
                }
                taggedContactList = framework.Contacts.GetTaggedContacts(null, bccContactList);
            }
            catch (Exception e)
            {
                throw e;
            }
            return taggedContactList;
        }

        private void addGuidToList(ActFramework framework, OutlookRecipient[] arr, bool createContact, ref List<Guid> guidList, string dbinfo, bool excludeMyRecord)
        {
            // When excludeMyRecord is false, userGuid stays Guid.Empty, so only empty IDs are
            // filtered.
            Guid userGuid = Guid.Empty;
            if (excludeMyRecord)
            {
                userGuid = framework.CurrentUser.ID; 
            }

            // Each recipient can match several contacts, and every match is added. A created
            // contact adds one ID.
            foreach (OutlookRecipient addressInfo in arr)
            {
                RecipientInfo bccEmail = new RecipientInfo(addressInfo.EmailAddress, addressInfo.Name);
                List<Guid> bccIDs = MatchContact(framework, bccEmail, createContact, dbinfo);
                if (bccIDs != null && bccIDs.Count > 0)
                {
                    foreach (Guid id in bccIDs)
                    {
                        // Do not add :Empty: contact or the current user to the from contact list
                        if (id != Guid.Empty && id != userGuid)
                        {
                            guidList.Add(id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a contact if it does not already match.
        /// </summary>
        /// <param name="framework">An ACT! framework class instance.</param>
        /// <param name="info">Information about the recipient.</param>
        /// <param name="createContact">Whether to create a contact if it is not found.</param>
        /// <param name="dbinfo">An encrypted string containing the username, password, host and database information.</param>
        /// <returns>A contact guids, or Guid.Empty if it is not found.</returns>
        private List<Guid> MatchContact(ActFramework framework, RecipientInfo info, bool createContact, string dbinfo)
        {
            // Returns all matching IDs, or one newly created ID when nothing matched and
            // createContact is true, or an empty list otherwise.
            List<Guid> lstReturn = new List<Guid>();

            List<Guid> match = new List<Guid>();

            if (!(ContactFound(framework, info, ref match)))
            {
                // Not found, check if we should create it
                if (createContact)
                {
                    // The created ID may be Guid.Empty, which addGuidToList discards.
                    lstReturn.Add(CreateContact(info, dbinfo));
                }
            }
            else
            {
                lstReturn.AddRange(match);
            }
            
            return lstReturn;
        }

        /// <summary>
        /// Returns true only when the lookup found at least one contact and theGuids is non-null;
        /// the matching IDs are appended to theGuids.
        /// </summary>
        private bool ContactFound(ActFramework framework, RecipientInfo info, ref List<Guid> theGuids)
        {
            bool found = false;

            try
            {
                // Attempt to find contact in lookup window
                List<Criteria> oCriteria = new List<Criteria>();
                ContactList contacts = null;

                // Build the criteria list
                CriteriaColumn oCriteriaColumn = framework.Lookups.GetCriteriaColumn(ANY_EMAIL_STRING, true);
                // AddToCriteria always appends with Or, so the single criterion's operator is
                // reset to None below to end the chain.
                AddToCriteria(oCriteria, oCriteriaColumn, info.EmailAddress);

                // Clear the trailing And/Or value
                if (oCriteria.Count > 0)
                {
                    oCriteria[oCriteria.Count - 1].LogicalOperator = LogicalOperator.None;

                    // Do the lookup, based on each Criteria item
                    ContactLookup oContactLookup = framework.Lookups.LookupContactsReplace(oCriteria.ToArray(), true, true);
                    if (oContactLookup != null )
                    {
                        contacts = oContactLookup.GetContacts(null);
                        if (contacts.Count > 0 && theGuids != null)
                        {
                            foreach (Contact c in contacts)
                            {
                                theGuids.Add(c.ID);
                            }
                            found = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Just return failure to show that no contact was found
            }

            return found;
        }

        private Guid CreateContact(RecipientInfo info, string dbinfo)
        {
            // Builds a create request from the recipient's display name and address, and delegates
            // to the CreateContact overload taking a CreateContactRequest by ref with the same
            // dbinfo string.
            Guid contactReturnID = Guid.Empty;

            CreateContactRequest createRequest = new CreateContactRequest();
            createRequest.FullName = info.DisplayName;
            createRequest.bEmail = info.EmailAddress;

            // Use OOTB web service methods
            contactReturnID = CreateContact(ref createRequest, dbinfo);
            
            return contactReturnID;
        }

        private ContactList CreateContactList(ActFramework framework, IEmailHistoryInfo historyInfo, string[] emailAddresses)
        {
            // Builds an Or chain of any-address equality tests, tags the hits and any explicit
            // contact IDs from the XML on a contact list, and returns the tagged contacts.
            List<Criteria> oCriteria = new List<Criteria>();

            ContactList taggedContactList = null;
            // Loaded before the try, so a failure here propagates directly to the caller.
            ContactList contactList = framework.Contacts.GetContacts(null);

            try
            {
                if (historyInfo.RecordToEmailAddresses.Equals(true))
                {
                    // default to searching for any address
                    CriteriaColumn oCriteriaColumn = framework.Lookups.GetCriteriaColumn(ANY_EMAIL_STRING, true);

                    if (emailAddresses != null)
                    {
                        foreach (string address in emailAddresses)
                        {
                            // Blank entries from empty segments between '|' separators are
                            // skipped; non-blank ones are used untrimmed.
                            if (address.Trim().Length > 0)
                            {
                                AddToCriteria(oCriteria, oCriteriaColumn, address);
                            }
                        }
                    }

                    // For "a@x" and "b@y" the chain is any = a@x Or any = b@y, with the last
                    // operator reset to None so it ends cleanly.
                    if (oCriteria.Count > 0)
                    {
                        oCriteria[oCriteria.Count - 1].LogicalOperator = LogicalOperator.None;

                        taggedContactList = framework.Lookups.LookupContactsReplace(oCriteria.ToArray(), true, true).GetContacts(null);

                        contactList.TaggedItems.AddRangeUnique(taggedContactList.Keys);
                    }
                }

                // Explicit IDs are added regardless of the address option; AddRangeUnique merges
                // them with address hits without repeats.
                if (historyInfo.Contacts != null && historyInfo.Contacts.Count > 0)
                {
                    contactList.TaggedItems.AddRangeUnique(historyInfo.Contacts.ToArray());
                }

                // May return an empty list when neither source tagged anything; the caller reports
                // that as no contacts found.
                taggedContactList = framework.Contacts.GetTaggedContacts(null, contactList);

                return taggedContactList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Opens a database, either a fail over, or if the primary fails, the one with the information sent.
        /// </summary>
        /// <param name="framework">An ACT! framework class instance.</param>
        /// <param name="user">The user to log in as.</param>
        /// <param name="password">The password of the user.</param>
        /// <param name="host">The host server.</param>
        /// <param name="database">The ACT! database.</param>
        /// <param name="openOnFailInfo">If this is not null, then open this database instead, if the primary
        /// database cannot be opened.</param>
        private void OpenDatabase(ActFramework framework, string user, string password, string host, string database, IDatabaseInfo openOnFailInfo)
        {
            // Attempt to open the correct database (either the failover or the specified host/databse)
            try
            {
                // Only InvalidLogonException triggers the failover. Any other logon exception
                // propagates unchanged, as does a failure of the failover logon itself.
                framework.LogOn(user, password, host, database);
            }
            catch (InvalidLogonException)
            {
                if (openOnFailInfo != null)
                {
                    // Use the failover info
                    framework.LogOn(openOnFailInfo.UserName, openOnFailInfo.Password,
                                    openOnFailInfo.Host, openOnFailInfo.Database);
                }
                else
                {
                    // Could not open the specified database nor use failover
                    throw;
                }
            }
        }

        private void AddToCriteria(List<Criteria> criteriaList, CriteriaColumn criteriaColumn, object value)
        {
            // Every criterion is added with Or and zero for both numeric arguments. Callers set
            // the last entry's operator to None, so three entries end as Or, Or, None.
            criteriaList.Add(new Criteria(LogicalOperator.Or, 0,
										0, criteriaColumn,
                                        OperatorEnum.Equal, value));
        }

        #endregion

        #region DataAccess methods

        /// <summary>This method converts the xml string to the EmailHistoryInfo object.
        /// <para>it sets the database parameters too and returns the selected email information</para>
        /// </summary>
        /// <param name="xmlString">A string that contains the outlook history data.</param>
        /// <param name="host">Returned host.</param>
        /// <param name="database">Returned database.</param>
        /// <param name="username">Returned username.</param>
        /// <param name="password">Returned password.</param>
        /// <returns>Returns the email history information in the given xml string.</returns>
        /// <remarks>Throws exception if invalid xml string  or anything goes wrong with the xml file parsing </remarks>
        private EmailHistoryInfo ReadHistoryXml(string xmlString, ref string host, ref string database, ref string username, ref string password)
        {
            // Properties absent from the XML keep the defaults of a new EmailHistoryInfo; an empty
            // xmlString returns those defaults without error.
            EmailHistoryInfo history = new EmailHistoryInfo();

            if (xmlString != null && xmlString.Length > 0)
            {
                try
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // With no resolver, external DTDs and entities named in the document are not
                    // fetched while loading.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.LoadXml(xmlString);

                    // A missing outlookhistory root leaves every option at its default and the
                    // database strings untouched, without error.
                    XmlNode root = xmlDocument.SelectSingleNode("outlookhistory");
                    if (root != null)
                    {
                        XmlNode attr;
                        bool bEncoded = false;

                        //get encoded value
                        attr = root.Attributes.GetNamedItem("encoded");
                        // When encoded is true, each value goes through XmlConvert.DecodeName
                        // first, turning escapes such as _x0031_ back into "1". A value other than
                        // true or false makes bool.Parse throw, which surfaces as ErrorReadingXml.
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            bEncoded = bool.Parse(attr.Value);
                        }

                        //get the history type
                        attr = root.Attributes.GetNamedItem("type");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                // The integer is cast to the enum without a range check, so any
                                // number is accepted; non-numeric text throws and is wrapped.
                                history.HistoryType = (OutlookHistoryType)int.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.HistoryType = (OutlookHistoryType)int.Parse(attr.Value);
                            }
                        }

                        //get the format option
                        attr = root.Attributes.GetNamedItem("formatoptions");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                history.HistoryFormatOptions = (HistoryFormatOptions)int.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.HistoryFormatOptions = (HistoryFormatOptions)int.Parse(attr.Value);
                            }
                        }

                        //get recordtosender value
                        attr = root.Attributes.GetNamedItem("recordtosender");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                history.RecordToSenderAddress = bool.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.RecordToSenderAddress = bool.Parse(attr.Value);
                            }
                        }

                        //get excludemyrecordqa value
                        attr = root.Attributes.GetNamedItem("excludemyrecordqa");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                history.ExcludeMyRecord_QuickAttach = bool.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.ExcludeMyRecord_QuickAttach = bool.Parse(attr.Value);
                            }
                        }

                        //get excludemyrecordaa value
                        attr = root.Attributes.GetNamedItem("excludemyrecordaa");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                history.ExcludeMyRecord_AutoAttach = bool.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.ExcludeMyRecord_AutoAttach = bool.Parse(attr.Value);
                            }
                        }


                        //get createmissingcontacts value
                        attr = root.Attributes.GetNamedItem("createmissingcontacts");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                history.CreateMissingContacts = bool.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.CreateMissingContacts = bool.Parse(attr.Value);
                            }
                        }

                        //get historyprivateoption value
                        attr = root.Attributes.GetNamedItem("historyprivateoption");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                history.HistoryPrivateOption = bool.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.HistoryPrivateOption = bool.Parse(attr.Value);
                            }
                        }

                        //get recordtoemailcontacts value
                        attr = root.Attributes.GetNamedItem("recordtoemailcontacts");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                history.RecordToEmailAddresses = bool.Parse(XmlConvert.DecodeName(attr.Value));
                            }
                            else
                            {
                                history.RecordToEmailAddresses = bool.Parse(attr.Value);
                            }
                        }

                        //get quickattachcontacttype value
                        attr = root.Attributes.GetNamedItem("quickattachcontacttype");
                        if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        {
                            if (bEncoded)
                            {
                                // Enum.Parse with ignoreCase accepts a member name in any casing
                                // or a numeric string; anything else throws and is wrapped.
                                history.QuickAttachContactType = (QuickAttachContactType)Enum.Parse(typeof(QuickAttachContactType), XmlConvert.DecodeName(attr.Value), true);
                            }
                            else
                            {
                                history.QuickAttachContactType = (QuickAttachContactType)Enum.Parse(typeof(QuickAttachContactType), attr.Value, true);
                            }
                        }

                        XmlNodeList nodes = root.SelectNodes("contacts/contact");
                        if (nodes != null && nodes.Count > 0)
                        {
                            List<Guid> contactIds = new List<Guid>();
                            foreach (XmlNode node in nodes)
                            {
                                // The encoded flag is read again from the root element, not from
                                // the contact node, so one setting applies to every child.
                                bEncoded = false;

                                //get encoded value
                                attr = root.Attributes.GetNamedItem("encoded");
                                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                                {
                                    bEncoded = bool.Parse(attr.Value);
                                }

                                attr = node.Attributes.GetNamedItem("id");
                                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                                {
                                    try
                                    {
                                        // An unparsable GUID is skipped silently, so one bad id
                                        // does not fail the whole history.
                                        Guid contactId;
                                        if (bEncoded)
                                        {
                                            contactId = new Guid(XmlConvert.DecodeName(attr.Value));
                                        }
                                        else
                                        {
                                            contactId = new Guid(attr.Value);
                                        }
                                        contactIds.Add(contactId);
                                    }
                                    catch (Exception)
                                    {
                                        // Bad GUID in XML
                                    }
                                }
                            }
                            // Assigned whenever contact nodes exist, even if every id was bad and
                            // the list is empty.
                            history.Contacts = contactIds;
                        }

                        nodes = root.SelectNodes("database/data");
                        if (nodes != null && nodes.Count > 0)
                        {
                            foreach (XmlNode node in nodes)
                            {
                                bEncoded = false;

                                //get encoded value
                                attr = root.Attributes.GetNamedItem("encoded");
                                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                                {
                                    bEncoded = bool.Parse(attr.Value);
                                }

                                // Each data node needs both a non-empty name and value. Names
                                // other than host, database, username and password are ignored,
                                // and a repeated name keeps the last value.
                                attr = node.Attributes.GetNamedItem("name");
                                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                                {
                                    string name = attr.Value;
                                    if (bEncoded)
                                    {
                                        name = XmlConvert.DecodeName(name);
                                    }

                                    attr = node.Attributes.GetNamedItem("value");
                                    if (attr != null && !string.IsNullOrEmpty(attr.Value))
                                    {
                                        switch (name)
                                        {
                                            case "host":
                                                host = attr.Value;
                                                if (bEncoded)
                                                {
                                                    host = XmlConvert.DecodeName(host);
                                                }
                                                break;
                                            case "database":
                                                database = attr.Value;
                                                if (bEncoded)
                                                {
                                                    database = XmlConvert.DecodeName(database);
                                                }

                                                break;
                                            case "username":
                                                username = attr.Value;
                                                if (bEncoded)
                                                {
                                                    username = XmlConvert.DecodeName(username);
                                                }
                                                break;
                                            case "password":
                                                EmailInfoHistoryHelper oHelper = new EmailInfoHistoryHelper();
                                                password = attr.Value;
                                                if (bEncoded)
                                                {
                                                    password = XmlConvert.DecodeName(password);
                                                }
                                                // The password is decrypted by
                                                // EmailInfoHistoryHelper after any name decoding, so
                                                // the XML carries it encrypted in either mode.
                                                password = oHelper.Decrypt(password);
                                                break;
                                        }
                                    }
                                }
                            }
                        }

                    }

                }
                catch (Exception e)
                {
                    // All parse failures are wrapped with a fixed message and the original as the
                    // inner exception.
                    throw new Exception(Strings.ErrorReadingXml, e);
                }
            }
            return history;
        }

        /// <summary>
        /// Helper method for saving the attachment stream into a file.
        /// </summary>
        /// <param name="dimeAttachment">A DIME attachment to an email message. A SOAP attachment.</param>
        /// <param name="fileName">The name of the MSG file to create.</param>
        private void SaveAttachment(DimeAttachment dimeAttachment, string fileName)
        {
            Security oSecurity = new Security();
            DebugHelper.InitDebugSession(ref oSecurity);

            // FileMode.Create overwrites any existing file at this path.
            FileStream fs = new FileStream(fileName, FileMode.Create);
            byte[] buffer = new Byte[dimeAttachment.ChunkSize];
            int chunkBytes = 0;
            // Reads the DIME stream in ChunkSize pieces and decrypts each buffer, writing
            // chunkBytes bytes of the decrypted output. A 10000-byte stream with ChunkSize 4096
            // could come as reads of 4096, 4096 and 1808.
            while ((chunkBytes = dimeAttachment.Stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                fs.Write(oSecurity.DecryptToBytes(buffer, false), 0, chunkBytes);
            }
            fs.Close();
            fs.Dispose();
        }


        #endregion

        #region private methods

        /// <summary>
        /// Returns a string containing as detailed a message based on the message passed in.
        /// </summary>
        /// <param name="e">The exception that we will build a message from.</param>
        /// <returns>A string containing a message for a given exception.</returns>
        private string GetMessageForException(Exception e)
        {
            // Picks the message per exception type, then falls back to Message or the type name
            // when the result is blank.
            string returnValue = string.Empty;

            if (e is System.IO.FileNotFoundException)
            {
                System.IO.FileNotFoundException errFile = e as System.IO.FileNotFoundException;
                // A file error gives the file name, or the message when the name is blank, plus a
                // space and the message. FileName "x.msg" with Message "m" gives "x.msg m".
                returnValue = ((errFile.FileName == null || errFile.FileName.Trim().Equals(string.Empty)) ?
                    errFile.Message : errFile.FileName) + " " + e.Message;
            }
            else if (e is System.Xml.Schema.XmlSchemaValidationException)
            {
                returnValue = e.Message;
            }
            else if (e is AddressBookEntryNotFoundException)
            {
                AddressBookEntryNotFoundException errAddress = (AddressBookEntryNotFoundException)e;
                // Reports the connection details held by the address-book entry: host, database
                // and user name.
                returnValue = string.Format("Host: {0}  Database: {1}   UserName: {2}", errAddress.AdrressBook.Host, errAddress.AdrressBook.Database, errAddress.AdrressBook.UserName);
            }
            else if (e is HistoryException)
            {
                returnValue = e.Message;
            }
            else if (e is Act.Framework.InvalidLogonException)
            {
                // Logon failures return only the exception type name.
                returnValue =e.GetType().ToString();
            }
            else
            {
                returnValue = e.Message;
            }
            if (returnValue.Trim().Length.Equals(0))
            {
                if (e.Message.Trim().Equals(string.Empty))
                {
                    returnValue = e.GetType().ToString();
                }
                else
                {
                    returnValue = e.Message;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Sets a contact field's descriptor's value.
        /// </summary>
        /// <param name="c">A contact.</param>
        /// <param name="name">The ACT! contact field's descriptor name.</param>
        /// <param name="val">The value to set the descriptor to.</param>
        private void SetContactFieldDescriptor(Contact c, string name, object val)
        {
            try
            {
                // Null values are skipped. Unknown field names or rejected values raise exceptions
                // that are swallowed, leaving the contact unchanged.
                if (val != null)
                {
                    ((PropertyDescriptor)ActFramework.Contacts.GetContactFieldDescriptor(name, true)).SetValue(c, val);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// This gets the filter criteria for the SQL statement, limited to contacts without a parent company.
        /// </summary>
        /// <returns>An array container with the filter criteria.</returns>
        private IFilterCriteria[] GetFilterCriteria()
        {
            // Determine how many filter criteria items we have
            int filterCount = 0;
            // Always produces a one-element array whose single static-text criterion keeps
            // contacts with a null PARENTCOMPANYID.
            IFilterCriteria secCriteria = null;


            // Contact filtering string: PARENTCOMPANYID IS NULL
            // get company contact only
            secCriteria = new StaticTextFilterCriteria("PARENTCOMPANYID IS NULL");
            if (secCriteria != null)
            {
                filterCount++;
            }

            IFilterCriteria[] retVal = new IFilterCriteria[filterCount];

            // Add company filter criteria, if any
            if (secCriteria != null)
            {
                // filterCount is 1 here, and the pre-decrement stores the criterion at index 0.
                retVal[--filterCount] = secCriteria;
            }

            return retVal;
        }


        #endregion

        #region Properties

        private bool IsDebug
        {
            get
            {
                // True only when the Debug setting parses to a nonzero integer. "1" or "-3" give
                // true; "0", a missing setting or non-numeric text like "yes" give false.
                bool returnVal = false;
                try
                {
                    if (int.Parse(ConfigurationManager.AppSettings["Debug"]).Equals(0).Equals(false))
                    {
                        returnVal = true;
                    }
                }
                catch (Exception)
                {
                }
                return returnVal;
            }

        }

        /// <summary>
        /// Get the custom session manager class instance from the session store.
        /// </summary>
        private CustomSessionManager CustomSessionManager
        {
            get
            {
                // Context.Session is null unless the calling web method enables sessions, so only
                // methods marked EnableSession=true may read this property.
                return SessionStore.Get(Context.Session.SessionID);
            }
        }

        /// <summary>
        /// A static method for accessing the 'Transport' object on various operations.
        /// </summary>
        /// <param name="info">An encrypted string containing the username, password, host and database information.
        /// password, host and database information.</param>
        /// <returns>The write database information.</returns>
        internal static IDatabaseInfo GetDatabaseInfoFromEncryptedString(string info)
        {
            Security oSecurity = new Security();
            DebugHelper.InitDebugSession(ref oSecurity);

            // Splits the decrypted text on '|'. Fewer than four fields throw
            // IndexOutOfRangeException. Field 3 is decrypted again by EmailInfoHistoryHelper, and
            // an optional field 4 parsed as a boolean gives the readable flag.
            info = oSecurity.Decrypt(info);
            string[] dbInfo = info.Split(new char[] { '|' });
            EmailInfoHistoryHelper theHelper = new EmailInfoHistoryHelper();

            bool readable = false;
            // "a|b|c|d|true" gives readable true; "a|b|c|d" or "a|b|c|d|maybe" give false.
            if (dbInfo.Length >= 5)
            {
                if (!bool.TryParse(dbInfo[4], out readable))
                {
                    readable = false;
                }
            }

            return new DatabaseInfo(
                    dbInfo[0],
                    dbInfo[1],
                    dbInfo[2],
                    theHelper.Decrypt(dbInfo[3]),
                    readable);
        }

        /// <summary>
        /// Same as GetDatabaseInfoFromEncryptedString but doesn't decrypt the password.
        /// </summary>
        /// <param name="info">An encrypted string containing the username, password, host and database information.
        /// password, host and database information.</param>
        /// <returns>The write database information.</returns>
        internal static IDatabaseInfo GetDatabaseInfoWithEncryptedPwd(string info)
        {
            Security oSecurity = new Security();
            DebugHelper.InitDebugSession(ref oSecurity);

            // Same parsing as GetDatabaseInfoFromEncryptedString, but field 3 is passed on still
            // encrypted.
            info = oSecurity.Decrypt(info);
            string[] dbInfo = info.Split(new char[] { '|' });
            EmailInfoHistoryHelper theHelper = new EmailInfoHistoryHelper();
            
            bool readable = false;
            if (dbInfo.Length >= 5)
            {
                if (!bool.TryParse(dbInfo[4], out readable))
                {
                    readable = false;
                }
            }
            
            return new DatabaseInfo(
                    dbInfo[0],
                    dbInfo[1],
                    dbInfo[2],
                    dbInfo[3],
                    readable);
        }

        public enum HistoryContactOption
        {
            From,
            FromCC,
            FromTOCC
        }

        /// <summary>
        /// A gettersetter to the web class' ActFramework member.
        /// </summary>
        private ActFramework ActFramework
        {
            get
            {
                // Created lazily, one per session, so every session-enabled web method shares it.
                // Inside this class, ActFramework.X reads this property, while new ActFramework()
                // refers to the type.
                if (CustomSessionManager.Framework == null)
                {
                    CustomSessionManager.Framework = new ActFramework();
                }
                
                return CustomSessionManager.Framework;
            }
            set
            {
                // Assigning null logs off and disposes a logged-on framework before clearing it.
                if (value == null && CustomSessionManager.Framework != null)
                {
                    if (CustomSessionManager.Framework.IsLoggedOn.Equals(true))
                    {
                        CustomSessionManager.Framework.LogOff();
                        CustomSessionManager.Framework.Dispose();
                    }
                }
                CustomSessionManager.Framework = value;
            }
        }

        /* Last Name First Name Lookup, based on type */
        private ContactList LookupOnAllContacts(ActFramework framework, string searchString, ColumnLookupSortType lookupType, bool mustContainEmailAddress, ListSortDirection sortDirection, ColumnLookupSortType sortColumn)
        {
            Act.Shared.Collections.SortCriteria[] sOrder = null;
            List<Criteria> oCriteria = new List<Criteria>();
            CriteriaColumn BizEmailColumn = framework.Lookups.GetCriteriaColumn(ANY_EMAIL_STRING, true);

            // Sorts by last name when sortColumn is Contact, and by company name for any other
            // value.
            if (ColumnLookupSortType.Contact.Equals(sortColumn))
            {
                sOrder = new Act.Shared.Collections.SortCriteria[] { 
                                    new Act.Shared.Collections.SortCriteria(framework.Contacts.GetMutableEntityFieldDescriptor(LASTNAME, true), sortDirection) };
            }
            else
            {
                sOrder = new Act.Shared.Collections.SortCriteria[] { 
                                    new Act.Shared.Collections.SortCriteria(framework.Contacts.GetMutableEntityFieldDescriptor(COMPANYNAME, true), sortDirection) };
            }

            // The literal "|*ALL*|", like an empty or null string, means no text filter: all
            // contacts are returned, optionally only those with a non-empty email.
            if (searchString != string.Empty && searchString != null && searchString != "|*ALL*|")
            {
                if (mustContainEmailAddress.Equals(true))
                {
                    // When an email is required, the non-empty test is joined with And to the
                    // contains test, which ends the chain with None.
                    oCriteria.Add(new Criteria(LogicalOperator.And, 0,
                                0, BizEmailColumn,
                                OperatorEnum.IsNotEmpty, ValueEnum.IsNotEmpty));
                }

                oCriteria.Add(new Criteria(LogicalOperator.None, 0,
                            0, GetCriteriaColumn(framework, lookupType),
                            OperatorEnum.Contains, searchString));


                return framework.Lookups.LookupContactsReplace(oCriteria.ToArray(), true, true).GetContacts(sOrder);
            }
            else
            {
                if (mustContainEmailAddress.Equals(true))
                {
                    oCriteria.Add(new Criteria(LogicalOperator.None, 0,
                                0, BizEmailColumn,
                                OperatorEnum.IsNotEmpty, ValueEnum.IsNotEmpty));
                    return framework.Lookups.LookupContactsReplace(oCriteria.ToArray(), true, true).GetContacts(sOrder);
                }
                else
                {
                    return framework.Contacts.GetContacts(sOrder);
                }
            }
        }

        private MutableEntity GetCompanyFromGuid(ActFramework framework, Guid id)
        {
            Company c = null;

            try
            {
                // Checks the session company cache first and asks the database only on a cache
                // miss. Exactly one result is required, and any exception yields null.
                if (CustomSessionManager.CompanyInfo.CompanyList != null)
                {
                    int index = CustomSessionManager.CompanyInfo.CompanyList.IndexOfKey(id);
                    if (index != -1)
                    {
                        c = CustomSessionManager.CompanyInfo.CompanyList[index];
                    }
                }

                if (c == null)
                {
                    CompanyList cl = framework.Companies.GetCompaniesByID(null, new Guid[] { id });
                    if ((cl != null) && (cl.Count == 1))
                    {
                        c = cl[0];
                    }
                }
            }
            catch (Exception)
            {
                c = null;
            }
            return c;
        }

        private MutableEntity GetGroupFromGuid(ActFramework framework, Guid id)
        {
            Act.Framework.Groups.Group g = null;

            try
            {
                // Same strategy as GetCompanyFromGuid, using the session group cache and
                // GetGroupsByID.
                if (CustomSessionManager.GroupInfo.GroupList != null)
                {
                    int index = CustomSessionManager.GroupInfo.GroupList.IndexOfKey(id);
                    if (index != -1)
                    {
                        g = CustomSessionManager.GroupInfo.GroupList[index];
                    }
                }

                if (g == null)
                {
                    GroupList gl = framework.Groups.GetGroupsByID(null, new Guid[] { id });
                    if ((gl != null) && (gl.Count == 1))
                    {
                        g = gl[0];
                    }
                }
            }
            catch (Exception)
            {
                g = null;
            }
            return g;
        }

        private CriteriaColumn GetCriteriaColumn(ActFramework framework, ColumnLookupSortType lookupType)
        {
            // Contact searches the last-name column; every other lookup type searches the
            // company-name column.
            if (ColumnLookupSortType.Contact.Equals(lookupType))
            {
                return framework.Lookups.GetCriteriaColumn("TBL_CONTACT", "LASTNAME", true);
            }
            else
            {
                return framework.Lookups.GetCriteriaColumn("TBL_CONTACT", "COMPANYNAME", true);
            }
        }

        private ContactList LookupSelectedContacts(ActFramework framework, OutlookContact[] contacts)
        {
            try
            {
                CriteriaColumn BizEmailColumn = framework.Lookups.GetCriteriaColumn(BUSINESS_EMAIL_STRING, true);
                CriteriaColumn ColFirstname = framework.Lookups.GetCriteriaColumn(FIRSTNAME, true);
                CriteriaColumn ColLastname = framework.Lookups.GetCriteriaColumn(LASTNAME, true);

                List<Criteria> oCriteria = new List<Criteria>();

                // Contacts are joined with Or; the last contact's final criterion gets None so the
                // chain ends there.
                LogicalOperator op = LogicalOperator.Or;

                for (int i = 0; i < contacts.Length; i++)
                {
                    OutlookContact c = contacts[i];
                    if (i >= contacts.Length - 1)
                    {
                        op = LogicalOperator.None;
                    }

                    string lastname = "";
                    string firstname = "";

                    int pos = c.Name.IndexOf(',');

                    // "Last, First" is split at the comma, skipping the character after it. "Lee,
                    // Ann" gives last "Lee" and first "Ann", and "Lee," gives an empty first name.
                    if (pos > 0)
                    {
                        lastname = c.Name.Substring(0, pos);
                        firstname = "";
                        if (c.Name.Length > pos + 2)
                        {
                            firstname = c.Name.Substring(pos + 2);
                        }
                    }
                    else
                    {
                        // Names without a comma, or starting with one, go through the framework's
                        // name parser. A null part from it throws and the method returns null.
                        framework.Contacts.ContactNameParser.Parse(c.Name);
                        lastname = framework.Contacts.ContactNameParser[ContactNameParser.NamePartType.LastName];
                        firstname = framework.Contacts.ContactNameParser[ContactNameParser.NamePartType.FirstName];
                    }

                    //default to using email and lastname and firstname
                    oCriteria.Add(new Criteria(LogicalOperator.Or, 1,
                                0, BizEmailColumn,
                                OperatorEnum.Equal, c.EmailAddress));

                    // Each contact contributes an email equality test, a first-name test joined
                    // with And when a first name exists, and a last-name test ending the contact's
                    // group.
                    if (firstname.Length > 0)
                    {
                        oCriteria.Add(new Criteria(LogicalOperator.And, 1,
                            0, ColFirstname,
                            OperatorEnum.Equal, firstname));

                        oCriteria.Add(new Criteria(op, 0,
                            2, ColLastname,
                            OperatorEnum.Equal, lastname));
                    }
                    else
                    {
                        oCriteria.Add(new Criteria(op, 0,
                            1, ColLastname,
                            OperatorEnum.Equal, lastname));
                    }
                }

                ContactLookup cl = framework.Lookups.LookupContactsReplace(oCriteria.ToArray(), true, true);

                // A null lookup returns null, as do any exceptions while building criteria.
                if (cl != null)
                {
                    return cl.GetContacts(null);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Opens a DB connection on behalf of a web method call, with or without an encrypted DB info string.
        /// </summary>
        /// <param name="info">An encrypted string containing the username, password, host and database information.
        /// password, host and database information.</param>
        private void SetupWebMethodFramework(string info)
        {
            // Decrypts the info string on every call. The session remembers the database whenever
            // it is first seen or differs from the stored one.
            IDatabaseInfo newDb = GetDatabaseInfoFromEncryptedString(info);
            IDatabaseInfo currentDb = this.CustomSessionManager.CurrentDatabase;

            // check to see if the user changed his mind regarding auth method
            if (currentDb != null)
            {
                if (!newDb.Equals(currentDb))
                {
                    // remember the new database
                    this.CustomSessionManager.CurrentDatabase = newDb;
                }
            }
            else
            {
                this.CustomSessionManager.CurrentDatabase = newDb;
            }

            // Attempt to open the specified host/database
            try
            {
                // Logs the shared session framework on again on each call, then rejects roles
                // other than Administrator, Manager and Standard.
                ActFramework.LogOn(newDb.UserName, newDb.Password, "SQL", newDb.Host,
                    newDb.Database, true, true, true, true, false, LogonTrack.Default);

                // Make sure user is supported type
                if (ActFramework.CurrentUser.Role != ActFramework.Roles.Role_Administrator &&
                    ActFramework.CurrentUser.Role != ActFramework.Roles.Role_Manager &&
                    ActFramework.CurrentUser.Role != ActFramework.Roles.Role_Standard)
                {
                    throw new PermissionDeniedException(Strings.BrowseUserLogon);
                }
            }
            catch (Exception ex)
            {
                // On any failure the session framework is logged off, ignoring errors from that,
                // and the original exception is rethrown for the caller's catch to format.
                try
                {
                    ActFramework.LogOff();
                }
                catch 
                {
                    // Do nothing on exception
                }
                throw ex;
            }
        }

        #endregion

        #region Enums and structs

        public enum VersionCheckResult
        {
            /// <summary>
            /// Results returned by CheckVersion. ValidUpdateExists is produced only when debug mode
            /// forces it through the VersionCheckResult setting.
            /// </summary>
            Valid,
            ValidUpdateExists,
            InvalidUpdateRequired
        }
        public enum HistoryServiceError
        {
            success,
            missingParameter,
            decryptionError,
            FrameworkVersionMismatchException,
            SchemaVersionMismatchException,
            InactiveUserException,
            CumulativeUserCountException,
            TrialToLicensedDatabaseConversionException,
            PendingLockDatabaseException,
            PermissionDeniedException,
            LockedDatabaseException,
            InvalidLogonException,
            SQLMissingLoginException,
            MissingDatabaseException,
            MissingMasterDatabaseException,
            SuspiciousMasterUserException,
            DatabaseAccessException,
            MaximumActiveUsersException,
            FileNotFoundException,
            NotLoggedOnException,
            Unknown,
        }

        #endregion

    }
}
