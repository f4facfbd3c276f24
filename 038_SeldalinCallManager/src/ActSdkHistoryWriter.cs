/*
 * Matches a phone number against Act! contacts and either records a history row on the matches or
 * brings them up in Act's UI. CreateHistoryAsync receives a request that ActHistoryService has
 * already run through ValidateAndNormalize. It does all its work synchronously, hands back a
 * completed task, and logs failures instead of throwing them. LookupAndNavigateToCaller searches
 * each configured phone field, skips users and contacts with an employee status, and switches Act
 * to the contacts it finds. Both rely on shared state and helpers held by Module1, such as the Act
 * application object and its list of phone fields.
 */
using System;
using System.Collections.Generic;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
    /// <summary>
    /// Writes call and text interactions as Act! history rows attached to the
    /// contacts matched by phone number.
    /// </summary>
    public class ActSdkHistoryWriter
    {
        /// <summary>
        /// The task is already complete when the method returns. The lookup and the write run on
        /// the caller's thread, and any exception inside the try, including one caused by a null
        /// req, is logged rather than thrown.
        /// </summary>
        public System.Threading.Tasks.Task CreateHistoryAsync(HistoryRequest req)
        {
            try
            {
                // The number is reduced to its matchable form before the lookup, and the result
                // passes through WithoutUserContacts before the empty check below.
                ContactList contacts = Module1.WithoutUserContacts(Module1.LookupContactsByPhone(Module1.MatchableNumber(req.PhoneNumber)));
                // When no contact matches, nothing is written and nothing is logged.
                if (contacts == null || contacts.Count == 0)
                {
                    return System.Threading.Tasks.Task.CompletedTask;
                }

                // For SMS rows prefer the configured SMS type if it exists in
                // Act; otherwise fall back to Todo/Done and keep the direction
                // text in the subject.
                string typeName = Module1.ExistingSmsType(req.HistoryTypeName);
                string subject = req.Subject;
                if (Operators.CompareString(typeName, "", false) == 0)
                {
                    typeName = Language.ActTypeTodoDone();
                    subject = DescribeWithoutSmsType(req.HistoryTypeName, req.PhoneNumber, subject);
                }

                // Act expects the history dates in local time.
                DateTime start = req.StartTimeUtc.ToLocalTime();
                // Both conversions treat a DateTime whose Kind is Unspecified as UTC, and a value
                // whose Kind is already Local is returned unchanged.
                DateTime end = req.EndTimeUtc.ToLocalTime();
                // Companies are derived from the matched contacts and passed to CreateActHistory
                // together with them.
                CompanyList companies = Module1.LookupCompaniesFromContacts(contacts);
                Module1.CreateActHistory(contacts, companies, start, end, typeName, subject, req.Details, null);
            }
            catch (Exception ex)
            {
                // Because the exception is logged and not rethrown, the caller learns of no
                // failure, and the same completed task is returned as on success.
                ErrorLog.LogError("Text history failed", ex);
            }

            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Builds a fallback subject when Act has no SMS history type. Type names are compared
        /// ignoring case. For example, a sent type whose number formats as R gives the localized
        /// "SMS sent to: R", and an empty formatted number drops the target. Any other type keeps
        /// the caller's subject, or uses the type name when the subject is blank.
        /// </summary>
        private static string DescribeWithoutSmsType(string typeName, string phoneNumber, string subject)
        {
            string readable = API.FormatPhoneNumberNicely(phoneNumber);
            if (string.Equals(typeName, Language.ActTypeSmsSent(), StringComparison.OrdinalIgnoreCase))
            {
                if (Operators.CompareString(readable, "", false) == 0)
                {
                    return Language.T("HistorySmsSentPlain", "SMS sent", new object[0]);
                }
                return Language.T("HistorySmsSentTo", "SMS sent to: {0}", new object[] { readable });
            }

            if (string.Equals(typeName, Language.ActTypeSmsReceived(), StringComparison.OrdinalIgnoreCase))
            {
                if (Operators.CompareString(readable, "", false) == 0)
                {
                    return Language.T("HistorySmsReceivedPlain", "SMS received", new object[0]);
                }
                return Language.T("HistorySmsReceivedFrom", "SMS received from: {0}", new object[] { readable });
            }

            return (subject == null || string.IsNullOrWhiteSpace(subject)) ? typeName : subject;
        }

        #region Act SDK path

        /// <summary>
        /// Shows the contacts matching the given phone number in Act's UI:
        /// the detail view for a single match, the list view otherwise.
        /// The UI work is marshalled onto Act's UI thread.
        /// </summary>
        public static void LookupAndNavigateToCaller(string phoneNumber)
        {
            // Numbers that fail IsLookupablePhone are ignored without touching the UI.
            if (!Module1.IsLookupablePhone(phoneNumber))
            {
                return;
            }

            try
            {
                List<Guid> idList = new List<Guid>();
                List<Guid> companyList = new List<Guid>();

                string matchable = Module1.MatchableNumber(phoneNumber);
                // Each phone field is queried separately. The inner catch swallows a failure on
                // one field so the remaining fields are still tried. A contact found through
                // several fields is added only once.
                foreach (ContactFieldDescriptor phoneField in Module1.phoneFields)
                {
                    try
                    {
                        // Matching uses OperatorEnum.EqualTo against the matchable form, so
                        // partial numbers do not match.
                        ContactList contacts = Module1.actapp.ActFramework.Lookups
                            .LookupContactsReplace(matchable, OperatorEnum.EqualTo, phoneField, true, true)
                            .GetContacts(null);

                        if (contacts.Count > 0)
                        {
                            foreach (Contact contact in contacts)
                            {
                                if (!contact.IsUser)
                                {
                                    try
                                    {
                                        string status = null;
                                        // The status field is optional. When it is absent or its
                                        // value is not a string, status stays null and the contact
                                        // is kept. A contact whose status contains "Employee" in
                                        // any case, such as "Former employee", is skipped.
                                        if (Module1.idStatusField != null)
                                        {
                                            status = Module1.idStatusField.GetValue(contact) as string;
                                        }
                                        if (status != null && status.IndexOf("Employee", StringComparison.OrdinalIgnoreCase) >= 0)
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Calling Set and then Clear records the Visual Basic
                                        // error state and discards it at once, so a failed status
                                        // read only means the contact is not filtered out.
                                        ProjectData.SetProjectError(ex);
                                        ProjectData.ClearProjectError();
                                    }

                                    // This returns from the whole method, not just the loop. If
                                    // the matching contact is already open in Act's detail view,
                                    // no further matches are collected and the UI is left alone,
                                    // even when earlier fields found other contacts.
                                    if (Module1.actapp.ApplicationState.CurrentContact != null && Module1.actapp.ApplicationState.CurrentContact.ID == contact.ID && Operators.CompareString(Module1.actapp.CurrentViewName, "Act.UI.IContactDetailView", false) == 0)
                                    {
                                        // Already on this contact: nothing to navigate.
                                        return;
                                    }

                                    if (!idList.Contains(contact.ID))
                                    {
                                        idList.Add(contact.ID);
                                    }
                                    try
                                    {
                                        if (!companyList.Contains(contact.CompanyID))
                                        {
                                            companyList.Add(contact.CompanyID);
                                        }
                                    }
                                    catch (Exception ex2)
                                    {
                                        ProjectData.SetProjectError(ex2);
                                        ProjectData.ClearProjectError();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex3)
                    {
                        ProjectData.SetProjectError(ex3);
                        ProjectData.ClearProjectError();
                    }
                }
                // With no surviving matches, the UI is not changed.
                if (idList.Count > 0)
                {
                    // Never drive Act's UI directly from a background
                    // thread - marshal onto the UI thread.
                    Module1.actapp.Invoke(new Action(delegate
                    {
                        // The matches become Act's current contact list first, so the view opened
                        // next is based on this list.
                        Module1.actapp.ApplicationState.SetCurrentContactList(Module1.actapp.ActFramework.Contacts.GetContactsByID(null, idList.ToArray()), null);
                        if (idList.Count == 1)
                        {
                            Module1.actapp.UIContactManager.ShowDetailView();
                            return;
                        }
                        Module1.actapp.UIContactManager.ShowListView();
                    }));
                }
            }
            catch (Exception ex4)
            {
                // Any failure outside the per-field and per-contact handlers is discarded the same
                // way.
                ProjectData.SetProjectError(ex4);
                ProjectData.ClearProjectError();
            }
        }
        #endregion
    }
}
