/*
 * Connects call and text-message events to Act! records. It opens and tracks call-history windows,
 * remembers which contact or company a number was dialled from, looks up contacts by phone, and
 * writes histories through the Act! framework. Nearly every method reaches the framework through
 * the static actapp, so actapp has to be set before those methods run. Phone strings are reduced
 * by NormalizePhone to a common key, and that key is what ties a dial record, a history window and
 * a contact lookup to the same call. The open-window list and the dial list are shared static
 * state, and each is guarded by locking the list itself.
 */
namespace Seldalin.CallManager
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Mail;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Seldalin.CallManager.My;
    using Act.Framework;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Framework.Groups;
    using Act.Framework.Histories;
    using Act.Framework.Lookups;
    using Act.Framework.MutableEntities;
    using Act.Framework.Synchronization;
    using Act.Framework.Synchronization.Utils;
    using Act.Shared.Collections;
    using Act.UI;
    using Act.UI.Core;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using Newtonsoft.Json;

    /// <summary>
    /// StandardModule makes every member usable from Visual Basic callers without naming the class;
    /// all members here are static.
    /// </summary>
    [StandardModule]
    internal sealed class Module1
    {

        // The main application instance
        public static ActApplication actapp;

        /// <summary>
        /// Contact phone fields that ContactHasPhone reads and LookupContactsByPhone searches.
        /// While the list is empty, no contact ever matches a number and the lookup returns null.
        /// </summary>
        public static List<ContactFieldDescriptor> phoneFields = new List<ContactFieldDescriptor>();
        /// <summary>
        /// Company phone fields read by CompanyHasPhone. While the list is empty, a dial made from
        /// a company view is never remembered.
        /// </summary>
        public static List<CompanyFieldDescriptor> companyPhoneFields = new List<CompanyFieldDescriptor>();

        // The contact field descriptors we need for rendering the status.
        public static ContactFieldDescriptor lastNameField;
        public static ContactFieldDescriptor titleField;
        public static ContactFieldDescriptor idStatusField;

        public static bool callMonitoring = true;

        // The URN of the "Text" entry on our custom menus; empty until the menus exist.
        public static string textMessageMenuUrn = "";

        // At most this many history windows may be open at once. Once the cap is reached
        // the oldest untouched window is closed to make room (see CloseForgottenHistoryWindows).
        private const int MaxOpenHistoryWindows = 5;

        // Every history window still alive.
        private static readonly List<historyWindow> historyWindows = new List<historyWindow>();
        /// <summary>
        /// Recent dials, appended in time order, so the earliest matching entry is found first.
        /// RememberDialedFromRecord and TakeDialedFromRecord lock this list itself.
        /// </summary>
        private static readonly List<DialedFromRecord> dialedFromRecords = new List<DialedFromRecord>();
        /// <summary>
        /// Two-digit country codes that CallingCodeOf checks after the one-digit codes 1 and 7. A
        /// prefix not found here is read as a three-digit code.
        /// </summary>
        private static readonly string[] TwoDigitCallingCodes = new string[] { "20", "27", "30", "31", "32", "33", "34", "36", "39", "40", "41", "43", "44", "45", "46", "47", "48", "49", "51", "52", "53", "54", "55", "56", "57", "58", "60", "61", "62", "63", "64", "65", "66", "81", "82", "84", "86", "90", "91", "92", "93", "94", "95", "98" };

        /// <summary>
        /// Age limit in minutes (480 minutes is eight hours). PruneDialedFromRecords drops anything
        /// older, so a dial cannot be paired with a call that starts much later.
        /// </summary>
        private const int DialedFromRecordMinutes = 480;

        // ------------------------------------------------------------
        // Menu state. Enables the "Text" menu entry only while connected.
        // ------------------------------------------------------------

        public static void RefreshTextMenuState()
        {
            // An empty URN means the custom menus have not been built yet, so there is nothing to
            // enable or disable.
            if (Operators.CompareString(textMessageMenuUrn, "", false) != 0)
            {
                try
                {
                    // Looking up a missing command bar or control can throw. The catch below
                    // swallows that and leaves the menu state unchanged.
                    CommandBarControl control = actapp.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[textMessageMenuUrn];
                    if (control != null)
                    {
                        // Any non-empty access token counts as connected. Once the token is
                        // cleared, the next refresh greys the entry out.
                        control.Enabled = Operators.CompareString(TokenStore.AccessToken, "", false) != 0;
                    }
                }
                catch (Exception exception1)
                {
                    // SetProjectError followed at once by ClearProjectError records and then wipes
                    // the Visual Basic error state, so the failure is dropped without any trace.
                    // The same pair appears in every silent catch below.
                    ProjectData.SetProjectError(exception1);
                    ProjectData.ClearProjectError();
                }
            }
        }

        // Keeps the number of open windows below MaxOpenHistoryWindows: when a new window is
        // about to open, close the oldest window that is still untouched. Windows that are not
        // untouched are left alone, even if that means the cap is exceeded.
        private static void CloseForgottenHistoryWindows()
        {
            lock (historyWindows)
            {
                // Disposed windows are dropped first so they do not count toward the cap.
                PruneHistoryWindows();
                // Repeats until there is room for one more window. With five live windows, one
                // untouched window is closed to get down to four, and the caller then adds the new
                // window to reach five again.
                while (historyWindows.Count >= MaxOpenHistoryWindows)
                {
                    historyWindow stale = null;
                    // The list is in registration order, so the first untouched window found is
                    // the oldest one.
                    foreach (historyWindow win in historyWindows)
                    {
                        if (win.IsUntouched())
                        {
                            stale = win;
                            break;
                        }
                    }
                    // If no untouched window is left, the method stops here with the list still
                    // full; without this exit the loop could never end.
                    if (stale == null)
                    {
                        return;
                    }
                    // The window is removed from the list before Close, so it stays out of the
                    // list even if Close throws.
                    historyWindows.Remove(stale);
                    try
                    {
                        stale.Close();
                    }
                    catch (Exception exception1)
                    {
                        ProjectData.SetProjectError(exception1);
                        ProjectData.ClearProjectError();
                    }
                }
            }
        }

        /// <summary>
        /// Prunes disposed windows, then adds the new one under the lock. createCallHistory calls
        /// this after CloseForgottenHistoryWindows, so the new window can never be chosen for
        /// closing in that same pass.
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
        /// Removes the given window and also prunes any others already disposed. Removing a window
        /// that is not in the list only prunes.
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
        /// Counts live windows after pruning. CascadeHistoryWindow uses the count to work out where
        /// a newly registered window should go.
        /// </summary>
        public static int OpenHistoryWindowCount()
        {
            lock (historyWindows)
            {
                PruneHistoryWindows();
                return historyWindows.Count;
            }
        }

        // Finds an existing window for the same call. Tries the exact session id first;
        // failing that, adopts a not-yet-identified window for the same number that was
        // opened less than five minutes ago.
        public static historyWindow FindOrAdoptHistoryWindow(string sessionId, string phoneNumber)
        {
            // Nulls become "" so both searches below can use plain string comparison. The number
            // goes through NormalizePhone so it matches the phoneKey stored by createCallHistory.
            string sid = sessionId ?? "";
            string key = NormalizePhone(phoneNumber ?? "");
            lock (historyWindows)
            {
                PruneHistoryWindows();
                if (Operators.CompareString(sid, "", false) != 0)
                {
                    // Searches newest first, so if two windows carry the same session id, the most
                    // recently registered one wins.
                    for (int i = historyWindows.Count - 1; i >= 0; i--)
                    {
                        if (Operators.CompareString(historyWindows[i].sessionId, sid, false) == 0)
                        {
                            return historyWindows[i];
                        }
                    }
                }
                // Adoption is reached when no session id was given or none of the windows carries
                // it.
                if (Operators.CompareString(key, "", false) != 0)
                {
                    for (int i = 0; i < historyWindows.Count; i++)
                    {
                        historyWindow win = historyWindows[i];
                        // Only windows that are not yet bound to a session can be adopted; a
                        // window bound to another call is skipped.
                        if (Operators.CompareString(win.sessionId, "", false) != 0) continue;
                        if (Operators.CompareString(win.phoneKey, key, false) != 0) continue;
                        // A window opened 4.9 minutes ago is adopted; one opened exactly 5 minutes
                        // ago is not.
                        if ((DateTime.UtcNow - win.openedUtc).TotalMinutes >= 5d) continue;
                        // Binding the id here lets later events for this call find the window in
                        // the first loop. When sid is "", the window stays unbound and can be
                        // adopted again.
                        win.sessionId = sid;
                        return win;
                    }
                }
            }
            return null;
        }

        private static void PruneHistoryWindows()
        {
            // Called with the lock held.
            for (int i = historyWindows.Count - 1; i >= 0; i--)
            {
                // Walks backwards so that RemoveAt does not shift entries still to be checked.
                // Null entries are removed along with disposed ones.
                if (historyWindows[i] == null || historyWindows[i].IsDisposed)
                {
                    historyWindows.RemoveAt(i);
                }
            }
        }

        public static void markToSync(string path)
        {
            // Registers the path with the Act! synchronization manager as a user-defined
            // supplemental file for regular synchronization.
            actapp.ActFramework.SynchronizationManager.AddFileToSyncLogs(path, SupplementalFileType.UserDefined, SyncOperationType.Regular);
        }

        // ------------------------------------------------------------
        // Text-message history row, written to Act's native History table.
        // ------------------------------------------------------------

        public static void createTextSentHistory(Contact contacts, string message, string phoneNumber = "")
        {
            // Any failure is logged through ErrorLog and swallowed, so a failed history row never
            // reaches the caller.
            try
            {
                string shown = API.FormatPhoneNumberNicely(phoneNumber);
                string historyType = "SMS Sent";
                string subject;
                // If the database has no "SMS Sent" history type, the row falls back to "To-do
                // Done". The subject then spells out that a text was sent, so the record still
                // reads as one.
                if (actapp.ActFramework.Histories.GetHistoryType(historyType) is null)
                {
                    historyType = "To-do Done";
                    // A shown number of "(555) 123-4567" gives "SMS sent to: (555) 123-4567"; with
                    // no number, the subject is just "SMS sent".
                    subject = shown == "" ? "SMS sent" : "SMS sent to: " + shown;
                }
                else
                {
                    subject = shown == "" ? "SMS Sent" : "To: " + shown;
                }
                // The single contact is wrapped in a list, and that contact's company, if it has
                // one, is attached to the same history.
                ContactList contactList = actapp.ActFramework.Contacts.GetContactAsContactList(contacts);
                CompanyList companyList = LookupCompaniesFromContacts(contactList);
                // Literal backslash-n sequences in the message become real line breaks. Start and
                // end are both set to the current time.
                CreateActHistory(contactList, companyList, DateAndTime.Now, DateAndTime.Now, historyType, subject, message.Replace("\\n", "\r\n"), null);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                ErrorLog.LogError("Sent text history failed", exception);
                ProjectData.ClearProjectError();
            }
        }

        public static void createCallHistory(ContactList contacts, CompanyList companies, string direction, string timing, DateTime starttime, DateTime endtime, string attachment = null, string details = "", string sessionId = "", string recordingId = "", string phoneKey = "", string callerNumber = "")
        {
            // Any failure is logged, and no window is left open or registered by this call.
            try
            {
                historyWindow historyWindow = new historyWindow();
                historyWindow.contacts = contacts;
                historyWindow.companies = companies;
                historyWindow.starttime = starttime;
                historyWindow.endtime = endtime;
                historyWindow.details = details;
                // Nulls are stored as "" so FindOrAdoptHistoryWindow can compare plain strings.
                // phoneKey is normalized below for the same reason.
                historyWindow.sessionId = sessionId ?? "";
                historyWindow.recordingId = recordingId ?? "";
                historyWindow.phoneKey = NormalizePhone(phoneKey ?? "");
                // Both checks ignore case, so "Outbound" and "START" count. Any other value means
                // an inbound call or an event that is not the start of a call.
                historyWindow.isOutgoingCall = Operators.CompareString(direction.ToLower(), "outbound", false) == 0;
                historyWindow.isStartOfCall = Operators.CompareString(timing.ToLower(), "start", false) == 0;
                // The title prefers callerNumber and falls back to phoneKey. A single matched
                // contact replaces the number with that contact's full name. If the result is
                // empty, the window keeps its default title.
                string number = API.FormatPhoneNumberNicely(Operators.CompareString(callerNumber, "", false) != 0 ? callerNumber : phoneKey);
                if (contacts != null && contacts.Count == 1)
                {
                    number = contacts[0].FullName;
                }
                if (Operators.CompareString(number, "", false) != 0)
                {
                    historyWindow.Text = "Call History - " + number;
                }

                // The order matters. Room is made first, then the window is registered, shown and
                // cascaded. CascadeHistoryWindow reads a count that must already include this
                // window, and it needs the screen the window is shown on.
                CloseForgottenHistoryWindows();
                RegisterHistoryWindow(historyWindow);

                historyWindow.Show(actapp);
                CascadeHistoryWindow(historyWindow);
                // The recording download starts only once the window is on screen and registered.
                historyWindow.BeginRecordingDownload();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                ErrorLog.LogError("Could not open the call history window", exception);
                ProjectData.ClearProjectError();
            }
        }

        // Each new call window opens in its own place -- cascading down and over the
        // previous one -- instead of all of them stacking in the same spot. The stagger
        // wraps every six windows and is kept inside the screen's working area.
        private static void CascadeHistoryWindow(historyWindow win)
        {
            try
            {
                // The index is the new window's zero-based position among the live windows. The
                // first window stays where Show put it.
                int index = OpenHistoryWindowCount() - 1;
                if (index <= 0)
                {
                    return;
                }
                // Index 2 gives 56 pixels, index 6 wraps back to 0 and index 7 gives 28.
                int offset = 28 * (index % 6);
                Rectangle area = Screen.FromControl(win).WorkingArea;
                // Each coordinate is capped so the right and bottom edges stay inside the working
                // area. Math.Max keeps the cap from going past the left or top edge when the
                // window is larger than the area.
                win.Location = new Point(Math.Min(win.Left + offset, Math.Max(area.Left, area.Right - win.Width)), Math.Min(win.Top + offset, Math.Max(area.Top, area.Bottom - win.Height)));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        // ------------------------------------------------------------
        // Outbound SMS compose: prefills the phone number from the open
        // contact/company record and shows the compose window.
        // ------------------------------------------------------------

        public static void sendText(string ActField)
        {
            // With no access token, a message box asks the user to connect, and no compose window
            // opens.
            if (Operators.CompareString(TokenStore.AccessToken, "", false) != 0)
            {
                // Prefill from the active view's own record.
                if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0)
                {
                    // ActField is a display name. On a company detail view it is read from the
                    // current company; on any other view it is read from the current contact. An
                    // unknown field prefills "".
                    using (textMessageWindow window = new textMessageWindow(Conversions.ToString(GetValueCompany(actapp.ApplicationState.CurrentCompany, ActField))))
                    {
                        // ShowDialog blocks until the compose window closes, and the using block
                        // disposes it afterwards.
                        window.ShowDialog();
                    }
                }
                else
                {
                    using (textMessageWindow window = new textMessageWindow(Conversions.ToString(GetValue(actapp.ApplicationState.CurrentContact, ActField))))
                    {
                        window.ShowDialog();
                    }
                }
            }
            else
            {
                MessageBox.Show("You are currently not connected to RingCentral. Please connect to your account and then try again.", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Null counts as not a user. IsUser is read inside the try, so an exception also counts as
        /// not a user.
        /// </summary>
        public static bool IsUserContact(Contact c)
        {
            if (c == null)
            {
                return false;
            }
            try
            {
                // Contacts that belong to system users are not customers and must not
                // take calls or enter history.
                return c.IsUser;
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        // The same contact list, with the system users taken back out. The original
        // comes back unchanged whenever there is nothing to remove.
        public static ContactList WithoutUserContacts(ContactList contacts)
        {
            if (contacts == null)
            {
                return null;
            }
            // Collects the IDs of the contacts that are not users, in their original order.
            List<Guid> keep = new List<Guid>();
            int userCount = 0;
            foreach (Contact c in contacts)
            {
                if (IsUserContact(c))
                {
                    userCount++;
                }
                else
                {
                    keep.Add(c.ID);
                }
            }
            // When nothing was removed, the same instance is returned and no framework query is
            // made.
            if (userCount == 0)
            {
                return contacts;
            }
            // Rebuilds a ContactList from the kept IDs through the framework.
            return actapp.ActFramework.Contacts.GetContactsByID(null, keep.ToArray());
        }

        // ------------------------------------------------------------
        // Remembering who a dialled number belonged to.
        //
        // When a number is dialled, the record open at that moment is remembered
        // for that number, provided the record actually holds the number.
        // ------------------------------------------------------------

        public static void RememberDialedFromRecord(string phoneNumber)
        {
            try
            {
                // A blank number, or one with no digits, is not remembered, because it could never
                // be matched later.
                string phoneKey = NormalizePhone(phoneNumber);
                if (Operators.CompareString(phoneKey, "", false) == 0)
                {
                    return;
                }
                DialedFromRecord record = new DialedFromRecord { PhoneKey = phoneKey, WhenUtc = DateTime.UtcNow };
                // The active view decides which record counts. A company detail view uses the
                // current company; any other view uses the current contact.
                if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0)
                {
                    Company comp = actapp.ApplicationState.CurrentCompany;
                    // Dialling "(555) 123-4567" from a company whose phone field holds
                    // "555.123.4567" gives "5551234567" on both sides, so the dial is remembered
                    // with the company's id.
                    if (comp == null || !CompanyHasPhone(comp, phoneKey))
                    {
                        return;
                    }
                    record.CompanyId = comp.ID;
                }
                else
                {
                    Contact contact = actapp.ApplicationState.CurrentContact;
                    if (contact == null || !ContactHasPhone(contact, phoneKey))
                    {
                        // The open contact does not recognise the dialled number -- so it does
                        // not own this call.
                        return;
                    }
                    record.ContactId = contact.ID;
                    // CompanyID is read in its own try. If it fails, the record keeps the contact
                    // id and CompanyId stays Guid.Empty.
                    try
                    {
                        record.CompanyId = contact.CompanyID;
                    }
                    catch (Exception exception1)
                    {
                        ProjectData.SetProjectError(exception1);
                        ProjectData.ClearProjectError();
                    }
                }
                lock (dialedFromRecords)
                {
                    // Pruning on every add keeps the list limited to dials from the last eight
                    // hours.
                    PruneDialedFromRecords();
                    dialedFromRecords.Add(record);
                }
            }
            catch (Exception exception2)
            {
                // On any failure the dial is simply not remembered.
                ProjectData.SetProjectError(exception2);
                ProjectData.ClearProjectError();
            }
        }

        // Returns and removes (first use wins) the oldest record that matches the number,
        // if any. Records older than DialedFromRecordMinutes are pruned first.
        public static DialedFromRecord TakeDialedFromRecord(string phoneNumber)
        {
            try
            {
                // Normalized the same way as when the dial was remembered, so "+1 555 123 4567"
                // finds a record stored under "5551234567".
                string phoneKey = NormalizePhone(phoneNumber);
                if (Operators.CompareString(phoneKey, "", false) == 0)
                {
                    return null;
                }
                lock (dialedFromRecords)
                {
                    PruneDialedFromRecords();
                    for (int i = 0; i < dialedFromRecords.Count; i++)
                    {
                        if (Operators.CompareString(dialedFromRecords[i].PhoneKey, phoneKey, false) == 0)
                        {
                            DialedFromRecord record = dialedFromRecords[i];
                            // Removing the record means a second call for the same number cannot
                            // claim it; that call takes the next-oldest match instead.
                            dialedFromRecords.RemoveAt(i);
                            return record;
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                ProjectData.SetProjectError(exception1);
                ProjectData.ClearProjectError();
            }
            return null;
        }

        private static void PruneDialedFromRecords()
        {
            for (int i = dialedFromRecords.Count - 1; i >= 0; i--)
            {
                // Uses a strict comparison, so a record exactly 480 minutes old survives. Both
                // callers hold the dialedFromRecords lock when they call this.
                if ((DateTime.UtcNow - dialedFromRecords[i].WhenUtc).TotalMinutes > DialedFromRecordMinutes)
                {
                    dialedFromRecords.RemoveAt(i);
                }
            }
        }

        private static bool ContactHasPhone(Contact c, string normalizedPhone)
        {
            // Reads every configured phone field and returns true on the first value that
            // normalizes to the same key. Non-string and blank values are skipped, and a field
            // that throws is skipped rather than stopping the search.
            foreach (ContactFieldDescriptor fd in phoneFields)
            {
                try
                {
                    object value = fd.GetValue(c);
                    if (value is string s && !string.IsNullOrWhiteSpace(s) && Operators.CompareString(NormalizePhone(s), normalizedPhone, false) == 0)
                    {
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

        private static bool CompanyHasPhone(Company comp, string normalizedPhone)
        {
            // The company counterpart of ContactHasPhone, driven by companyPhoneFields.
            foreach (CompanyFieldDescriptor fd in companyPhoneFields)
            {
                try
                {
                    object value = fd.GetValue(comp);
                    if (value is string s && !string.IsNullOrWhiteSpace(s) && Operators.CompareString(NormalizePhone(s), normalizedPhone, false) == 0)
                    {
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

        // Treat short bare numbers (at most six digits, no "+") as extensions rather
        // than dialable phone numbers.
        public static bool LooksLikeExtension(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return false;
            }
            // The number is trimmed first, so " 1234 " counts as an extension.
            string n = number.Trim();
            // Explicit international syntax is a real number.
            if (n.StartsWith("+"))
            {
                return false;
            }
            // "123456" is an extension; "1234567" is not.
            if (n.Length > 6)
            {
                return false;
            }
            foreach (char ch in n)
            {
                // Any non-digit, including a space or a dash, makes the number not an extension;
                // "12 34" returns false.
                if (!char.IsDigit(ch))
                {
                    return false;
                }
            }
            return true;
        }

        // A number only earns a contact lookup when it looks like an actual phone number:
        // not an extension, and at least seven digits.
        public static bool IsLookupablePhone(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return false;
            }
            if (LooksLikeExtension(number))
            {
                return false;
            }
            // Digits are counted across the whole string, punctuation included. "(555) 123-4567"
            // has 10 and qualifies; "555-12" has 5 and does not.
            int digits = 0;
            foreach (char ch in number)
            {
                if (char.IsDigit(ch))
                {
                    digits++;
                }
            }
            return digits >= 7;
        }

        public static ContactList LookupContactsByPhone(string normalizedPhone)
        {
            if (string.IsNullOrWhiteSpace(normalizedPhone))
            {
                return null;
            }
            // Extensions and short numbers are rejected before any database query runs.
            if (!IsLookupablePhone(normalizedPhone))
            {
                return null;
            }

            List<Contact> matched = new List<Contact>();
            try
            {
                // The phone fields may hold a formatted form of the number, so the lookup
                // compares with the replace option rather than the whole field value.
                foreach (ContactFieldDescriptor fd in phoneFields)
                {
                    try
                    {
                        // Runs one lookup per configured phone field.
                        var found = actapp.ActFramework.Lookups.LookupContactsReplace(normalizedPhone, OperatorEnum.Equal, fd, true, true).GetContacts(null);
                        if (found != null && found.Count > 0)
                        {
                            foreach (Contact c in found)
                            {
                                // Deduplicates by ID, because the same contact can match on more
                                // than one phone field.
                                if (!matched.Any(x => x.ID == c.ID))
                                {
                                    matched.Add(c);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A field whose lookup throws is skipped, and the remaining fields are
                        // still searched.
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                ProjectData.ClearProjectError();
            }
            // Returns null rather than an empty list when nothing matched.
            if (matched.Count == 0)
            {
                return null;
            }
            // Builds a single ContactList from the collected IDs through the framework.
            return actapp.ActFramework.Contacts.GetContactsByID(null, matched.Select(c => c.ID).ToArray());
        }

        /// <summary>The company name shared by every contact, or "" when they differ.</summary>
        public static string SharedCompanyName(ContactList contacts)
        {
            try
            {
                if (contacts == null || contacts.Count == 0)
                {
                    return "";
                }
                // The first contact's trimmed company name is the reference. If it is blank, the
                // result is "".
                string name = (contacts[0].Company ?? "").Trim();
                if (name == "")
                {
                    return "";
                }
                foreach (Contact c in contacts)
                {
                    // The comparison ignores case and surrounding spaces, so "North" and "NORTH "
                    // agree, and the first contact's spelling is returned.
                    if (!string.Equals((c.Company ?? "").Trim(), name, StringComparison.OrdinalIgnoreCase))
                    {
                        return "";
                    }
                }
                return name;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return "";
        }

        /// <summary>The distinct companies the matched contacts belong to.</summary>
        public static CompanyList LookupCompaniesFromContacts(ContactList contacts)
        {
            if (contacts == null || contacts.Count == 0)
            {
                return null;
            }
            // The HashSet means contacts who share a company produce a single entry.
            HashSet<Guid> ids = new HashSet<Guid>();
            try
            {
                foreach (Contact c in contacts)
                {
                    try
                    {
                        // Contacts without a company carry Guid.Empty and are skipped; a contact
                        // whose CompanyID throws is skipped as well.
                        if (c.CompanyID != Guid.Empty)
                        {
                            ids.Add(c.CompanyID);
                        }
                    }
                    catch (Exception exception1)
                    {
                        ProjectData.SetProjectError(exception1);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            catch (Exception exception2)
            {
                ProjectData.SetProjectError(exception2);
                ProjectData.ClearProjectError();
            }
            // Returns null when none of the contacts has a company.
            if (ids.Count == 0)
            {
                return null;
            }
            return actapp.ActFramework.Companies.GetCompaniesByID(null, ids.ToArray());
        }

        // ------------------------------------------------------------
        // Phone entry fields.
        //
        // International codes come in 1-, 2- and 3-digit lengths, so the table of
        // 2-digit codes is consulted before falling back to a 3-digit code.
        // ------------------------------------------------------------

        public static string DigitsOf(string text)
        {
            // char.IsDigit also accepts non-ASCII decimal digits, and those are kept as well.
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in text)
            {
                if (char.IsDigit(ch))
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        // The leading country code of an international number (digits only, no plus)
        private static string CallingCodeOf(string internationalNumber)
        {
            string d = DigitsOf(internationalNumber);
            // "+1 555" has four digits and is read; "+44" has only two and yields "".
            if (d.Length < 4)
            {
                // Too few digits to read a country code from
                return "";
            }
            // Codes 1 and 7 are single digits, so "+7 495..." gives "7".
            if (d.StartsWith("1") || d.StartsWith("7"))
            {
                return d.Substring(0, 1);
            }
            // "+44 20..." gives "44". For "+353 1...", "35" is not in the table, so the result is
            // "353".
            if (TwoDigitCallingCodes.Contains(d.Substring(0, 2)))
            {
                return d.Substring(0, 2);
            }
            return d.Substring(0, 3);
        }

        // The user's own country code, taken from the direct number, else the company
        // number, else "1".
        public static string HomeCallingCode()
        {
            // The direct number is tried first. If directNumber is blank and companyNumber is "+44
            // 20 ...", the result is "44".
            string code = CallingCodeOf(MySettingsProperty.Settings.directNumber);
            if (Operators.CompareString(code, "", false) == 0)
            {
                code = CallingCodeOf(MySettingsProperty.Settings.companyNumber);
            }
            if (Operators.CompareString(code, "", false) == 0)
            {
                code = "1";
            }
            return code;
        }

        // A national number with its country code prefixed
        private static string Internationalise(string callingCode, string national)
        {
            // Returns "" for an empty national part, rather than a bare "+code".
            if (Operators.CompareString(national, "", false) == 0)
            {
                return "";
            }
            // Outside the NANP the national format keeps its trunk zero and the
            // international form drops it.
            if (Operators.CompareString(callingCode, "1", false) != 0 && national.StartsWith("0"))
            {
                // ("44", "02012345678") gives "+442012345678". With code "1", a leading zero is
                // kept.
                national = national.Substring(1);
            }
            return "+" + callingCode + national;
        }

        public static string DialableNumber(string raw)
        {
            // Returns the international form of a raw phone string: "+" followed by the
            // country code and the national digits.
            if (string.IsNullOrWhiteSpace(raw))
            {
                return "";
            }
            string value = raw.Trim();
            // An explicit plus keeps only the digits after it: "+1 (555) 123-4567" becomes
            // "+15551234567".
            if (value.StartsWith("+"))
            {
                return "+" + DigitsOf(value);
            }
            // A bracketed code of one to three digits is used as the country code. "[44] 020 1234
            // 5678" becomes "+442012345678". "[]", a longer code or a code containing a non-digit
            // falls through to the plain digit handling below.
            if (value.StartsWith("["))
            {
                int close = value.IndexOf(']');
                if (close > 1 && close <= 4)
                {
                    string candidate = value.Substring(1, close - 1);
                    if (candidate.All(ch => char.IsDigit(ch)))
                    {
                        return Internationalise(candidate, DigitsOf(value.Substring(close + 1)));
                    }
                }
            }
            string digits = DigitsOf(value);
            if (Operators.CompareString(digits, "", false) == 0)
            {
                return "";
            }
            // A "00" exit prefix becomes a plus: "0044 20 ..." becomes "+4420...".
            if (digits.StartsWith("00"))
            {
                return "+" + digits.Substring(2);
            }
            string home = HomeCallingCode();
            // Only when the home code is 1, the "011" exit prefix on an 11-plus-digit number is
            // replaced: "011 44 20 1234 5678" becomes "+442012345678".
            if (Operators.CompareString(home, "1", false) == 0 && digits.StartsWith("011") && digits.Length >= 11)
            {
                return "+" + digits.Substring(3);
            }
            // With home code "1", "1 555 123 4567" has 11 digits starting with 1 and becomes
            // "+15551234567".
            if (digits.Length >= 11 && digits.StartsWith(home))
            {
                // Already carries the country code
                return "+" + digits;
            }
            // Anything else is treated as a national number: with home code "1", "555 123 4567"
            // becomes "+15551234567".
            return Internationalise(home, digits);
        }

        // Formats a phone box's text as it is typed, keeping the caret after the
        // same digit it followed before.
        public static void AttachPhoneMask(TextBox box)
        {
            // The local function closes over box, so each attached box gets its own handler bound
            // to that box.
            void OnChange(object sender, EventArgs e)
            {
                if (maskingAPhoneBox)
                {
                    // Our own text change re-entering the handler
                    return;
                }
                maskingAPhoneBox = true;
                try
                {
                    int before = box.SelectionStart;
                    // Counts the digits to the left of the caret in the text as typed, before
                    // masking moves anything.
                    int digitsBefore = DigitsOf(box.Text.Substring(0, Math.Min(before, box.Text.Length))).Length;
                    string masked = MaskedPhone(box.Text);
                    // The text is rewritten only when the mask changes it, so a keystroke that is
                    // already well-formed leaves the caret alone.
                    if (Operators.CompareString(masked, box.Text, false) != 0)
                    {
                        box.Text = masked;
                        // After typing the fourth digit of "5551", the masked text is "(555) 1",
                        // and the caret lands at index 7, right after that "1".
                        box.SelectionStart = CaretAfterDigits(masked, digitsBefore);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
                finally
                {
                    // The finally block clears the flag even when masking throws, so the box keeps
                    // being formatted afterwards.
                    maskingAPhoneBox = false;
                }
            }
            if (box != null)
            {
                box.TextChanged += OnChange;
            }
        }

        /// <summary>
        /// Shared by every masked box. It is set while a handler writes box.Text, because that
        /// assignment raises TextChanged again on the same box.
        /// </summary>
        private static bool maskingAPhoneBox = false;

        // The display form of a number. Up to ten digits take the conventional US
        // punctuation; anything past ten digits, or marked international by a "+" or
        // a "[code]", is passed through unchanged.
        private static string MaskedPhone(string raw)
        {
            string d = DigitsOf(raw);
            // Text with more than ten digits, a plus or a bracket is returned exactly as typed, so
            // international entry is not reshaped.
            if (d.Length > 10 || raw.Contains("+") || raw.Contains("["))
            {
                return raw;
            }
            if (d.Length == 0)
            {
                return "";
            }
            // Formatting builds up as digits arrive: "555" stays "555", "5551" becomes "(555) 1",
            // "5551234" becomes "(555) 123-4", and ten digits become "(555) 123-4567". Any
            // non-digits typed are dropped.
            if (d.Length <= 3)
            {
                return d;
            }
            if (d.Length <= 6)
            {
                return String.Format("({0}) {1}", d.Substring(0, 3), d.Substring(3));
            }
            return String.Format("({0}) {1}-{2}", d.Substring(0, 3), d.Substring(3, 3), d.Substring(6));
        }

        /// <summary>
        /// Returns the index just after the wanted-th digit. Zero wanted puts the caret at the
        /// start; asking for more digits than the text holds puts it at the end.
        /// </summary>
        private static int CaretAfterDigits(string text, int wanted)
        {
            if (wanted <= 0)
            {
                return 0;
            }
            int seen = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsDigit(text[i]))
                {
                    seen++;
                    if (seen == wanted)
                    {
                        return i + 1;
                    }
                }
            }
            return text.Length;
        }

        /// <summary>
        /// Produces a comparison key rather than a dialable number: digits only, at most ten.
        /// </summary>
        public static string NormalizePhone(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in phone)
            {
                if (char.IsDigit(ch))
                {
                    sb.Append(ch);
                }
            }
            string digits = sb.ToString();
            // Special case: collapse a "1+10-digit" US/Canada number to its 10-digit form
            if (digits.Length == 11 && digits.StartsWith("1"))
            {
                digits = digits.Substring(1);
            }
            // Keep only the last 10 digits
            if (digits.Length > 10)
            {
                digits = digits.Substring(digits.Length - 10);
            }
            return digits;
        }

        // ------------------------------------------------------------
        // Shared Act! helpers.
        // ------------------------------------------------------------

        public static History CreateActHistory(ContactList contacts, CompanyList companies, DateTime starttime, DateTime endtime, string historyTypeName, string subject, string historyDetails, Act.Framework.SupplementalFiles.Attachment recordingAttachment = null)
        {
            // The parameters are copied into locals that the lambda captures. historyVar is
            // written inside the delegate and read after Invoke returns.
            string historyTypeName2 = historyTypeName;
            History historyVar = null;
            ContactList contacts2 = contacts;
            CompanyList companies2 = companies;
            DateTime starttime2 = starttime;
            DateTime endtime2 = endtime;
            string subject2 = subject;
            string historyDetails2 = historyDetails;
            Act.Framework.SupplementalFiles.Attachment recordingAttachment2 = recordingAttachment;
            try
            {
                // The history is created on the UI thread, since callers arrive here
                // from other threads.
                actapp.Invoke(new Action(() =>
                {
                    // The history type is looked up by name, and the history is created with the
                    // given contacts, companies, times, subject, details and optional attachment,
                    // passing the current user's ID.
                    HistoryType historyType = actapp.ActFramework.Histories.GetHistoryType(historyTypeName2);
                    historyVar = actapp.ActFramework.Histories.CreateHistory(contacts2, null, companies2, System.Guid.Empty, historyType, false, starttime2, endtime2, subject2, historyDetails2, recordingAttachment2, actapp.ActFramework.CurrentUser.ID);
                }));
            }
            catch (Exception ex)
            {
                // On any failure the error is logged with the history type name, and null is
                // returned.
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                ErrorLog.LogError(string.Format("Act! would not create the {0} history", historyTypeName2), exception);
                ProjectData.ClearProjectError();
            }
            return historyVar;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static object CheckifAdvisor()
        {
            object CheckifAdvisor;
            // FileSystem.Dir returns "" when no file matches. The result is therefore a boxed true
            // only when this layout file exists in the workgroup's Layouts folder.
            if (Operators.CompareString(FileSystem.Dir(actapp.ActFramework.SupplementalFileManager.Workgroup.Path + "\\Layouts\\The Advisor.gly", FileAttribute.Normal), "", false) != 0)
            {
                CheckifAdvisor = true;
            }
            else
            {
                CheckifAdvisor = false;
            }
            return CheckifAdvisor;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static object CheckifSales()
        {
            object CheckifSales;
            // The same existence check as CheckifAdvisor, applied to a different layout file.
            if (Operators.CompareString(FileSystem.Dir(actapp.ActFramework.SupplementalFileManager.Workgroup.Path + "\\Layouts\\The SalesRep.cly", FileAttribute.Normal), "", false) != 0)
            {
                CheckifSales = true;
            }
            else
            {
                CheckifSales = false;
            }
            return CheckifSales;
        }

        // fieldname is the display name (e.g. "Last Name").
        public static object GetValue(object table, string fieldname)
        {
            // The display name is matched without regard to case. An unknown field gives ""
            // instead of throwing, so sendText opens with an empty prefill.
            ContactFieldDescriptor descriptorByDisplayName = GetContactFieldDescriptorByDisplayName(fieldname);
            if (descriptorByDisplayName is null)
            {
                return "";
            }
            return descriptorByDisplayName.GetValue(RuntimeHelpers.GetObjectValue(table));
        }

        // fieldname is the display name.
        public static void SetValue(object table, string fieldname, object newValue)
        {
            // Resolves the descriptor by display name, the same way GetValue does, then writes
            // newValue onto the record passed in.
            ContactFieldDescriptor contactFieldDescriptorByDisplayName = GetContactFieldDescriptorByDisplayName(fieldname);
            contactFieldDescriptorByDisplayName.SetValue(RuntimeHelpers.GetObjectValue(table), RuntimeHelpers.GetObjectValue(newValue));
        }

        /// <summary>
        /// Resolves a contact field descriptor by its underlying column name with a
        /// display-name fallback. columnName is preferred; if it's empty or doesn't match
        /// any descriptor the function falls back to display name.
        /// </summary>
        public static ContactFieldDescriptor GetContactField(string columnName, string displayName)
        {
            try
            {
                // The descriptors are fetched once and scanned up to twice: first every descriptor
                // by column name, then every descriptor by display name.
                var descriptors = actapp.ActFramework.Contacts.GetContactFieldDescriptors();
                if (!string.IsNullOrEmpty(columnName))
                {
                    foreach (var d in descriptors)
                        if (string.Equals(d.ColumnName, columnName, StringComparison.OrdinalIgnoreCase)) return d;
                }
                if (!string.IsNullOrEmpty(displayName))
                {
                    foreach (var d in descriptors)
                        if (string.Equals(d.DisplayName, displayName, StringComparison.OrdinalIgnoreCase)) return d;
                }
            }
            catch (Exception ex)
            {
                // A framework failure returns null, just as a name with no match does.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return null;
        }

        public static ContactFieldDescriptor GetContactFieldDescriptorByDisplayName(string sDisplayName)
        {
            // Fetches the descriptors fresh on every call and returns the first match.
            foreach (ContactFieldDescriptor descriptor in actapp.ActFramework.Contacts.GetContactFieldDescriptors())
            {
                // Comparing the upper-cased forms makes "last name" match "Last Name".
                if (Operators.CompareString(sDisplayName.ToUpper(), descriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return descriptor;
                }
            }
            return null;
        }

        // Returns the current display name for a given field name.
        public static string GetContactFieldDescriptorByRealName(string sRealName)
        {
            foreach (ContactFieldDescriptor descriptor in actapp.ActFramework.Contacts.GetContactFieldDescriptors())
            {
                // Matches on descriptor.Name rather than ColumnName or DisplayName, and returns
                // that field's display name, or null when nothing matches.
                if (Operators.CompareString(sRealName.ToUpper(), descriptor.Name.ToUpper(), false) == 0)
                {
                    return descriptor.DisplayName;
                }
            }
            return null;
        }

        // fieldname is the display name.
        public static object GetValueCompany(object table, string fieldname)
        {
            // The company counterpart of GetValue: an unknown display name gives "".
            CompanyFieldDescriptor descriptorByDisplayName = GetCompanyFieldDescriptorByDisplayName(fieldname);
            if (descriptorByDisplayName is null)
            {
                return "";
            }
            return descriptorByDisplayName.GetValue(RuntimeHelpers.GetObjectValue(table));
        }

        /// <summary>
        /// Resolves a company field descriptor by its underlying column name with a
        /// display-name fallback. Mirror of <see cref="GetContactField"/>, scoped to the
        /// Companies table.
        /// </summary>
        public static CompanyFieldDescriptor GetCompanyField(string columnName, string displayName)
        {
            try
            {
                // Same two-pass search as GetContactField, over the company descriptors.
                var descriptors = actapp.ActFramework.Companies.GetCompanyFieldDescriptors();
                if (!string.IsNullOrEmpty(columnName))
                {
                    foreach (var d in descriptors)
                        if (string.Equals(d.ColumnName, columnName, StringComparison.OrdinalIgnoreCase)) return d;
                }
                if (!string.IsNullOrEmpty(displayName))
                {
                    foreach (var d in descriptors)
                        if (string.Equals(d.DisplayName, displayName, StringComparison.OrdinalIgnoreCase)) return d;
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
            // Case-insensitive display-name scan over the company descriptors; null when nothing
            // matches.
            foreach (CompanyFieldDescriptor descriptor in actapp.ActFramework.Companies.GetCompanyFieldDescriptors())
            {
                if (Operators.CompareString(sDisplayName.ToUpper(), descriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return descriptor;
                }
            }
            return null;
        }

        // --------------------------------------------------------------------
        // Shared models
        // --------------------------------------------------------------------

        /// <summary>
        /// One recent dial held in memory: the number dialled and the contact and/or
        /// company record it was dialled from. WhenUtc is used only to prune old records.
        /// </summary>
        public class DialedFromRecord
        {
            /// <summary>
            /// Stays Guid.Empty when the dial was made from a company view.
            /// </summary>
            public System.Guid ContactId;
            /// <summary>
            /// Stays Guid.Empty when the contact's company could not be read.
            /// </summary>
            public System.Guid CompanyId;
            /// <summary>
            /// Holds the normalized key that TakeDialedFromRecord compares against.
            /// </summary>
            public string PhoneKey;
            public System.DateTime WhenUtc;

            /// <summary>
            /// Sets empty defaults. RememberDialedFromRecord assigns WhenUtc again when it creates
            /// a record.
            /// </summary>
            public DialedFromRecord()
            {
                ContactId = System.Guid.Empty;
                CompanyId = System.Guid.Empty;
                PhoneKey = "";
                WhenUtc = System.DateTime.UtcNow;
            }
        }
    }
}
