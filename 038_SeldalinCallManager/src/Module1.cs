/*
 * Connects the Act! host to the phone and texting features. Phone numbers in any written form
 * become a +digits dialling form and a shorter comparison form, and those forms are used to find
 * contacts and companies and to write call and text histories into Act!. Call-history windows sit
 * in a shared list under a lock, capped by closing the oldest untouched one, and a later call
 * event can reclaim a window by session id or by number. Dialing from a record leaves a
 * time-limited note keyed by the comparison form, which is handed out once when the call is
 * matched. Every number comparison goes through MatchableNumber, so both sides are reduced the
 * same way; the helpers share actapp, the phone field lists and the home calling code read from
 * settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.MutableEntities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Synchronization.Utils;
using Act.Shared.Collections;
using Act.UI;
using Act.UI.Core;

namespace Seldalin.CallManager
{
    internal static class Module1
    {
        /// <summary>
        /// Every Act! lookup, history and UI call in this module goes through this reference, so it
        /// must be assigned before any of those methods run.
        /// </summary>
        public static ActApplication actapp;
        public static ContactFieldDescriptor lastNameField;
        public static ContactFieldDescriptor titleField;
        public static ContactFieldDescriptor idStatusField;

        // ---------------------------------------------------------------
        // The contact phone fields a number is checked against when a call
        // or a dial is matched to a record.
        // ---------------------------------------------------------------
        public static List<ContactFieldDescriptor> phoneFields = new List<ContactFieldDescriptor>();

        // The company phone fields, used the same way.
        public static List<Act.Framework.Companies.CompanyFieldDescriptor> companyPhoneFields = new List<Act.Framework.Companies.CompanyFieldDescriptor>();

        // ---------------------------------------------------------------
        // Open call-history windows. Every window registers here, and once
        // MaxOpenHistoryWindows are open the oldest untouched one is closed
        // before a new one opens.
        // ---------------------------------------------------------------
        private const int MaxOpenHistoryWindows = 5;

        // How long a remembered dial from a record stays valid.
        private const int DialedFromRecordMinutes = 480;

        /// <summary>
        /// Shared by the register, unregister, adopt and close logic and used as their lock object;
        /// every read or change of it happens inside lock (historyWindows).
        /// </summary>
        private static readonly List<historyWindow> historyWindows = new List<historyWindow>();

        public static bool callMonitoring = true;

        // ---------------------------------------------------------------
        // Which record a number was last dialed from.
        // ---------------------------------------------------------------
        public class DialedFromRecord
        {
            /// <summary>
            /// Empty when the dial came from a company view, since only the company is known there.
            /// </summary>
            public Guid ContactId;
            /// <summary>
            /// Set from the company view, or from the contact's CompanyID when that can be read;
            /// Empty otherwise.
            /// </summary>
            public Guid CompanyId;
            /// <summary>
            /// Held in MatchableNumber form, so TakeDialedFromRecord can compare it directly with
            /// any later written form of the same number.
            /// </summary>
            public string PhoneKey;
            /// <summary>
            /// Stamped at creation; PruneDialedFromRecords drops the entry once it is more than
            /// DialedFromRecordMinutes (480, eight hours) old.
            /// </summary>
            public DateTime WhenUtc;

            /// <summary>
            /// The defaults give an entry tied to no record; RememberDialedFromRecord overrides
            /// PhoneKey and WhenUtc with an object initializer and then fills in the IDs.
            /// </summary>
            public DialedFromRecord()
            {
                ContactId = Guid.Empty;
                CompanyId = Guid.Empty;
                PhoneKey = "";
                WhenUtc = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Guarded by locking the list itself. Entries are appended in dial order and leave either
        /// by expiry or when TakeDialedFromRecord hands one out.
        /// </summary>
        private static readonly List<DialedFromRecord> dialedFromRecords = new List<DialedFromRecord>();

        /// <summary>
        /// Identifier of the texting entry in the Connected Menus bar; while it is empty
        /// RefreshTextMenuState leaves the menus alone.
        /// </summary>
        public static string textMessageMenuUrn = "";

        // ---------------------------------------------------------------
        // Enable the texting menu entry only while an access token is held.
        // ---------------------------------------------------------------
        public static void RefreshTextMenuState()
        {
            if (Operators.CompareString(textMessageMenuUrn, "", false) != 0)
            {
                try
                {
                    // The entry is looked up again on every call instead of being held; any
                    // exception from the lookup is caught below and ignored, leaving the entry as
                    // it was.
                    CommandBarControl commandBarControl = actapp.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[textMessageMenuUrn];
                    // Enabled exactly when TokenStore.AccessToken is non-empty, so this must run
                    // again whenever the token changes for the menu to follow.
                    if (commandBarControl != null)
                        commandBarControl.Enabled = Operators.CompareString(TokenStore.AccessToken, "", false) != 0;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
        }

        // ---------------------------------------------------------------
        // Close the oldest untouched history window once the limit is
        // reached. A window that has been used is never closed.
        // ---------------------------------------------------------------
        private static void CloseForgottenHistoryWindows()
        {
            // Pruning first keeps disposed windows from counting toward the limit. Example: five
            // windows registered, index 0 used and index 1 untouched; index 1 is closed, the count
            // drops to four and the loop ends. If every window has been used, the loop breaks and
            // the list can grow past MaxOpenHistoryWindows.
            lock (historyWindows)
            {
                PruneHistoryWindows();
                while (historyWindows.Count >= MaxOpenHistoryWindows)
                {
                    historyWindow victim = null;
                    // Scanned in registration order, so the earliest-registered untouched window
                    // is the one closed.
                    foreach (historyWindow win in historyWindows)
                    {
                        if (win.IsUntouched())
                        {
                            victim = win;
                            break;
                        }
                    }
                    if (victim == null)
                        break;
                    // Removed from the list before Close. The lock is a re-entrant Monitor, so
                    // anything Close triggers on this thread that locks historyWindows again does
                    // not block.
                    historyWindows.Remove(victim);
                    try { victim.Close(); }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }
        }

        /// <summary>
        /// Prunes before adding, so disposed windows never pile up in the list.
        /// </summary>
        public static void RegisterHistoryWindow(historyWindow win)
        {
            lock (historyWindows)
            {
                PruneHistoryWindows();
                historyWindows.Add(win);
            }
        }

        /// <summary>
        /// Removing a window that is not in the list does nothing; the prune afterwards also clears
        /// any other disposed windows.
        /// </summary>
        public static void UnregisterHistoryWindow(historyWindow win)
        {
            lock (historyWindows)
            {
                historyWindows.Remove(win);
                PruneHistoryWindows();
            }
        }

        /// <summary>
        /// Counts only live windows because disposed ones are pruned first. CascadeHistoryWindow
        /// relies on this count including the window just registered.
        /// </summary>
        public static int OpenHistoryWindowCount()
        {
            lock (historyWindows)
            {
                PruneHistoryWindows();
                return historyWindows.Count;
            }
        }

        // ---------------------------------------------------------------
        // The window for this call: either one already opened for this
        // session, or an untouched window for the same number that has no
        // session yet and was opened within the last few minutes. Adopting
        // claims that window for the call.
        // ---------------------------------------------------------------
        public static historyWindow FindOrAdoptHistoryWindow(string sessionId, string phoneNumber)
        {
            // Null inputs become empty, so the comparisons below never see null. The number is
            // reduced with MatchableNumber because createCallHistory stores each window's phoneKey
            // in that same form.
            string sid = sessionId ?? "";
            string wanted = MatchableNumber(phoneNumber ?? "");
            lock (historyWindows)
            {
                PruneHistoryWindows();
                if (Operators.CompareString(sid, "", false) != 0)
                {
                    // Searched newest-first, so if two windows carry the same session id, the most
                    // recently registered one is returned.
                    for (int i = historyWindows.Count - 1; i >= 0; i--)
                    {
                        if (Operators.CompareString(historyWindows[i].sessionId, sid, false) == 0)
                            return historyWindows[i];
                    }
                }
                if (Operators.CompareString(wanted, "", false) != 0)
                {
                    // Only windows without a session can be adopted, scanned oldest-first. Setting
                    // sessionId claims the window, so an event for another session will not take
                    // it. When sid is empty, the window stays unclaimed and can still be adopted
                    // again.
                    for (int i = 0; i <= historyWindows.Count - 1; i++)
                    {
                        historyWindow win = historyWindows[i];
                        if (Operators.CompareString(win.sessionId, "", false) == 0
                            && Operators.CompareString(win.phoneKey, wanted, false) == 0
                            && (DateTime.UtcNow - win.openedUtc).TotalMinutes < MaxOpenHistoryWindows)
                        {
                            win.sessionId = sid;
                            return win;
                        }
                    }
                }
                // Null means there was neither a session match nor an adoptable window.
                return null;
            }
        }

        /// <summary>
        /// Must be called while historyWindows is locked. It walks backwards so that RemoveAt does
        /// not shift entries still to be checked.
        /// </summary>
        private static void PruneHistoryWindows()
        {
            // sweeps out any window that has been closed or disposed
            for (int i = historyWindows.Count - 1; i >= 0; i--)
            {
                if (historyWindows[i] == null || historyWindows[i].IsDisposed)
                    historyWindows.RemoveAt(i);
            }
        }

        public static void markToSync(string path)
        {
            // Adds the file to the synchronization logs as an added file of type Other.
            actapp.ActFramework.SynchronizationManager.AddFileToSyncLogs(path, SupplementalFileType.Other, SyncOperationType.Add);
        }

        // ---------------------------------------------------------------
        // The SMS history type that exists in this database: the
        // language's own name first, then the older "SMS Sent" /
        // "SMS Received" name for the same direction. Returns "" when
        // neither exists.
        // ---------------------------------------------------------------
        public static string ExistingSmsType(string wanted)
        {
            // v1Name is the older name for the same direction. It stays empty for any wanted value
            // that is neither the language's sent type nor its received type, so in that case only
            // wanted itself is tried.
            string v1Name = "";
            if (string.Equals(wanted, Language.ActTypeSmsSent(), StringComparison.OrdinalIgnoreCase))
                v1Name = "SMS Sent";
            else if (string.Equals(wanted, Language.ActTypeSmsReceived(), StringComparison.OrdinalIgnoreCase))
                v1Name = "SMS Received";
            // When the language's own name already is the older name, the second candidate is
            // cleared so the same type is not looked up twice.
            if (string.Equals(v1Name, wanted, StringComparison.OrdinalIgnoreCase))
                v1Name = "";
            string[] candidates = new string[] { wanted, v1Name, };
            foreach (string candidate in candidates)
            {
                if (Operators.CompareString(candidate, "", false) != 0)
                {
                    try
                    {
                        // The first candidate Act! knows wins, so the language's name takes
                        // priority over the older one. A lookup that throws counts as not found,
                        // and the next candidate is tried.
                        if (actapp.ActFramework.Histories.GetHistoryType(candidate) != null)
                            return candidate;
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            return "";
        }

        // ---------------------------------------------------------------
        // One outbound text, as an Act! history on the contact and its
        // companies, with the number it went to in the subject.
        // ---------------------------------------------------------------
        public static void createTextSentHistory(Contact contacts, string message, string phoneNumber = "")
        {
            try
            {
                // Formatted only for display in the subject; an empty result picks the subject
                // variant without a number.
                string shownNumber = API.FormatPhoneNumberNicely(phoneNumber);
                // Resolved against this database on every call, so a database that only has the
                // older SMS type still gets an SMS history.
                string historyTypeToUse = ExistingSmsType(Language.ActTypeSmsSent());
                string details;
                if (Operators.CompareString(historyTypeToUse, "", false) == 0)
                {
                    // no SMS history type in this database: fall back to a
                    // completed to-do and say in the subject that it was an SMS
                    historyTypeToUse = Language.ActTypeTodoDone();
                    details = Operators.CompareString(shownNumber, "", false) == 0
                        ? Language.T("HistorySmsSentPlain", "SMS sent")
                        : Language.T("HistorySmsSentTo", "SMS sent to: {0}", shownNumber);
                }
                else
                {
                    details = Operators.CompareString(shownNumber, "", false) == 0
                        ? Language.T("HistorySmsSentNoNumber", "SMS Sent")
                        : Language.T("HistorySubjectTo", "To: {0}", shownNumber);
                }
                // Act! histories take lists, so the single contact is wrapped. The companies it
                // belongs to go on the same history, or none when it has no company.
                ContactList contactList = actapp.ActFramework.Contacts.GetContactAsContactList(contacts);
                CompanyList companies = LookupCompaniesFromContacts(contactList);
                CreateActHistory(contactList, companies, DateAndTime.Now, DateAndTime.Now,
                    historyTypeToUse,
                    details,
                    message.Replace("\\n", "\r\n"));
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller never sees an exception from
                // here.
                ProjectData.SetProjectError(ex);
                ErrorLog.LogError("Sent text history failed", ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Opens a history window for the call instead of writing the history directly; the window
        /// holds the contacts, companies, times and ids. Any exception, including one from a null
        /// direction or timing, is logged and swallowed.
        /// </summary>
        public static void createCallHistory(ContactList contacts, CompanyList companies, string direction, string timing, DateTime starttime, DateTime endtime, string attachment = null, string details = "", string sessionId = "", string recordingId = "", string phoneKey = "", string callerNumber = "")
        {
            try
            {
                var window = new historyWindow();
                window.contacts = contacts;
                window.companies = companies;
                window.starttime = starttime;
                window.endtime = endtime;
                window.details = details;
                window.sessionId = sessionId ?? "";
                window.recordingId = recordingId ?? "";
                // Stored in MatchableNumber form so FindOrAdoptHistoryWindow can compare it with a
                // later event's number.
                window.phoneKey = MatchableNumber(phoneKey ?? "");
                // Compared after ToLower, so "Outbound" and "OUTBOUND" both count; any other
                // direction value is treated as incoming.
                if (Operators.CompareString(direction.ToLower(), "outbound", false) == 0)
                {
                    window.isOutgoingCall = true;
                }
                else
                {
                    window.isOutgoingCall = false;
                }
                // Likewise, only "start" in any case marks the start of a call; every other timing
                // value sets isStartOfCall to false.
                if (Operators.CompareString(timing.ToLower(), "start", false) == 0)
                {
                    window.isStartOfCall = true;
                }
                else
                {
                    window.isStartOfCall = false;
                }
                // Title the window with who it is about, so several open at
                // once can be told apart.
                string caption = API.FormatPhoneNumberNicely(Operators.CompareString(callerNumber, "", false) != 0 ? callerNumber : phoneKey);
                if (contacts != null && contacts.Count == 1)
                    caption = contacts[0].FullName;
                if (Operators.CompareString(caption, "", false) != 0)
                    window.Text = Language.T("HistoryWindowTitle", "Call History - {0}", caption);

                // Runs before the new window is registered, because that window is itself
                // untouched and would otherwise be a candidate for closing.
                CloseForgottenHistoryWindows();
                RegisterHistoryWindow(window);
                // Shown modeless with the Act! application as owner, then moved.
                // CascadeHistoryWindow reads the live window count, which now includes this
                // window.
                window.Show(actapp);
                CascadeHistoryWindow(window);

                // Started last, once the window is registered and on screen.
                window.BeginRecordingDownload();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ErrorLog.LogError("Could not open the call history window", ex);
                ProjectData.ClearProjectError();
            }
        }

        // Nudge each new window diagonally so several open windows read as
        // a cascade instead of sitting on top of each other.
        private static void CascadeHistoryWindow(historyWindow win)
        {
            try
            {
                // The count includes this window, so a lone window gets shown = 0 and stays where
                // it opened. Example: as the third live window, shown = 2 and step = 56 pixels
                // right and down; the seventh gets shown = 6 and step = 0, so the cascade starts
                // over.
                int shown = OpenHistoryWindowCount() - 1;
                if (shown <= 0)
                    return;
                int step = 28 * (shown % 6);
                Rectangle work = Screen.FromControl(win).WorkingArea;
                // Each coordinate is capped at the working area's far edge minus the window size,
                // so the nudge cannot push the window past the right or bottom of that screen. A
                // window larger than the area is capped at the area's left or top.
                win.Location = new Point(
                    Math.Min(win.Left + step, Math.Max(work.Left, work.Right - win.Width)),
                    Math.Min(win.Top + step, Math.Max(work.Top, work.Bottom - win.Height)));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// ActField is a field display name. In a company detail view it is read from the current
        /// company, otherwise from the current contact. A missing field gives an empty number,
        /// which the text window receives as is.
        /// </summary>
        public static void sendText(string ActField)
        {
            // Only connected users can text.
            if (Operators.CompareString(TokenStore.AccessToken, "", false) != 0)
            {
                // text either a company or contact phone
                if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0)
                {
                    var Company3 = actapp.ApplicationState.CurrentCompany;
                    // The dialog is modal and is disposed by the using block once it closes.
                    using (var sendTextWindow = new textMessageWindow(Conversions.ToString(GetValueCompany(Company3, ActField)), (Contact)null, Company3))
                        _ = sendTextWindow.ShowDialog();
                }
                else
                {
                    var Contacts3 = actapp.ApplicationState.CurrentContact;
                    using (var sendTextWindow = new textMessageWindow(Conversions.ToString(GetValue(Contacts3, ActField)), Contacts3, null))
                        _ = sendTextWindow.ShowDialog();
                }
            }
            else
            {
                // Without an access token nothing is sent, and the user is only told to connect.
                MessageBox.Show(Language.T("MsgNotConnected", "You are currently not connected to RingCentral. Please connect to your account and then try again."), "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // ---------------------------------------------------------------
        // Whether a contact is an Act! user's own record.
        // ---------------------------------------------------------------
        public static bool IsUserContact(Contact c)
        {
            // Null, and any exception from reading IsUser, both count as not a user, so callers
            // never have to guard this.
            if (c is null)
                return false;
            try
            {
                return c.IsUser;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                bool unresolvedUser = false;
                ProjectData.ClearProjectError();
                return unresolvedUser;
            }
        }

        // The contacts without any Act! user records. When none are user
        // records the list is returned as it is.
        public static ContactList WithoutUserContacts(ContactList contacts)
        {
            // Null in gives null out.
            if (contacts is null)
                return null;
            var keep = new List<Guid>();
            int stripped = 0;
            foreach (Contact c in contacts)
            {
                if (IsUserContact(c))
                {
                    stripped += 1;
                    continue;
                }
                keep.Add(c.ID);
            }
            // The same list object comes back when nothing was removed, which avoids a refetch.
            // Otherwise a new list is fetched from the kept IDs.
            if (stripped == 0)
                return contacts;
            return actapp.ActFramework.Contacts.GetContactsByID(null, keep.ToArray());
        }

        // ---------------------------------------------------------------
        // Remember which record the number was dialed from, if the current
        // contact or company actually holds that number.
        // ---------------------------------------------------------------
        public static void RememberDialedFromRecord(string phoneNumber)
        {
            try
            {
                // Numbers that reduce to nothing are ignored. The key is the MatchableNumber form
                // used by every other comparison here.
                string pk = MatchableNumber(phoneNumber);
                if (Operators.CompareString(pk, "", false) == 0)
                    return;
                var rec = new DialedFromRecord { PhoneKey = pk, WhenUtc = DateTime.UtcNow };
                // The view decides which record is checked; outside a company detail view it is
                // the current contact.
                if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0) // Company Window
                {
                    var Company3 = actapp.ApplicationState.CurrentCompany;
                    // Nothing is remembered unless the record actually holds the number, so a
                    // number dialed from an unrelated record leaves no entry.
                    if (Company3 is null || !CompanyHasPhone(Company3, pk))
                        return;
                    rec.CompanyId = Company3.ID;
                }
                else
                {
                    var Contacts3 = actapp.ApplicationState.CurrentContact;
                    if (Contacts3 is null || !ContactHasPhone(Contacts3, pk))
                        return;
                    rec.ContactId = Contacts3.ID;
                    // A contact whose CompanyID cannot be read is still remembered, with CompanyId
                    // left Empty.
                    try { rec.CompanyId = Contacts3.CompanyID; }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
                lock (dialedFromRecords)
                {
                    // Expired entries are dropped before each add. Entries for the same number are
                    // kept side by side, not merged.
                    PruneDialedFromRecords();
                    dialedFromRecords.Add(rec);
                }
            }
            catch (Exception ex)
            {
                // Any failure just means the dial is not remembered.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        // ---------------------------------------------------------------
        // The remembered record that goes with a number, removed from the
        // list; null when the number was not dialed from a record.
        // ---------------------------------------------------------------
        public static DialedFromRecord TakeDialedFromRecord(string phoneNumber)
        {
            try
            {
                // Same reduction as RememberDialedFromRecord, so on a home-code-1 machine "+1 555
                // 123 4567" finds an entry stored from "(555) 123-4567".
                string pk = MatchableNumber(phoneNumber);
                if (Operators.CompareString(pk, "", false) == 0)
                    return null;
                lock (dialedFromRecords)
                {
                    PruneDialedFromRecords();
                    // Scanned from the front, so when several entries share a number the oldest is
                    // handed out first. Removing it means each remembered dial is used at most
                    // once.
                    for (int i = 0; i <= dialedFromRecords.Count - 1; i += 1)
                    {
                        if (Operators.CompareString(dialedFromRecords[i].PhoneKey, pk, false) == 0)
                        {
                            DialedFromRecord rec = dialedFromRecords[i];
                            dialedFromRecords.RemoveAt(i);
                            return rec;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return null;
        }

        /// <summary>
        /// Caller must hold the dialedFromRecords lock; walking backwards keeps RemoveAt from
        /// skipping entries. An entry exactly 480 minutes old is kept.
        /// </summary>
        private static void PruneDialedFromRecords()
        {
            for (int i = dialedFromRecords.Count - 1; i >= 0; i -= 1)
            {
                if ((DateTime.UtcNow - dialedFromRecords[i].WhenUtc).TotalMinutes > DialedFromRecordMinutes)
                    dialedFromRecords.RemoveAt(i);
            }
        }

        // Whether any of the contact's phone fields holds this number.
        private static bool ContactHasPhone(Contact c, string normalizedPhone)
        {
            // Each stored value is reduced with MatchableNumber before comparing, so formatting
            // differences in the record do not matter. Non-string and blank values are skipped,
            // and a field that throws is skipped without ending the search.
            foreach (var f in phoneFields)
            {
                try
                {
                    if (f.GetValue(c) is string val && !string.IsNullOrWhiteSpace(val))
                    {
                        if (Operators.CompareString(MatchableNumber(val), normalizedPhone, false) == 0)
                            return true;
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            return false;
        }

        private static bool CompanyHasPhone(Act.Framework.Companies.Company comp, string normalizedPhone)
        {
            // Same check as ContactHasPhone, over the company phone fields.
            foreach (var f in companyPhoneFields)
            {
                try
                {
                    if (f.GetValue(comp) is string val && !string.IsNullOrWhiteSpace(val))
                    {
                        if (Operators.CompareString(MatchableNumber(val), normalizedPhone, false) == 0)
                            return true;
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            return false;
        }

        // ---------------------------------------------------------------
        // Only numbers with at least seven digits that don't look like an
        // extension are looked up.
        // ---------------------------------------------------------------
        public static bool IsLookupablePhone(string number)
        {
            // Example: "1234" is treated as an extension and rejected. "555-1234" has a dash, so
            // it is not an extension, and its seven digits pass.
            if (string.IsNullOrWhiteSpace(number))
                return false;
            if (LooksLikeExtension(number))
                return false;
            int digits = 0;
            foreach (char ch in number)
            {
                if (char.IsDigit(ch))
                    digits += 1;
            }
            return digits >= 7;
        }

        public static bool LooksLikeExtension(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                return false;
            // Trimmed first, so " 201 " counts as an extension; a leading "+" always marks a full
            // number.
            string s = number.Trim();
            if (s.StartsWith("+"))
                return false;
            // an extension is at most six characters, all digits
            if (s.Length > 6)
                return false;
            // Any separator, as in "20-1", means it is not an extension.
            foreach (char ch in s)
            {
                if (!char.IsDigit(ch))
                    return false;
            }
            return true;
        }

        // ---------------------------------------------------------------
        // One exact lookup per phone field; every contact found in any of
        // them is returned once.
        // ---------------------------------------------------------------
        public static ContactList LookupContactsByPhone(string matchableNumber)
        {
            // Expects a number already in MatchableNumber form, since the lookups compare exactly.
            // It is checked again with IsLookupablePhone, so extensions and short numbers never
            // reach the database.
            if (string.IsNullOrWhiteSpace(matchableNumber))
                return null;
            if (!IsLookupablePhone(matchableNumber))
                return null;
            var found = new List<Contact>();
            try
            {
                foreach (ContactFieldDescriptor field in phoneFields)
                {
                    try
                    {
                        // An exact match on one field. A field whose lookup throws is skipped, and
                        // the other fields are still searched.
                        ContactList contacts = actapp.ActFramework.Lookups.LookupContactsReplace((object)matchableNumber, Act.Framework.Lookups.OperatorEnum.Equal, (MutableEntityFieldDescriptor)field, true, true).GetContacts(null);
                        if (contacts != null && contacts.Count > 0)
                        {
                            foreach (Contact c in contacts)
                            {
                                // De-duplicated by ID, so a contact with the number in two phone
                                // fields appears once.
                                if (!found.Any((Contact x) => x.ID == c.ID))
                                    found.Add(c);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            // Null, not an empty list, when nothing matched.
            if (found.Count == 0)
                return null;
            // The collected contacts are fetched again by ID as one ContactList.
            return actapp.ActFramework.Contacts.GetContactsByID(null, found.Select((Contact c) => c.ID).ToArray());
        }

        // The company name all the contacts share, "" if they differ or
        // have none.
        public static string SharedCompanyName(ContactList contacts)
        {
            try
            {
                if (contacts is null || contacts.Count == 0)
                    return "";
                // The first contact's trimmed name is the reference and is also what is returned.
                // Example: "Example Co" first and " example co " second give "Example Co".
                string first = (contacts[0].Company ?? "").Trim();
                if (Operators.CompareString(first, "", false) == 0)
                    return "";
                foreach (Contact c in contacts)
                {
                    if (!string.Equals((c.Company ?? "").Trim(), first, StringComparison.OrdinalIgnoreCase))
                        return "";
                }
                return first;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return "";
        }

        // ---------------------------------------------------------------
        // The companies those contacts belong to.
        // ---------------------------------------------------------------
        public static CompanyList LookupCompaniesFromContacts(ContactList contacts)
        {
            if (contacts is null || contacts.Count == 0)
                return null;
            // A HashSet, so several contacts at one company yield that company once. Contacts with
            // an Empty or unreadable CompanyID add nothing.
            var ids = new HashSet<Guid>();
            try
            {
                foreach (Contact c in contacts)
                {
                    try
                    {
                        if (c.CompanyID != Guid.Empty)
                            ids.Add(c.CompanyID);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            // Null when no contact has a company; createTextSentHistory passes that on to
            // CreateActHistory as is.
            if (ids.Count == 0)
                return null;
            return actapp.ActFramework.Companies.GetCompaniesByID(null, ids.ToArray());
        }

        /// <summary>
        /// Keeps only digits, dropping "+", spaces, brackets and dashes; null or empty input gives
        /// "".
        /// </summary>
        public static string DigitsOf(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            var sb = new StringBuilder();
            foreach (char ch in text)
            {
                if (char.IsDigit(ch))
                    _ = sb.Append(ch);
            }
            return sb.ToString();
        }

        // Two-digit country calling codes; codes starting with 1 or 7 are
        // one digit, all others three.
        private static readonly string[] TwoDigitCallingCodes = new string[] { "20", "27", "30", "31", "32", "33", "34", "36", "39", "40", "41", "43", "44", "45", "46", "47", "48", "49", "51", "52", "53", "54", "55", "56", "57", "58", "60", "61", "62", "63", "64", "65", "66", "81", "82", "84", "86", "90", "91", "92", "93", "94", "95", "98" };

        /// <summary>
        /// Needs at least four digits. Example: digits "4412345" give "44" from the table,
        /// "3581234" give "358" because "35" is not in it, and "15551234567" gives "1".
        /// </summary>
        internal static string CallingCodeOf(string internationalNumber)
        {
            string digits = DigitsOf(internationalNumber);
            if (digits.Length < 4)
                return "";
            if (digits.StartsWith("1") || digits.StartsWith("7"))
                return digits.Substring(0, 1);
            if (TwoDigitCallingCodes.Contains(digits.Substring(0, 2)))
                return digits.Substring(0, 2);
            return digits.Substring(0, 3);
        }

        // The machine's own calling code, read from the direct number or
        // else the company number in the settings; '1' when neither has one.
        public static string HomeCallingCode()
        {
            // Settings are read on every call, so a changed direct or company number takes effect
            // at once.
            string code = CallingCodeOf(Seldalin.CallManager.My.MySettingsProperty.Settings.directNumber);
            if (Operators.CompareString(code, "", false) == 0)
                code = CallingCodeOf(Seldalin.CallManager.My.MySettingsProperty.Settings.companyNumber);
            if (Operators.CompareString(code, "", false) == 0)
                code = "1";
            return code;
        }

        // Strips a leading trunk zero off a national number and prefixes
        // the given calling code.
        private static string Internationalise(string callingCode, string national)
        {
            // For calling code 1 the national digits are kept whole. Example: code "44" with
            // "0123456789" gives "+44123456789", while code "39" keeps the zero and gives
            // "+390123456789".
            if (Operators.CompareString(national, "", false) == 0)
                return "";
            if ((Operators.CompareString(callingCode, "1", false) != 0))
            {
                // countries in KeepsItsLeadingZero keep the leading zero as
                // part of the number
                if (!KeepsItsLeadingZero.Contains(callingCode) && national.StartsWith("0"))
                    national = national.Substring(1);
            }
            return "+" + callingCode + national;
        }

        // ---------------------------------------------------------------
        // Calling codes whose numbers keep their leading zero.
        // ---------------------------------------------------------------
        private static readonly string[] KeepsItsLeadingZero = new string[] { "39" };

        // Removes a bracketed trunk zero such as "(0)" or the zero of
        // "(02)" in an international number.
        private static string WithoutBracketedTrunkZero(string text)
        {
            // Numbers under a code that keeps its leading zero are left untouched, because that
            // zero belongs to the number.
            if (KeepsItsLeadingZero.Contains(CallingCodeOf(text)))
                return text;
            // Each "(" is tried in turn, and an unclosed one stops the search.
            for (int open = text.IndexOf('('); open >= 0; open = text.IndexOf('(', open + 1))
            {
                int close = text.IndexOf(')', open + 1);
                if (close < 0)
                    break;
                string inside = text.Substring(open + 1, close - open - 1).Trim();
                // Example: "+44 (0)20 1234" becomes "+44 20 1234".
                if (Operators.CompareString(inside, "0", false) == 0)
                    return text.Remove(open, close - open + 1); // lone "(0)"
                if (inside.Length > 1 && inside.StartsWith("0"))
                {
                    // only in an international number; a national area code
                    // in brackets is left alone
                    if ((text.StartsWith("+") || text.StartsWith("00") || text.StartsWith("[")))
                        return text.Remove(text.IndexOf('0', open), 1);
                }
            }
            return text;
        }

        // ---------------------------------------------------------------
        // Any incoming shape to a plain +<digits> string: an E.164 prefix
        // wins, then a "[code]" prefix, then the 00/011/0011 international
        // dialling prefixes, then a number already carrying the machine's
        // own calling code, and finally the machine's own calling code is
        // put in front.
        // ---------------------------------------------------------------
        public static string DialableNumber(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
                return "";
            // The bracketed zero is removed before the digits are taken; otherwise "+44 (0)20 ..."
            // would keep a 0 after the calling code.
            string bare = WithoutBracketedTrunkZero(raw.Trim());
            if (bare.StartsWith("+"))
                return "+" + DigitsOf(bare);
            if (bare.StartsWith("["))
            {
                int close = bare.IndexOf(']');
                // Only one to three characters between "[" and "]" count as a code, so
                // "[49]0301234567" gives "+49301234567". Anything else falls through to the digit
                // rules below.
                if (close > 1 && close <= 4)
                {
                    string clipped = bare.Substring(1, close - 1);
                    if (clipped.All(char.IsDigit))
                        return Internationalise(clipped, DigitsOf(bare.Substring(close + 1)));
                }
            }
            string digits = DigitsOf(bare);
            if (Operators.CompareString(digits, "", false) == 0)
                return "";
            string home = HomeCallingCode();
            // Checked before the general "00" rule, which would otherwise turn "0011" into "+11".
            // Numbers with fewer than 12 digits skip this rule.
            if (Operators.CompareString(home, "61", false) == 0 && digits.StartsWith("0011") && digits.Length >= 12)
                return "+" + digits.Substring(4);

            if (digits.StartsWith("00"))
                return "+" + digits.Substring(2);
            // "011" is only treated as an international prefix when the home code is 1 and enough
            // digits follow it.
            if ((Operators.CompareString(home, "1", false) == 0 && digits.StartsWith("011") && digits.Length >= 11))
                return "+" + digits.Substring(3);

            // a complete number that already carries the home calling code
            if (digits.Length >= 11 && digits.StartsWith(home))
                return "+" + digits;

            // Example: home "1" and "(555) 123-4567" give "+15551234567".
            return Internationalise(home, digits);
        }

        // The number reduced to the comparison form: internationalised,
        // then with its calling code stripped off. Fewer than 7 digits are
        // returned as they are.
        public static string MatchableNumber(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
                return "";
            string digits = DigitsOf(raw);
            // Short numbers, such as extensions, are compared on their bare digits: "201" stays
            // "201".
            if (digits.Length < 7)
                return digits;
            // Example on a home-code-1 machine: "(555) 123-4567" becomes "+15551234567", and
            // stripping the "1" leaves "5551234567". "+1 555 123 4567" ends the same way, so the
            // two match.
            string internationalised = DialableNumber(raw);
            if (Operators.CompareString(internationalised, "", false) == 0)
                return digits;
            string net = DigitsOf(internationalised);
            string code = CallingCodeOf(internationalised);
            // The whole digit string is returned when no calling code can be read.
            return Operators.CompareString(code, "", false) == 0 || !net.StartsWith(code) ? net : net.Substring(code.Length);
        }

        // ---------------------------------------------------------------
        // Live formatting of a phone box as it is typed: on a NANP machine
        // up to ten digits with no "+" or "[code]" are shown as
        // "(xxx) xxx-xxxx"; elsewhere the text is left as typed.
        // ---------------------------------------------------------------
        public static void AttachPhoneMask(TextBox box)
        {
            // A null box is ignored.
            if (box != null)
                box.TextChanged += delegate { MaskPhoneBox(box); };
        }

        /// <summary>
        /// Re-entrancy flag: setting box.Text inside MaskPhoneBox raises TextChanged again, and the
        /// flag makes that nested call return at once. It is shared by every masked box.
        /// </summary>
        private static bool maskingAPhoneBox;

        private static void MaskPhoneBox(TextBox box)
        {
            if (maskingAPhoneBox)
                return;
            maskingAPhoneBox = true;
            try
            {
                // Remember the caret by how many digits lie left of it, then
                // put it back after the mask - reformatting moves the digits around.
                int caret = box.SelectionStart;
                // Example: text "5551234" with the caret at the end has seven digits before the
                // caret. The mask "(555) 123-4" then puts the caret after its seventh digit, at
                // index 11, the end.
                string displayed = box.Text.Substring(0, Math.Min(caret, box.Text.Length));
                int digitsBeforeCaret = DigitsOf(displayed).Length;

                string masked = MaskedPhone(box.Text);
                // Text is only written back when the mask changes it, so text that is already
                // formatted does not move the caret.
                if (Operators.CompareString(masked, box.Text, false) != 0)
                {
                    box.Text = masked;
                    box.SelectionStart = CaretAfterDigits(masked, digitsBeforeCaret);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            finally
            {
                maskingAPhoneBox = false;
            }
        }

        private static string MaskedPhone(string raw)
        {
            string digits = DigitsOf(raw);
            // Eleven or more digits, for example with a leading 1 or a calling code, are left as
            // typed, and so is a number that a "+" or a "[code]" marks as international.
            if (digits.Length > 10 || raw.Contains("+") || raw.Contains("["))
                return raw;
            // A box holding only non-digit characters is cleared on any machine, because this runs
            // before the home-code check.
            if (digits.Length == 0)
                return "";
            // Outside a home code of 1, the text is left as typed.
            if (Operators.CompareString(HomeCallingCode(), "1", false) != 0)
                return raw;
            // Examples: "555" stays "555", "5551" becomes "(555) 1", and "5551234567" becomes
            // "(555) 123-4567".
            if (digits.Length <= 3)
                return digits;
            if (digits.Length <= 6)
                return string.Format("({0}) {1}", digits.Substring(0, 3), digits.Substring(3));
            return string.Format("({0}) {1}-{2}", digits.Substring(0, 3), digits.Substring(3, 3), digits.Substring(6));
        }

        // Where the caret should sit after reformatting: just after the digit
        // that was last to its left before.
        private static int CaretAfterDigits(string text, int wanted)
        {
            // When the text holds fewer digits than wanted, the caret goes to the end.
            if (wanted <= 0)
                return 0;
            int seen = 0;
            for (int i = 0; i <= text.Length - 1; i += 1)
            {
                if (char.IsDigit(text[i]))
                {
                    seen += 1;
                    if (seen == wanted)
                        return i + 1;
                }
            }
            return text.Length;
        }

        // ---------------------------------------------------------------
        // Create an Act! history, optionally with an attachment, on Act!'s
        // UI thread, and return it; null when Act! refused.
        // ---------------------------------------------------------------
        public static Act.Framework.Histories.History CreateActHistory(ContactList contacts, CompanyList companies, DateTime starttime, DateTime endtime, string historyTypeName, string subject, string historyDetails, Act.Framework.SupplementalFiles.Attachment recordingAttachment = null)
        {
            // Set inside the delegate; it stays null if Invoke or Act! throws.
            Act.Framework.Histories.History history = null;
            // Invoke runs the delegate on the thread that owns actapp's window and waits for it,
            // so history is assigned before it is returned. An exception inside the delegate is
            // rethrown here and is logged with the type name.
            try
            {
                ((Control)actapp).Invoke(new Action(() =>
                {
                    // The type is looked up by name on every call. The history goes on the given
                    // contacts and companies, with no group, under the current Act! user.
                    var historyType = actapp.ActFramework.Histories.GetHistoryType(historyTypeName);
                    history = actapp.ActFramework.Histories.CreateHistory(contacts, (Act.Framework.Groups.GroupList)null, companies, Guid.Empty, historyType, false, starttime, endtime, subject, historyDetails, recordingAttachment, actapp.ActFramework.CurrentUser.ID);
                }));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ErrorLog.LogError(string.Format("Act! would not create the {0} history", historyTypeName), ex);
                ProjectData.ClearProjectError();
            }
            return history;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static object CheckifAdvisor()
        {
            // FileSystem.Dir returns an empty string when no file matches, so a non-empty result
            // means the layout file exists in the workgroup's Layouts folder. The result is a
            // boxed bool.
            if (Operators.CompareString(FileSystem.Dir(actapp.ActFramework.SupplementalFileManager.Workgroup.Path + "\\Layouts\\The Advisor.gly", FileAttribute.Normal), "", false) != 0)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static object CheckifSales()
        {
            // Same test for the other layout file.
            if (Operators.CompareString(FileSystem.Dir(actapp.ActFramework.SupplementalFileManager.Workgroup.Path + "\\Layouts\\The SalesRep.cly", FileAttribute.Normal), "", false) != 0)
                return true;
            return false;
        }

        // ---------------------------------------------------------------
        // A contact field's value by its display name; "" when there is no
        // such field.
        // ---------------------------------------------------------------
        public static object GetValue(object table, string fieldname)
        {
            // Display names are compared ignoring case. A missing field gives "" rather than null,
            // so Conversions.ToString in sendText gets an empty number.
            ContactFieldDescriptor TemporaryDescriptor = GetContactFieldDescriptorByDisplayName(fieldname);
            if (TemporaryDescriptor is null)
            {
                return "";
            }

            return TemporaryDescriptor.GetValue(RuntimeHelpers.GetObjectValue(table));
        }

        // See GetValue above.
        public static void SetValue(object table, string fieldname, object newValue)
        {
            // Resolves the field the same way as GetValue and writes newValue through its
            // descriptor.
            GetContactFieldDescriptorByDisplayName(fieldname).SetValue(RuntimeHelpers.GetObjectValue(table), RuntimeHelpers.GetObjectValue(newValue));
        }

        // ---------------------------------------------------------------
        // A contact field descriptor by column name, else by display name.
        // ---------------------------------------------------------------
        public static ContactFieldDescriptor GetContactField(string columnName, string displayName)
        {
            try
            {
                // Column name wins: every descriptor is checked by column name before any display
                // name is tried, both ignoring case. An empty argument skips its pass, and any
                // exception ends the search with null.
                ContactFieldDescriptor[] tfds = actapp.ActFramework.Contacts.GetContactFieldDescriptors();
                if (!string.IsNullOrEmpty(columnName))
                {
                    foreach (ContactFieldDescriptor tempDescriptor in tfds)
                    {
                        if (string.Equals(tempDescriptor.ColumnName, columnName, StringComparison.OrdinalIgnoreCase))
                            return tempDescriptor;
                    }
                }
                if (!string.IsNullOrEmpty(displayName))
                {
                    foreach (ContactFieldDescriptor tempDescriptor in tfds)
                    {
                        if (string.Equals(tempDescriptor.DisplayName, displayName, StringComparison.OrdinalIgnoreCase))
                            return tempDescriptor;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return null;
        }

        public static ContactFieldDescriptor GetContactFieldDescriptorByDisplayName(string sDisplayName)
        {
            ContactFieldDescriptor[] tfds = actapp.ActFramework.Contacts.GetContactFieldDescriptors();
            foreach (var tempDescriptor in tfds)
            {
                // Case-insensitive through ToUpper on both sides; the first descriptor whose
                // display name matches is returned.
                if (Operators.CompareString(sDisplayName.ToUpper(), tempDescriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return tempDescriptor;
                }
            }
            return null;
        }

        public static string GetContactFieldDescriptorByRealName(string sRealName)
        {
            ContactFieldDescriptor[] tfds = actapp.ActFramework.Contacts.GetContactFieldDescriptors();
            foreach (var tempDescriptor in tfds)
            {
                // Matches the descriptor's Name and returns its display name, or null when none
                // matches; GetValue and SetValue take display names.
                if (Operators.CompareString(sRealName.ToUpper(), tempDescriptor.Name.ToUpper(), false) == 0)
                {
                    return tempDescriptor.DisplayName;
                }
            }
            return null;
        }

        public static object GetValueCompany(object table, string fieldname)
        {
            // Company counterpart of GetValue: "" when no company field has that display name.
            CompanyFieldDescriptor TemporaryDescriptor2 = GetCompanyFieldDescriptorByDisplayName(fieldname);
            if (TemporaryDescriptor2 is null)
            {
                return "";
            }

            return TemporaryDescriptor2.GetValue(RuntimeHelpers.GetObjectValue(table));
        }

        public static CompanyFieldDescriptor GetCompanyField(string columnName, string displayName)
        {
            try
            {
                // Same two-pass search as GetContactField, over company fields.
                CompanyFieldDescriptor[] tfds = actapp.ActFramework.Companies.GetCompanyFieldDescriptors();
                if (!string.IsNullOrEmpty(columnName))
                {
                    foreach (CompanyFieldDescriptor tempDescriptor in tfds)
                    {
                        if (string.Equals(tempDescriptor.ColumnName, columnName, StringComparison.OrdinalIgnoreCase))
                            return tempDescriptor;
                    }
                }
                if (!string.IsNullOrEmpty(displayName))
                {
                    foreach (CompanyFieldDescriptor tempDescriptor in tfds)
                    {
                        if (string.Equals(tempDescriptor.DisplayName, displayName, StringComparison.OrdinalIgnoreCase))
                            return tempDescriptor;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return null;
        }

        public static CompanyFieldDescriptor GetCompanyFieldDescriptorByDisplayName(string sDisplayName)
        {
            CompanyFieldDescriptor[] tfds = actapp.ActFramework.Companies.GetCompanyFieldDescriptors();
            foreach (var tempDescriptor in tfds)
            {
                // Same case-insensitive first match as the contact version.
                if (Operators.CompareString(sDisplayName.ToUpper(), tempDescriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return tempDescriptor;
                }
            }
            return null;
        }
    }
}
