/*
 * Calls the web API to record emails as contact history, to create, update, look up and delete
 * calendar activities, and to fill in-memory caches of history, activity and priority types.
 * AddContactHistory is the main path. It picks a history type and timestamp from the mail item's
 * folder, posts the history, and can then upload the saved message file as an attachment under the
 * new history id. Most methods log entry and exit and catch every exception. They log the error
 * and report failure through a null, empty or false result instead of throwing. The three caches
 * are public properties that callers read once the Build methods have run.
 */
using Act.Outlook.API.Services.Companies;
using Act.Outlook.API.Services.Integration;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace Act.Outlook.API.Services.Activities
{
    public class ActivityService : IActivityService
    {
        #region Private Members
        /// <summary>
        /// History type ids that AddContactHistory writes to HistoryTypeID: 104 for auto-attached
        /// inbox mail, 16 for mail in the Sent folder and 102 for any other case.
        /// </summary>
        private const int HISTORYTYPE2_EMAILAUTOATTACHED = 104;
        private const int HISTORYTYPE2_EMAILSENT = 16;
        private const int HISTORYTYPE2_EMAIL_ATTACHMENT = 102;

        private const string TypeName = "ActivityService";

        private ILogSupport _logSupport;
        private Act.WebAPI.Repository.IApiClient _aplClient;
        private IAttachmentsClient _attachmentsClient;
        private IPreferenceService _preferenceService;
        private IContactService _contactService;
        #endregion

        /// <summary>
        /// Keyed by the upper-cased, trimmed type name; only BuildHistoryTypeCache fills it, and
        /// nothing here ever clears it.
        /// </summary>
        public Dictionary<string, HistoryType2> HistoryTypeCache { get; private set; } = new Dictionary<string, HistoryType2>();
        public List<ActivityType> ActivityTypeCache { get; private set; } = new List<ActivityType>();
        public List<PriorityType> PriorityTypeCache { get; private set; } = new List<PriorityType>();

        #region Constructor
        public ActivityService(Act.WebAPI.Repository.IApiClient client, IAttachmentsClient attachments, IPreferenceService preferenceService, IContactService contacts, ILogSupport logSupport)
        {
            _logSupport = logSupport;
            _aplClient = client;
            _attachmentsClient = attachments;
            _preferenceService = preferenceService;
            _contactService = contacts;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the new history id. It returns an empty string when there are no contacts or the
        /// option is None, and null if posting the history throws. If only the attachment upload
        /// fails, the id is still returned, because it is stored before the upload starts.
        /// </summary>
        public async Task<string> AddContactHistory(EmailOrigination origination, IEnumerable<EmbeddedContact> contacts, Integration.MailItemData mailItemData, HistoryEmailRecordingOption historyEmailRecordingOption, bool allowEmailAttachments, bool isPrivate, bool isAutoAttach)
        {
            string historyId = null;

            _logSupport.BeginMethod(TypeName, "AddContactHistory");
            try
            {
                _logSupport.LogDebug($"MailItemRootFolder {mailItemData.MailItemRootFolder} historyEmailRecordingOption {historyEmailRecordingOption.ToString()} isPrivate {isPrivate}");

                // The default timestamp depends on the origination: received mail uses the
                // received time, and other mail uses the sent-on time through GetSentOnDate. The
                // folder checks below can override both the date and the type.
                DateTimeOffset sentOnDate = origination == EmailOrigination.Recieved ? new DateTimeOffset(mailItemData.ReceivedTime) : GetSentOnDate(mailItemData.SentOn);

                // Case trace: Inbox with isAutoAttach gives type 104 and the received time; Inbox
                // without it gives 102; Sent gives 16 and the sent-on time; any other folder keeps
                // 102 and the origination-based date.
                int? recType2 = HISTORYTYPE2_EMAIL_ATTACHMENT;
                if (mailItemData.MailItemRootFolder == MailItemRootFolder.Inbox)
                {
                    recType2 = isAutoAttach ? HISTORYTYPE2_EMAILAUTOATTACHED : HISTORYTYPE2_EMAIL_ATTACHMENT;
                    sentOnDate = new DateTimeOffset(mailItemData.ReceivedTime);
                }
                else if (mailItemData.MailItemRootFolder == MailItemRootFolder.Sent)
                {
                    recType2 = HISTORYTYPE2_EMAILSENT;
                    sentOnDate = GetSentOnDate(mailItemData.SentOn);
                }

                _logSupport.LogDebug("build history");
                var history = new Act.WebAPI.Contracts.History()
                {
                    Contacts = contacts.Select(ab => new Act.WebAPI.Contracts.EmbeddedContact { Id = ab.Id, DisplayName = ab.DisplayName }).ToList(),
                    EndTime = sentOnDate,
                    HistoryTypeID = recType2,
                    IsPrivate = isPrivate,
                    StartTime = sentOnDate,
                };

                // With no contacts nothing is posted, and the caller gets an empty string rather
                // than null.
                if (!history.Contacts.Any())
                {
                    _logSupport.LogDebug($"No History Contacts");
                    return string.Empty;
                }

                // Every option that posts sets Regarding to the subject, and only
                // DateTimeSubjectMessage also copies the HTML body into Details. EmailAsAttachment
                // stores just the subject here and adds the message file after the post.
                switch (historyEmailRecordingOption)
                {
                    case HistoryEmailRecordingOption.None:
                        return string.Empty;

                    case HistoryEmailRecordingOption.DateTimeSubjectMessage:
                        history.Regarding = mailItemData.Subject;
                        history.Details = mailItemData.HTMLBody;
                        break;

                    case HistoryEmailRecordingOption.DateTimeSubject:
                    case HistoryEmailRecordingOption.EmailAsAttachment: // Create History then Create Attachment after
                        history.Regarding = mailItemData.Subject;
                        break;
                }

                _logSupport.LogDebug("HistoryPostAsync(history)");
                var historyResponse = await _aplClient.HistoryPostAsync(history, new CancellationToken()).ConfigureAwait(false);
                _logSupport.LogDebug($"historyResponse.StatusCode {historyResponse.StatusCode} - Id {historyResponse.Result.Id}");
                historyId = historyResponse.Result.Id;

                // Three gates must all pass before the upload: the chosen option, the caller's
                // allowEmailAttachments flag, and the ALLOW_EMAIL_ATTACHMENTS preference. That
                // preference is upper-cased before it is compared with TRUE, so "true" and "True"
                // both pass.
                if ((historyEmailRecordingOption == HistoryEmailRecordingOption.EmailAsAttachment) && allowEmailAttachments)
                {
                    _logSupport.LogDebug($"HistoryPostAsync({historyId}): EmailAsAttachment");
                    if (_preferenceService.Preferences["ALLOW_EMAIL_ATTACHMENTS"].Value.ToString().ToUpper() == "TRUE")
                    {
                        _logSupport.LogDebug($"HistoryPostAsync({historyId}): ALLOW_EMAIL_ATTACHMENTS");
                        _logSupport.LogDebug($"HistoryPostAsync({mailItemData.MSGFileName})");

                        // Opens the saved message file read-only and uploads it under the history
                        // id; the using block closes the file once the upload finishes or throws.
                        using (FileStream stream = new FileStream(mailItemData.MSGFileName, FileMode.Open, FileAccess.Read))
                        {
                            var attachmentResponse = await _attachmentsClient.HistoryPostAsync(historyId, new Act.WebAPI.Contracts.FileParameter(stream, mailItemData.MSGFileName, "application/x-www-form-urlencoded"), new CancellationToken()).ConfigureAwait(false);
                        }
                    }
                    else
                    {
                        _logSupport.LogDebug($"HistoryPostAsync({historyId}): ALLOW_EMAIL_ATTACHMENTS does not allow EmailAsAttachment");
                    }
                }
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "AddContactHistory");
            }

            _logSupport.EndMethod(TypeName, "AddContactHistory");
            return historyId;
        }

        private DateTimeOffset GetSentOnDate(DateTime datetime)
        {           
            // A minimum value or a year of 4501 is replaced by the current local time. Any other
            // value keeps its own date and is converted to an offset according to its Kind.
            if (datetime == DateTime.MinValue || datetime.Year == 4501)
                return DateTime.Now;
            return new DateTimeOffset(datetime);
        }

        /// <summary>
        /// Maps each Contact to an embedded contact, using FullName as the display name, and passes
        /// them to AddContactHistory, so the same return rules apply.
        /// </summary>
        public async Task<string> AddHistory(EmailOrigination emailOriginator, IEnumerable<Contact> contacts, MailItemData mailItemData, HistoryEmailRecordingOption historyEmailRecordingOption, bool allowEmailAttachments, bool isPrivate, bool isAutoAttach)
        {
            var embeddedContacts = contacts.Select(ab => new EmbeddedContact { Id = ab.Id, DisplayName = ab.FullName }).ToList();

            var historyId = await AddContactHistory(emailOriginator, embeddedContacts, mailItemData, historyEmailRecordingOption, allowEmailAttachments, isPrivate, isAutoAttach);

            return historyId;
        }

        /// <summary>
        /// Replaces any contacts already on the history with the single given contact, then posts
        /// it. Returns the new id, or an empty string if the call throws.
        /// </summary>
        public async Task<string> AddHistory(Act.WebAPI.Contracts.History history, Act.WebAPI.Contracts.Contact contact)
        {
            var embed = new EmbeddedContact { Id = contact.Id, DisplayName = contact.FullName };
            var lst = new List<EmbeddedContact>() { embed };

            history.Contacts = lst;

            try
            {
                var historyResponse = await _aplClient.HistoryPostAsync(history, new CancellationToken()).ConfigureAwait(false);

                return historyResponse.Result.Id;
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "AddHistory");
            }

            return string.Empty;
        }

        /// <summary>
        /// Posts a new activity and returns the id the server assigns, or null if the request or
        /// reading its result throws.
        /// </summary>
        public async Task<string> AddActivityOccurrence(Act.WebAPI.Contracts.ActivityOccurrence activityOccurrence)
        {
            _logSupport.BeginMethod(TypeName, "AddActivityOccurrence");
            string activityOccurrenceId = null;

            try
            {
                _logSupport.LogDebug($"{activityOccurrence.ActivityTypeName} {activityOccurrence.Location} {activityOccurrence.Subject} {activityOccurrence.StartTime} {activityOccurrence.EndTime}");
                _logSupport.LogDebug($"ContactPostAsync(contact)");
                var contactResponse = await _aplClient.ActivitiesPostAsync(activityOccurrence, new CancellationToken()).ConfigureAwait(false);
                _logSupport.LogDebug($"contactResponse.StatusCode {contactResponse.StatusCode} - Id {contactResponse.Result.Id}");
                activityOccurrenceId = contactResponse.Result.Id;
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "AddActivityOccurrence");
            }

            _logSupport.EndMethod(TypeName, "AddActivityOccurrence");
            return activityOccurrenceId;
        }

        /// <summary>
        /// Sends the occurrence to the PUT endpoint under its own Id. Returns the id from the
        /// response, or null on any exception.
        /// </summary>
        public async Task<string> UpdateActivityOccurrence(ActivityOccurrence activityOccurrence)
        {
            _logSupport.BeginMethod(TypeName, "UpdateActivityOccurrence");
            string activityOccurrenceId = null;
            try
            {
                _logSupport.LogDebug($"{activityOccurrence.ActivityTypeName} {activityOccurrence.Location} {activityOccurrence.Subject} {activityOccurrence.StartTime} {activityOccurrence.EndTime}");
                _logSupport.LogDebug($"ContactPostAsync(contact)");
                var contactResponse = await _aplClient.ActivitiesPutAsync(activityOccurrence.Id, activityOccurrence, new CancellationToken()).ConfigureAwait(false);
                _logSupport.LogDebug($"contactResponse.StatusCode {contactResponse.StatusCode} - Id {contactResponse.Result.Id}");
                activityOccurrenceId = contactResponse.Result.Id;
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "UpdateActivityOccurrence");
            }

            _logSupport.EndMethod(TypeName, "UpdateActivityOccurrence");
            return activityOccurrenceId;
        }

        public bool CreateActivity(object outlookItem, ContactMatchLists contacts, Preferences.OptionsWrapper wrapper)
        {
            return true;
        }

        /// <summary>
        /// delete an activity from the Act! Calendar
        /// </summary>
        public async Task<bool> DeleteActivtyFromActCalendar(string id)
        {
            // OK, NoContent and NotFound all count as success, so deleting an activity that is
            // already gone returns true; any other status returns false.
            ApiResponse response = null;
            try
            {
                response = await _aplClient.ActivitiesDeleteAsync(id, default);
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent || response.StatusCode == HttpStatusCode.NotFound)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    return true;
            }
            return false;
        }

        public Act.WebAPI.Contracts.ActivityOccurrence GetActivityByExternalId(string globalId)
        {
            try
            {
                // Reads Result instead of awaiting, so the calling thread blocks until the
                // response arrives.
                var result = _aplClient.ActivityGetByGlobalIdAsync(globalId, new CancellationToken());
                var response = result.Result;
                // Only a 200 response yields a value, the first occurrence in the returned list;
                // any other status or an exception gives null.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var occurrence = response.Result[0];

                    return occurrence;
                }
            }
            catch(Exception e)
            {
                _logSupport.LogError(e, "GetActivityByExternalId");
            }
            return null;
        }

        /// <summary>
        /// Create the HistoryType Cache
        /// </summary>
        public async Task<bool> BuildHistoryTypeCache()
        {
            bool success = false;
            _logSupport.BeginMethod(TypeName, "BuildHistoryTypeCache");
            try
            {
                var result = _aplClient.HistoryTypesGetAsync(new CancellationToken()).ConfigureAwait(false);
                var results = await result;
                foreach (HistoryType2 h in results.Result)
                {
                    // Upper-casing and trimming means "Email Sent " and "EMAIL SENT" share one
                    // key, and the first one returned wins. Existing entries are kept, so repeated
                    // calls only add names that are not cached yet.
                    var key = h.Name.ToUpper().Trim();
                    if (!HistoryTypeCache.Keys.Contains(key))
                    {
                        HistoryTypeCache.Add(key, h);
                    }
                }

                success = true;
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "BuildHistoryTypeCache");
            }

            _logSupport.EndMethod(TypeName, "BuildHistoryTypeCache");
            return success;
        }

        public async Task<bool> BuildActivityTypeCache()
        {
            bool success = false;
            _logSupport.BeginMethod(TypeName, "BuildActivityTypeCache");
            try
            {
                var result = await _aplClient.ActivityTypesGetAsync(new CancellationToken()).ConfigureAwait(false);
                // Each successful call replaces the whole list; on failure the previous list stays
                // in place.
                ActivityTypeCache = result.Result.ToList();
                success = true;
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "BuildActivityTypeCache");
            }

            _logSupport.EndMethod(TypeName, "BuildActivityTypeCache");
            return success;
        }


        public async Task<bool> BuildPriorityTypeCache()
        {
            // Once the cache holds any priority, the API is not called again. A failed load leaves
            // the cache empty, so the next call retries.
            if (this.PriorityTypeCache.Count > 0)
                return true;

            bool success = false;
            _logSupport.BeginMethod(TypeName, "BuildPriorityTypeCache");
            try
            {
                var result = await _aplClient.ActivityPrioritiesGetAsync(new CancellationToken()).ConfigureAwait(false);
                // Keeps only priorities whose IsActive is true, so null counts as inactive, and
                // sorts by Id with a missing Id treated as 0; for example, ids 3, null and 1 come
                // out as null, 1, 3.
                PriorityTypeCache = result.Result.Where(p => p.IsActive == true).OrderBy(p => p.Id ?? 0).ToList();
                success = true;
            }
            catch (Exception e)
            {
                _logSupport.LogError(e, "BuildPriorityTypeCache");
            }

            _logSupport.EndMethod(TypeName, "BuildPriorityTypeCache");
            return success;
        }

        #endregion
    }
}
