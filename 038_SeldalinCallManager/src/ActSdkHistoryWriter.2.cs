using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;

namespace Seldalin.CallManager
{
    /// <summary>
    ///     SDK-native implementation of the Text-history writer and the
    ///     phone lookup that navigates to a caller.
    /// </summary>
    public class ActSdkHistoryWriter
    {
        /// <summary>
        /// Always completes synchronously. Every failure is logged and swallowed, so callers never
        /// see an exception from here.
        /// </summary>
        public Task CreateHistoryAsync(HistoryRequest req)
        {
            try
            {
                // Lookup contacts + fix up the type if text-history rows aren't registered.
                ContactList contacts = Module1.WithoutUserContacts(Module1.LookupContactsByPhone(Module1.NormalizePhone(req.PhoneNumber)));
                // With no non-user contact matching the number, nothing is written. This also
                // covers a request that named only a ContactId.
                if (contacts == null || contacts.Count == 0) return Task.CompletedTask;

                string effectiveHistoryTypeName = req.HistoryTypeName;
                string effectiveSubject = req.Subject;
                // An unregistered type name falls back to "To-do Done", and the subject is
                // reworded so the entry can still be identified as a text.
                if (Module1.actapp.ActFramework.Histories.GetHistoryType(effectiveHistoryTypeName) == null)
                {
                    effectiveHistoryTypeName = "To-do Done";
                    effectiveSubject = DescribeWithoutSmsType(req.HistoryTypeName, effectiveSubject);
                }

                // Stored times are local, so UTC request times are converted here using the
                // machine's time zone.
                DateTime localStart = req.StartTimeUtc.ToLocalTime();
                DateTime localEnd = req.EndTimeUtc.ToLocalTime();
                CompanyList companies = Module1.LookupCompaniesFromContacts(contacts);

                Module1.CreateActHistory(contacts, companies, localStart, localEnd, effectiveHistoryTypeName, effectiveSubject, req.Details, null);
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("Text history failed", ex);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        ///     "SMS sent to: " / "SMS received from: " pre-strip used when the caller's history type isn't registered and we fall back to a generic To-do Done carrier.
        /// </summary>
        private static string DescribeWithoutSmsType(string typeName, string subject)
        {
            // An empty subject falls back to the requested type name.
            if (string.IsNullOrWhiteSpace(subject)) return typeName;
            // Example: "To: 555-0100" becomes "SMS sent to: 555-0100". The prefix match ignores
            // case, and Substring drops exactly the prefix length.
            if (subject.StartsWith("To: ", StringComparison.OrdinalIgnoreCase)) return "SMS sent to: " + subject.Substring(4);
            if (subject.StartsWith("From: ", StringComparison.OrdinalIgnoreCase)) return "SMS received from: " + subject.Substring(6);
            return subject;
        }

        /// <summary>
        ///     Looks up the existing contacts by phone via the SDK lookup surface, filters out employee and user hits, and surfaces the matching Act UI screen.
        /// </summary>
        public static void LookupAndNavigateToCaller(string phoneNumber)
        {
            // Numbers rejected by IsLookupablePhone do nothing at all.
            if (Module1.IsLookupablePhone(phoneNumber))
            {
                try
                {
                    // Conservative dedup -- we don't want the same person listed multiple times in the picker when we show a list view.
                    List<Guid> contactIds = new List<Guid>();
                    List<Guid> compIds = new List<Guid>();

                    // Each phone field is searched separately. A failure on one field is swallowed
                    // and the next field is still tried.
                    foreach (ContactFieldDescriptor phoneField in Module1.phoneFields)
                    {
                        try
                        {
                            // Only "+1" is removed before an exact-match lookup, so other
                            // formatting differences can cause a miss.
                            ContactList contacts = Module1.actapp.ActFramework.Lookups.LookupContactsReplace(phoneNumber.Replace("+1", ""), OperatorEnum.Equal, phoneField, true, true).GetContacts(null);
                            if (contacts.Count > 0)
                            {
                                foreach (Contact ct in contacts)
                                {
                                    if (!ct.IsUser)
                                    {
                                        // Filter Employee contacts.
                                        try
                                        {
                                            string idStatus = null;
                                            if (Module1.idStatusField != null) idStatus = Module1.idStatusField.GetValue(ct) as string;
                                            // Any status containing "Employee", in any case, is
                                            // skipped. If reading the status fails, the contact is
                                            // kept.
                                            if (idStatus != null && idStatus.IndexOf("Employee", StringComparison.OrdinalIgnoreCase) >= 0) continue;
                                        }
                                        catch
                                        {
                                        }

                                        // Explicit nothing-to-do case: the current contact is already the one we'd surface, so just leave things alone.
                                        if (Module1.actapp.ApplicationState.CurrentContact != null && Module1.actapp.ApplicationState.CurrentContact.ID == ct.ID && string.CompareOrdinal(Module1.actapp.CurrentViewName ?? "", "Act.UI.IContactDetailView") == 0) return;

                                        // A contact matched by several phone fields is listed only
                                        // once.
                                        if (!contactIds.Contains(ct.ID)) contactIds.Add(ct.ID);

                                        try
                                        {
                                            // Collected company IDs are not used further in this
                                            // method.
                                            if (!compIds.Contains(ct.CompanyID)) compIds.Add(ct.CompanyID);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    // UI changes are marshalled through Invoke. One match opens the detail view
                    // and several matches open the list view.
                    if (contactIds.Count > 0) Module1.actapp.Invoke(new Action(() =>
                    {
                        Module1.actapp.ApplicationState.SetCurrentContactList(Module1.actapp.ActFramework.Contacts.GetContactsByID(null, contactIds.ToArray()), null);

                        if (contactIds.Count == 1)
                        {
                            Module1.actapp.UIContactManager.ShowDetailView();
                        }
                        else
                        {
                            Module1.actapp.UIContactManager.ShowListView();
                        }
                    }));
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
