/*
 * Runs inside Outlook as the add-in's start-up object and turns "inject history" requests into
 * Act! history records. On Startup it creates a DalviDor.Connect, subscribes to its InjectHistory
 * event and connects it to the Outlook application; on Shutdown it disconnects it. Each
 * InjectHistory event carries a HistoryBag of settings. The handler logs on to the Act! framework
 * named in the bag, resolves the contacts and creates one history, then logs off. Across a run of
 * events it keeps shared state: the theFound and theLost counters and the matched and unmatched
 * lists. Quick-attach summaries and unmatched-contact prompts are built from that state.
 */
#region #USINGS

using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Outlook = Microsoft.Office.Interop.Outlook;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Histories;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Preferences;
using Act.Framework.Preferences.Enums;
using Act.Framework.SupplementalFiles;
using Act.Security.Cryptography;
#endregion

namespace Act.Office.Outlook.Addin
{
    using Shared = Act.Outlook.Addin.Shared;

    #region CLASS ThisAddIn, Mastery : OutlookAddInBase
    [StartupObject(0), System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn
    {
        #region EVENT HANDLERS

        #region ThisAddIn_Startup()
        /// <summary>
        /// Raised after InternalStartup has wired this handler, so the connection is made once per
        /// add-in load.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            Shared.AppTraceLogger.LogMessage("Startup");

            // The matched and unmatched lists must exist before the first InjectHistory event,
            // because the handler only clears or replaces them when SelectedEmailCount is missing
            // or zero.
            matchedEmailsToContacts = new List<KeyValuePair<string, string>>();
            unmatchedEmails = new List<object>();

            // The reference is kept so ThisAddIn_Shutdown can disconnect the same instance later.
            _myConnect = new DalviDor.Connect();
            try
            {
                // The handler is attached before OnConnection, so events raised while connecting
                // are not missed.
                _myConnect.InjectHistory += _myConnect_InjectHistory;
                Array custom = null;
                _myConnect.OnConnection(this.Application, Extensibility.ext_ConnectMode.ext_cm_Startup, 1, ref custom);
            }
            catch (Exception x)
            {
                // A failed connection is only logged; Outlook keeps running, but no InjectHistory
                // events will reach this add-in.
                Shared.AppTraceLogger.LogMessage(x.Message, Shared.LogLevel.ERROR);
            }
        }
        #endregion
        #endregion

        #region HELPERS
        // injecthistory post process
        private void _myConnect_InjectHistory(Shared.InjectHistoryEventArgs baggie)
        {
            Shared.AppTraceLogger.LogMessage("_myConnect_InjectHistory");

            // Handle Sum New value => start new 
            int v = baggie.HistoryBag.ContainsKey("SelectedEmailCount") ? Convert.ToInt32(baggie.HistoryBag["SelectedEmailCount"]) : -1;
            // -1 means the bag has no SelectedEmailCount, so each event stands alone and all
            // shared state starts empty. Any non-negative value keeps what earlier events
            // gathered; for example, events carrying 2, 1 and 0 build up one set of results over
            // three calls.
            if (v == -1)
            {
                theLost = 0;
                theFound = 0;
                matchedEmailsToContacts = new List<KeyValuePair<string, string>>();
                unmatchedEmails = new List<object>();
            }

            Shared.AppTraceLogger.LogMessage("Framework");
            // A new framework instance is created for every event and logged off in the finally
            // block. The helper methods below use it through the af field.
            af = new ActFramework();
            History history = null;
            string msgFile = string.Empty;

            ContactList contacts = null;

            try
            {
                // Any of these bag reads can throw. The outer catch then logs the error, and the
                // finally block still deletes the message file and logs off.
                msgFile = baggie.HistoryBag["MessageFile"].ToString();
                string dbhost = baggie.HistoryBag["DatabaseHost"].ToString();
                string dbname = baggie.HistoryBag["DatabaseName"].ToString();
                string user = baggie.HistoryBag["User"].ToString();
                string password = baggie.HistoryBag["Password"].ToString();
                int iHistoryFormatOption = -1;

                Shared.AppTraceLogger.LogMessage("Framework logon");
                // The bag's Password goes through Decrypt before logon; the other flags are passed
                // exactly as shown.
                af.LogOn(user, Decrypt(password), "SQL", dbhost, dbname, false, true, true, true, false, LogonTrack.Service);

                ContactManager cMgr = af.Contacts;
                HistoryManager hMgr = af.Histories;
                SupplementalFileManager sfMgr = af.SupplementalFileManager;

                // int.TryParse sets the result to 0 when parsing fails, so a non-numeric value
                // gives format option 0. Only a literal -1 skips history creation entirely.
                int.TryParse(baggie.HistoryBag["HistoryFormatOption"].ToString(), out iHistoryFormatOption);
                if (iHistoryFormatOption != -1)
                {
                    string sRegarding = string.Empty,
                        sDetails = string.Empty,
                        sSubjLabel = Act.Shared.Localization.LocalizedResources.SubjectPresentation;

                    Shared.AppTraceLogger.LogMessage("Gathering Information for History");
                    Attachment msgAttach = null;
                    // The bag value 1 gives GeneralEmail, 2 gives FutureEmail, and anything else
                    // gives Note.
                    HistoryType htype = SurfaceHistoryType(baggie.HistoryBag["HistoryType"]);
                    bool makePrivate = false;
                    bool.TryParse(baggie.HistoryBag["HistoryPrivate"].ToString(), out makePrivate);

                    // Option 0 fills only the regarding text, option 1 adds details, and option 2
                    // adds an attachment instead of details. Any other value leaves both texts
                    // empty.
                    if (iHistoryFormatOption == 0)
                    {
                        sRegarding = string.Format(sSubjLabel, baggie.HistoryBag["Regarding"].ToString());
                    }
                    else if (iHistoryFormatOption == 1) // Detail
                    {
                        sRegarding = string.Format(sSubjLabel, baggie.HistoryBag["Regarding"].ToString());
                        sDetails = baggie.HistoryBag["Details"].ToString();
                    }
                    else if (iHistoryFormatOption == 2)  // Details and attachment
                    {
                        // With option 2, if the database does not allow email attachments,
                        // regarding stays empty and no attachment is made.
                        if (sfMgr.AllowEmailAttachments)
                        {
                            sRegarding = string.Format(sSubjLabel, baggie.HistoryBag["Regarding"].ToString());

                            // The email is attached only if the message file is actually on disk.
                            // Otherwise msgAttach stays null and the history is later created
                            // without one.
                            if (File.Exists(msgFile))    // Attach email as supf
                            {
                                FileInfo fi = new FileInfo(msgFile);
                                msgAttach = sfMgr.CreateAttachment(AttachmentMate.Email, msgFile, fi.Name, false);
                            }
                        }
                    }
                    Shared.AppTraceLogger.LogMessage(string.Format("Information for History: htype {0}, makePrivate{1}, historyFormatOption {2}, regarding{3}, details {4}, msgAttach {5}",
                        htype.Name, makePrivate, iHistoryFormatOption, sRegarding, sDetails, msgAttach));

                    Shared.AppTraceLogger.LogMessage("Gathering Contacts for History");
                    bool sendByYou = false;
                    bool.TryParse(baggie.HistoryBag["RecordToSender"].ToString(), out sendByYou);
                    bool excludeMyRecordAA = false;
                    // Recording to the sender always excludes the user's own record on the
                    // automatic path, whatever ExcludeMyRecordAA holds.
                    if (sendByYou)
                        excludeMyRecordAA = true;
                    else
                        bool.TryParse(baggie.HistoryBag["ExcludeMyRecordAA"].ToString(), out excludeMyRecordAA);

                    bool excludeMyRecordQA = false;
                    bool.TryParse(baggie.HistoryBag["ExcludeMyRecordQA"].ToString(), out excludeMyRecordQA);
                    bool createMissingContacts = false;
                    bool.TryParse(baggie.HistoryBag["CreateMissingContacts"].ToString(), out createMissingContacts);

                    Shared.AppTraceLogger.LogMessage(string.Format("Contacts for History: recordToSender {0}, excludeMyRecordAA {1}, excludeMyRecordQA {2}, createMissingContacts {3}",
                        sendByYou, excludeMyRecordAA, excludeMyRecordQA, createMissingContacts));

                    object baggedValue = baggie.HistoryBag["QuickAttach"];
                    // A missing or null QuickAttach becomes -1 and takes the automatic path below.
                    // Any other value must be a boxed int; it is then read as an
                    // EmailHistoryContactType.
                    if (!((baggedValue != null) ? (int) baggedValue : -1).Equals(-1))
                    {
                        Shared.AppTraceLogger.LogMessage("IsQuickAttach");
                        // Quick attach always records a GeneralEmail, replacing the type read from
                        // HistoryType above.
                        htype = new HistoryType(SystemHistoryType.GeneralEmail);
                        EmailHistoryContactType qaType = (EmailHistoryContactType) baggedValue;
                        DateTime hdate = (DateTime) baggie.HistoryBag["DisplayDate"];
                        DateTime enddate = (DateTime) baggie.HistoryBag["EndDate"];
                        List<string> lRecipientEmailAddresses = baggie.HistoryBag["RecipientEmailAddresses"] as List<string>;

                        // This call also updates theFound, theLost and the two shared lists that
                        // are used for the summary dialog.
                        contacts = AssembleQuickAttachLings(qaType, excludeMyRecordQA, createMissingContacts,
                            baggie.HistoryBag["Sender"].ToString(), lRecipientEmailAddresses, sRegarding, sDetails, hdate, enddate,
                        htype, makePrivate, msgAttach);

                        if (contacts != null && contacts.Count > 0)
                        {
                            Shared.AppTraceLogger.LogMessage(string.Format("QuickAttach: contacts {0}, htype {1}, makePrivate {2}, displayDate {3}, endDate {4}, regarding {5}, details {6}",
                                contacts.Count, htype.Name, makePrivate, hdate, enddate, sRegarding, sDetails));

                            // The two CreateHistory overloads are chosen by whether an attachment
                            // exists; the one without an attachment takes an extra null argument.
                            if (msgAttach == null)
                                history = hMgr.CreateHistory(contacts, null, Guid.Empty, htype, makePrivate, hdate, enddate, sRegarding, sDetails);
                            else
                                history = hMgr.CreateHistory(contacts, Guid.Empty, htype, makePrivate, hdate, enddate, sRegarding, sDetails, msgAttach);
                        }
                        else
                        {
                            Shared.AppTraceLogger.LogMessage("No QuickAttachLings");
                        }

                        // A SelectedEmailCount of 0 ends a quick-attach run. The summary shows
                        // everything gathered since the last reset, and only then is the state
                        // cleared, so clearing first would show an empty dialog.
                        if (v == 0)
                        {
                            DisplayQuickAttachResults();
                            theLost = theFound = 0;
                            matchedEmailsToContacts.Clear();
                            unmatchedEmails.Clear();
                        }
                    }
                    else
                    {
                        Shared.AppTraceLogger.LogMessage("!IsQuickAttach");
                        List<Guid> lAttachContacts = null;

                        // An explicit list of contact IDs takes precedence over matching by email
                        // address.
                        object obj = baggie.HistoryBag["AttachContacts"];
                        if (obj != null)
                            lAttachContacts = obj as List<Guid>;

                        if (lAttachContacts != null && lAttachContacts.Count > 0)
                        {
                            Shared.AppTraceLogger.LogMessage("have AttachContacts");
                            contacts = cMgr.GetContactsByID(null, lAttachContacts.ToArray());
                        }
                        else
                        {
                            Shared.AppTraceLogger.LogMessage(string.Format("Sender/RecipientEmailAddresses({0})", sendByYou));
                            // With RecordToSender, only the Sender address is looked up; otherwise
                            // every recipient is. Sender is read with "as string", so a non-string
                            // value adds a null entry.
                            List<string> catchers = new List<string>();
                            if (sendByYou)
                            {
                                catchers.Add(baggie.HistoryBag["Sender"] as string);
                                Shared.AppTraceLogger.LogMessage("Sender");
                            }
                            else
                            {
                                catchers = baggie.HistoryBag["RecipientEmailAddresses"] as List<string>;
                                Shared.AppTraceLogger.LogMessage("RecipientEmailAddresses");
                            }

                            if (catchers == null)
                            {
                                Shared.AppTraceLogger.LogMessage("No Sender/RecipientEmailAddresses");
                            }
                            else
                            {
                                List<Guid> allContacts = new List<Guid>();

                                foreach (string c in catchers)
                                {
                                    Guid[] cids = cMgr.GetContactsByEmailAddress(c);
                                    Shared.AppTraceLogger.LogMessage(string.Format("catcher: {0}, cid: {1}", c, string.Join(",", cids)));
                                    // Addresses with no matching contact are recorded for the
                                    // prompt only when matching recipients. An unmatched sender is
                                    // skipped silently.
                                    if (cids != null && cids.Length > 0)  // got existing contacts
                                        allContacts.AddRange(cids);
                                    else
                                    {
                                        if (!sendByYou)
                                        {
                                            dynamic lost = new ExpandoObject();
                                            lost.HistoryDate = (DateTime) baggie.HistoryBag["DisplayDate"];
                                            lost.Subject = sRegarding;
                                            lost.Email = c;
                                            lost.EndDate = (DateTime) baggie.HistoryBag["EndDate"];
                                            lost.Details = sDetails;
                                            lost.HistoryType = htype;
                                            lost.MakePrivate = makePrivate;
                                            lost.Attachment = msgAttach;
                                            unmatchedEmails.Add(lost);
                                        }
                                    }
                                }

                                // All IDs found across every address are loaded in a single call.
                                contacts = cMgr.GetContactsByID(null, allContacts.ToArray());

                                foreach (Contact c in contacts)
                                {
                                    Shared.AppTraceLogger.LogMessage(string.Format("ID: {0}, ValidEmailAddress: {1}", c.ID, c.ValidEmailAddress));
                                }
                            }

                        }

                        // address book security and exlude user's copy of record for all addresses on AA
                        if (contacts != null && contacts.Count > 0)
                        {
                            // If users' email attachments are not allowed, records of
                            // ContactType.User are removed. The list is then reloaded from the
                            // remaining IDs.
                            if (!sfMgr.AllowUserEmailAttachments)   // entry ACL
                            {
                                Shared.AppTraceLogger.LogMessage("!AllowUserEmailAttachments");
                                List<Guid> nonUser = new List<Guid>();

                                for (int i = 0; i < contacts.Count; i++)
                                {
                                    if (contacts[i].ContactType != ContactType.User)
                                        nonUser.Add(contacts[i].ID);
                                }

                                contacts = cMgr.GetContactsByID(null, nonUser.ToArray());
                                foreach (Contact c in contacts)
                                {
                                    Shared.AppTraceLogger.LogMessage(string.Format("ID: {0}, ValidEmailAddress: {1}", c.ID, c.ValidEmailAddress));
                                }
                            }

                            if (excludeMyRecordAA)
                            {
                                Shared.AppTraceLogger.LogMessage("excludeMyRecordAA");
                                List<Guid> exclude = new List<Guid>();

                                for (int i = 0; i < contacts.Count; i++)
                                {
                                    if (af.CurrentUser.Contact.ID.CompareTo(contacts[i].ID) != 0)
                                        exclude.Add(contacts[i].ID);
                                }

                                // The list is replaced only when at least one other contact
                                // remains. So if the current user's record is the only match, it
                                // is kept and still receives the history.
                                if (exclude.Count > 0)
                                    contacts = cMgr.GetContactsByID(null, exclude.ToArray());

                                foreach (Contact c in contacts)
                                {
                                    Shared.AppTraceLogger.LogMessage(string.Format("ID: {0}, ValidEmailAddress: {1}", c.ID, c.ValidEmailAddress));
                                }
                            }
                        }
                        // execute history injection
                        Shared.AppTraceLogger.LogMessage("Commencing History Injection");
                        if (contacts == null || contacts.Count == 0)
                        {
                            Shared.AppTraceLogger.LogMessage("No Contacts => No History");
                        }
                        else
                        {
                            // This builds a single log line that lists every contact's ID and
                            // address, followed by the history settings.
                            string contactIDAndEmails = "contacts [";
                            foreach (Contact c in contacts)
                            {
                                contactIDAndEmails += string.Format("ID: {0}, ValidEmailAddress: {1},", c.ID, c.ValidEmailAddress);
                            }
                            contactIDAndEmails += string.Format("] htype {0}, makePrivate {1}, DisplayDate {2}, EndDate {3}, regarding {4}, details {5}",
                                htype.Name, makePrivate, (DateTime) baggie.HistoryBag["DisplayDate"], (DateTime) baggie.HistoryBag["EndDate"], sRegarding, sDetails);

                            Shared.AppTraceLogger.LogMessage(contactIDAndEmails);

                            Shared.AppTraceLogger.LogMessage(string.Format("CreateHistory: contacts {0}, htype {1}, makePrivate {2}, displayDate {3}, endDate {4}, regarding {5}, details {6}",
                                contacts, htype.Name, makePrivate, (DateTime)baggie.HistoryBag["DisplayDate"], (DateTime)baggie.HistoryBag["EndDate"], sRegarding, sDetails));

                            if (msgAttach == null)
                                history = hMgr.CreateHistory(contacts, null, Guid.Empty, htype, makePrivate, (DateTime) baggie.HistoryBag["DisplayDate"],
                                    (DateTime) baggie.HistoryBag["EndDate"], sRegarding, sDetails);
                            else
                            {
                                history = hMgr.CreateHistory(contacts, Guid.Empty, htype, makePrivate, (DateTime) baggie.HistoryBag["DisplayDate"],
                                    (DateTime)baggie.HistoryBag["EndDate"], sRegarding, sDetails, msgAttach);
                                // Once the attachment has been created, the message file is
                                // removed. A failure to delete it is only logged, so the history
                                // still counts as created.
                                try
                                {
                                    if (File.Exists(msgFile))   // remove file when done
                                        File.Delete(msgFile);
                                }
                                catch (Exception)
                                {
                                    Shared.AppTraceLogger.LogMessage("Problem Deleting File: " + msgFile, Shared.LogLevel.ERROR);
                                }
                            }

                        }
                        // unmatchedEmails may still hold entries from earlier events in the same
                        // run when SelectedEmailCount is not -1, so the prompt can list them
                        // again.
                        if (unmatchedEmails != null && unmatchedEmails.Count > 0)
                        {
                            Shared.AppTraceLogger.LogMessage("unmatchedEmails");
                            // Convert.ToBoolean returns false for a null bag value, so a missing
                            // setting means no prompt.
                            if (Convert.ToBoolean(baggie.HistoryBag["NotifyOfUnmatched"]) == true)
                                PromptAboutNonActContacts(unmatchedEmails);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Shared.AppTraceLogger.LogMessage("There was a problem with History Injection: " + x.Message, Shared.LogLevel.CRITICAL);
            }
            finally
            {
                // This also removes the file on paths that never attached it, such as format
                // options 0 and 1 or an exception.
                if (File.Exists(msgFile))   // just in case not removed  earlier
                    File.Delete(msgFile);
                
                // Standalone events (-1) leave no state behind for the next event.
                if (v == -1)
                {
                    theFound = theLost = 0;
                    matchedEmailsToContacts.Clear();
                    unmatchedEmails.Clear();
                }
                // Logoff happens only after any dialog shown above has closed, since those dialogs
                // are modal and receive the same logged-on framework.
                if (af != null && af.IsLoggedOn)
                    af.LogOff();
                // A null history covers several cases, including skipped creation, no resolved
                // contacts and exceptions, and all of them are logged with the same failure text.
                Shared.AppTraceLogger.LogMessage(history != null ?
                     "History Successfully Created" : "There was a problem creating the history. History not created.");
            }
        }

        /// <summary>
        /// Resolves the contacts for a quick-attach history using the framework in af, which must
        /// already be logged on. Returns null when nothing resolves. Each call adds at most 1 to
        /// either theFound or theLost, so these count messages, not addresses.
        /// </summary>
        private ContactList AssembleQuickAttachLings(EmailHistoryContactType qaType, bool excludeMyRecord, bool createMissingContacts,
            string sender, List<string> recipients, string subject, string details, DateTime dDate, DateTime eDate,
            HistoryType htype, bool makePrivate, Attachment msgAttach)
        {
            ContactManager cMgr = af.Contacts;
            ContactList contacts = null;
            List<Guid> cids = new List<Guid>();

            // All three recipient-based types are handled identically. Unspecified, and any other
            // value, uses the sender alone.
            switch (qaType)
            {
                case EmailHistoryContactType.AllContacts:
                case EmailHistoryContactType.RecipientsOnly:
                case EmailHistoryContactType.SenderAndRecipients:
                    // The sender is appended to the caller's own list. The bag's
                    // RecipientEmailAddresses list therefore also gains the sender after this
                    // call.
                    recipients.Add(sender);

                    List<Guid> qaContacts = new List<Guid>();
                    foreach (string recipient in recipients)
                    {
                        // The same cids list is reused for each address, so it is cleared first to
                        // avoid carrying IDs over from the previous address.
                        cids.Clear();
                        cids.AddRange(cMgr.GetContactsByEmailAddress(recipient));

                        if (cids != null && cids.Count > 0) // got existing contacts
                            qaContacts.AddRange(cids);
                        else
                        {
                            // A missing address either becomes a new contact or is recorded in
                            // unmatchedEmails as the plain address string. Example: a matches
                            // nothing and b matches one contact; without CreateMissingContacts,
                            // "a" is recorded and b's ID is kept.
                            if (createMissingContacts)
                            {
                                Guid cid = CreateContact(recipient);
                                qaContacts.Add(cid);
                            }
                            else
                            {
                                unmatchedEmails.Add(recipient);
                            }
                        }
                    }

                    // A message counts as lost only when no address at all resolved to a contact.
                    if (qaContacts.Count == 0)
                    {
                        theLost++;
                    }
                    else
                    {
                        // The current user's ID is removed after matching, so a message sent only
                        // to yourself can end with no contacts and is counted as neither found nor
                        // lost.
                        if (excludeMyRecord)
                        {
                            qaContacts.RemoveAll(item => item.Equals(af.CurrentUser.Contact.ID));
                        }

                        contacts = cMgr.GetContactsByID(null, qaContacts.ToArray());

                        // Each resolved contact adds one address and full-name pair to the list
                        // shown in the quick-attach summary.
                        if (contacts != null && contacts.Count > 0)
                        {
                            theFound++;
                            for (int i = 0; i < contacts.Count; i++)
                            {
                                matchedEmailsToContacts.Add(new KeyValuePair<string, string>(contacts[i].ValidEmailAddress, contacts[i].FullName));
                            }
                        }
                    }
                    break;

                case EmailHistoryContactType.Unspecified:
                default:
                    // An empty sender leaves contacts null and changes neither counter.
                    if (sender != string.Empty)  
                    {
                        cids.Clear();
                        cids.AddRange(cMgr.GetContactsByEmailAddress(sender));
                        // The sender is used if it already matches a contact, or if missing
                        // contacts may be created; otherwise the message is counted as lost.
                        if (cids.Count > 0 || (cids.Count == 0 & createMissingContacts))
                        {
                            if ((cids.Count == 0) & createMissingContacts)
                            {
                                Guid cid = CreateContact(sender);
                                cids.Add(cid);
                            }

                            if (excludeMyRecord)
                            {
                                cids.RemoveAll(item => item.Equals(af.CurrentUser.Contact.ID));
                            }

                            contacts = cMgr.GetContactsByID(null, cids.ToArray());

                            if (contacts != null && contacts.Count > 0)
                            {
                                theFound++;
                                for (int i = 0; i < contacts.Count; i++)
                                {
                                    matchedEmailsToContacts.Add(new KeyValuePair<string, string>(contacts[i].ValidEmailAddress, contacts[i].FullName));
                                }
                            }
                        }
                        else
                        {
                            // Unlike the recipient branch, the lost sender is stored with its full
                            // history details, the same shape as on the automatic path.
                            theLost++;

                            dynamic lost = new ExpandoObject();
                            lost.HistoryDate = dDate;
                            lost.Subject = subject;
                            lost.Email = sender;
                            lost.EndDate = eDate;
                            lost.Details = details;
                            lost.HistoryType = htype;
                            lost.MakePrivate = makePrivate;
                            lost.Attachment = msgAttach;
                            unmatchedEmails.Add(lost);
                        }
                    }
                    break;
            }
            return contacts;
        }


        /// <summary>
        /// Creates and saves a minimal contact for an address and returns its new ID. Any failure
        /// is logged and rethrown, which aborts the current InjectHistory event.
        /// </summary>
        private Guid CreateContact(string contactEmail)
        {
            Guid cid = Guid.Empty;
            try
            {
                ContactManager cmgr = af.Contacts;
                Contact c = cmgr.CreateContact();

                // The user's new-contact access preference is read, defaulting to "Public". Only
                // "private", in any letter case, gives Private access; every other value gives
                // Public.
                string access = af.Preferences.UserPreferences.GetStringValue("Startup/Contact/NewContact/Access", "Public");
                c.AccessType = (access.ToLower().Equals("private") ? AccessType.Private : AccessType.Public);

                // With no name available, the email address is used as the contact's full name.
                c.FullName = contactEmail;
                
                ContactFieldDescriptor business_email_df = cmgr.GetContactFieldDescriptor("TBL_CONTACT.BUSINESS_EMAIL", true);
                // If the business email field rejects the value, that error is ignored. The
                // contact is still saved, just without the address.
                try
                {
                    business_email_df.SetValue(c, contactEmail);
                }
                catch (MutableEntityMetaDataArgumentException)
                {
                }
                // The ID is read only after Update has saved the contact.
                c.Update();
                cid = c.ID;
            }
            catch (Exception x)
            {
                Shared.AppTraceLogger.LogMessage("CreateContact Exception: " + x.Message, Shared.LogLevel.ERROR);
                throw x;
            }

            return cid;
        }

        /// <summary>
        /// Shows the unmatched-address dialog modally, so the calling event handler waits until the
        /// user closes it. Nothing is shown if the list or the framework is null.
        /// </summary>
        private void PromptAboutNonActContacts(List<object> lostones)
        {
            if (lostones != null)
            {
                if (af != null) 
                {
                    AutoAttachSummaryDialog _dialog = new AutoAttachSummaryDialog(af);
                    _dialog.unmatchedListBox.ItemsSource = lostones;
                    _dialog.IsEnabled = true;
                    _dialog.ShowDialog();
                }
            }
        }
        #endregion

        /// <summary>
        /// Maps the bag's HistoryType value to a history type, with Note as the fallback.
        /// Convert.ToInt32 gives 0 for null, which falls to Note; a non-numeric string throws.
        /// </summary>
        internal static HistoryType SurfaceHistoryType(object baggedItem)
        {
            HistoryType htype = new HistoryType(SystemHistoryType.Note);
   
            int ht = Convert.ToInt32(baggedItem);
            switch (ht)
            {
                case 1:
                    htype = new HistoryType(SystemHistoryType.GeneralEmail);
                    break;

                case 2:
                    htype = new HistoryType(SystemHistoryType.FutureEmail);
                    break;

                default:
                    break;
            }
            return htype;
        }

        /// <summary>
        /// Deactivate Add-Ins
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            try
            {
                Shared.AppTraceLogger.LogMessage("Shutdown");
                // Disconnects only when Startup managed to create the connection object.
                if (_myConnect != null)
                {
                    Array custom1 = null;
                    _myConnect.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom1);
                }
            }
            catch (Exception x)
            {
                Shared.AppTraceLogger.LogMessage("Shutdown Exception: " + x.Message, Shared.LogLevel.ERROR);
            }
        }

        #region VSTO GENERATED CODE

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            // FinishInitialization in the designer part calls this before OnStartup, so both
            // handlers are attached before Startup can fire.
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }
        #endregion

        private string Decrypt(string hexString2Decrypt)
        {
            Shared.AppTraceLogger.LogMessage("Decrypt");
            Act.Security.Cryptography.Security security = null;
            // InitDebugSession fills security through its ref argument, and that instance then
            // decrypts the password taken from the bag.
            DebugHelper.InitDebugSession(ref security);
            // The call below is the essential portion of this solution.  It is the simple call to decrypt the encrypted hex string password
            return security.Decrypt(hexString2Decrypt);
        }

        /// <summary>
        /// Shows the quick-attach summary modally, with matched pairs as the list source and the
        /// unmatched entries and framework passed to the dialog. It must run before the shared
        /// lists are cleared.
        /// </summary>
        private void DisplayQuickAttachResults()
        {
            QuickAttachSummaryDialog _dialog = new QuickAttachSummaryDialog(unmatchedEmails, af);
            _dialog.matchedListBox.ItemsSource = matchedEmailsToContacts;
            _dialog.IsEnabled = true;
            _dialog.ShowDialog();
        }
    }
    #endregion
}
