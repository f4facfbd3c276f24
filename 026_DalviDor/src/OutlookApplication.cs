/*
 * Wraps the running Outlook instance for the add-in and turns Outlook events into work against the
 * primary database. It keeps the application, session, explorer and inspector objects in static
 * fields, and it tracks each open explorer and inspector window in a wrapper list whose entries
 * remove themselves when the window closes. After MAPI logon, HookEvents wires the handlers. From
 * then on, selection changes push the selected mail or contact to the event service, sent and
 * received mails are recorded as history, and added appointments can become activities. A
 * one-minute sliding cache of mail entry IDs stops NewMailEx and ItemAdd from recording the same
 * mail twice. On quit the handlers scan for deleted appointments, then release the COM references
 * and force a garbage collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using System.Threading.Tasks;
using System.Windows;
using System.Diagnostics;
using System.Windows.Threading;
using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Activities;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.UI.ViewModels;
using DalviDor.Properties;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API.Services.Preferences;
using System.Security.Policy;
using Act.Outlook.UI.Dialogs;
using System.Runtime.Caching;
using System.Threading;
using Act.WebAPI;
using Act.WebAPI.Contracts;

namespace DalviDor
{
    /// <summary>
    /// Class wrap outlook application for ACT
    /// </summary>
    public partial class OutlookApplication : IOutlookApplication
    {
        /// <summary>
        /// Resolved once, when the type is initialized, and shared by every instance; TypeName is
        /// the label passed to BeginMethod and EndMethod.
        /// </summary>
        private static readonly ILogSupport Log = ServiceContainer.Current.Get<ILogSupport>();
        private const string TypeName = nameof(OutlookApplication);

        #region Global values

        /// This cache holds a list of the Entry ID's of the email items we've already notified to add into the DB
        private static readonly CacheItemPolicy EmailEntryIdCacheEvictionPolicy = new CacheItemPolicy()
        {
            SlidingExpiration = new TimeSpan(0, 1, 0)
        };

        /// <summary>
        /// Static, so it is shared by all instances. It is keyed by mail EntryID and holds a weak
        /// Outlook reference to the item as its value. The sliding policy above makes an entry
        /// expire one minute after it was last used. MailItemIsCached is the only reader and
        /// writer, and it locks on this object.
        /// </summary>
        private static readonly MemoryCache EmailEntryIdCache =
            new MemoryCache("HandledMailItemEntryIds", null);

        /// <summary>
        /// Instance of Microsoft Outlook application
        /// </summary>
        internal static Microsoft.Office.Interop.Outlook.Application m_Application;

        /// <summary>
        /// Namespace object of Outlook application
        /// </summary>
        internal static NameSpace m_Session;

        /// <summary>
        /// Collection of Microsoft Outlook explorer window
        /// </summary>
        internal static Explorers m_Explorers;

        /// <summary>
        /// List of Explorer window which are opened
        /// </summary>
        internal static List<OutlookExplorer> m_ExplorerWindows;

        /// <summary>
        /// Collection of Microsoft Outlook inspector window
        /// </summary>
        internal static Inspectors m_Inspectors;

        /// <summary>
        /// List of inspector window which are opened
        /// </summary>
        internal static List<OutlookInspector> m_InspectorWindows;

        /// <summary>
        /// Holds the contact email field names after the first successful load. Only a non-empty
        /// list counts as cached, so an empty result is fetched again on the next call.
        /// </summary>
        private List<string> _fields;

        #endregion

        #region  Public Methods and Properties

        /// <summary>
        /// Instance of Microsoft Outlook application
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Application Application
        {
            get
            {
                return m_Application;
            }
        }

        /// <summary>
        /// Namespace object of Outlook application
        /// </summary>
        public Microsoft.Office.Interop.Outlook.NameSpace Session
        {
            get
            {
                return m_Session;
            }
        }

        /// <summary>
        ///  Returns collection of Microsoft Outlook explorer window
        /// </summary>
        public static List<OutlookExplorer> ExplorerWindows
        {
            get
            {
                // Filled by the NewExplorer handler and emptied on quit. The list is static, so
                // every instance sees the same windows.
                return m_ExplorerWindows;
            }
        }

        /// <summary>
        /// Returns collection of Microsoft Outlook inspector window
        /// </summary>
        public static List<OutlookInspector> InspectorWindows
        {
            get
            {
                return m_InspectorWindows;
            }
        }

        /// <summary>
        /// Return a current explorer object which is having focus
        /// </summary>
        public static Explorer ActiveExplorer
        {
            get
            {
                // Calls into Outlook on each read. Outlook returns null when no explorer window
                // exists, which is why callers such as GetCurrentSenderEmail test for null first.
                return m_Application.ActiveExplorer();
            }
        }

        /// <summary>
        /// Returns the cached field names when there are any. Otherwise it refreshes the server
        /// cache, queries the primary database for contact email fields and keeps only their names.
        /// The result is used as the search fields when emails are matched to contacts.
        /// </summary>
        public async Task<List<string>> EmailFields()
        {
            Log.BeginMethod(TypeName, nameof(EmailFields));

            if( _fields != null && _fields.Count > 0 )
                return _fields;

            var db = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase;
            try
            {
                // A failed refresh is only logged; the field query below still runs against
                // whatever the server cache holds.
                var response = await db.RefreshServerCache();
            }
            catch (System.Exception e)
            {
                Log.LogError(e);
            }

            var dbFields = await db.Contacts.GetContactEmailFields(db.CancellationToken);
            // Stored in _fields, so any later caller gets this list without another server call.
            _fields = dbFields.Select(f => f.name).ToList();

            Log.EndMethod(TypeName, nameof(EmailFields));
            return _fields;
        }

        /// <summary>
        /// Refresh event from the event bus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutLookEventService_RefreshCurrentView(object sender, EventArgs e)
        {
            // Passing true asks the event service to mark the active item dirty and re-evaluate
            // its links, not just to swap the item.
            UpdateOutlookBar(true);
        }

        /// <summary>
        /// Toggle sidebar event from the event bus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutLookEventService_OnToggleSidebar(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the email is haspened it will invoked this event.
        /// Populates the event args with an email template we can use to compose a reply email.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutlookApplication_OnGetEmailTemplateCreate(object sender, OutlookEmailTemplateEventArgs e)
        {
            // With no inspector window in front, the template comes from the explorer selection.
            // Outlook collections are 1-based, so Selection[1] is the first selected item. A first
            // item that is not a mail leaves EmailTemplate unchanged.
            if (null == Application.ActiveInspector())
            {
                if (ActiveExplorer.Selection.Count > 0)
                {
                   
                    if (ActiveExplorer.Selection[1] is MailItem selectedMailItem)
                    {
                        e.EmailTemplate = selectedMailItem.HTMLBody;
                    }
                }
            }
            else
                if (Application.ActiveInspector().CurrentItem != null)
            {
                // When an inspector is active, its open item is used instead of the explorer
                // selection, but only when that item is a mail.
                if (Application.ActiveInspector().CurrentItem is MailItem currentMailItem)
                {
                    e.EmailTemplate = currentMailItem.HTMLBody;
                }
            }
        }

        /// <summary>
        /// When the create email event is raised it will fire this event.
        /// Email event request create email window without interference of ACT
        /// context.
        /// This will also not push the active email in ACib bar if it is sent from this event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutlookApplication_OnEmailCreate(object sender, OutlookCreateEmailEventArgs e)
        {
            // Declared outside the try so the finally block can release whatever was created, even
            // when setting a property throws.
            MailItem mailItem = null;
            try
            {
                // Builds a new mail addressed to the requested address with low importance.
                // Display(false) opens it in a non-modal window, so this handler returns at once.
                mailItem = (MailItem)Application.CreateItem(OlItemType.olMailItem);
                mailItem.To = e.EmailAddress;
                mailItem.Importance = OlImportance.olImportanceLow;
                mailItem.Display(false);
            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed, so the raiser of the create-email event gets no
                // exception back.
                Log.LogError(ex);
            }
            finally
            {
                if(mailItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(mailItem);
                }
            }
           
        }

        /// <summary>
        /// Release resources when user quit outlook.
        /// </summary>
        private void OutlookApplication_Quit()
        {
            try
            {
                // Order matters here: the appointment watcher scans for deletes while Application
                // is still a live reference, the window lists are cleared next, and only the
                // finally block releases the COM objects.
                Log.LogDebug($">>{nameof( OutlookApplication_Quit)}" );
                // Check to see if any appointments need to be deleted when OUtlook is shutdown
                DalviDor.Services.IAppointmentWatcher watcher = ServiceContainer.Current.Get<DalviDor.Services.IAppointmentWatcher>();
                // The watcher service may not be registered; the null-conditional call then skips
                // the scan.
                watcher?.ScanForDeletes( Application );

                m_InspectorWindows.Clear();
                m_ExplorerWindows.Clear();
                Log.LogDebug($"<<{nameof(OutlookApplication_Quit)}" );
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
            finally
            {
                // This runs in finally, so the accounts and COM objects are released even when the
                // delete scan or the clearing throws.
                foreach (var e in EmailAccounts)
                    e.Release();
                _ReleaseComObject(m_Inspectors);
                _ReleaseComObject(m_Explorers);
                _ReleaseComObject(m_Application);
                // Forces a collection and waits for finalizers, so the runtime wrappers just
                // released are cleaned up before Outlook finishes shutting down.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// This will need when user want to create sticky explorer window
        /// which always appear on the screen even user drag open a Outlook
        /// window in second monitor.
        /// </summary>
        /// <param name="explorer">Explorer window which open</param>
        private void OutlookApplication_NewExplorer(Explorer explorer)
        {
            OutlookExplorer ace = null;
            try
            {
                Log.LogDebug($">>{nameof(OutlookApplication_NewExplorer)}");
                // Invalidating the ribbon makes Outlook ask its controls for their state again for
                // the new window; the null checks cover a ribbon that is not loaded.
                Globals.Ribbons.ActRibbon?.RibbonUI?.Invalidate();
                // FindOutlookExplorer matches on the Explorer object reference. Only a window not
                // yet tracked gets a wrapper and a Close subscription, so a repeated NewExplorer
                // for the same window adds no second handler.
                if ((ace = FindOutlookExplorer(explorer)) == null)
                {
                    ace = new OutlookExplorer(explorer);
                    Log.LogDebug($"{nameof( OutlookApplication_NewExplorer)}: {ace.Explorer.GetHashCode()}");
                    m_ExplorerWindows.Add(ace);
                    ace.Close += OutlookApplication_ExplorerClose;
                }
                Log.LogDebug($"<<{nameof(OutlookApplication_NewExplorer)}");
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
            finally
            {
                ace = null;
            }
        }

        /// <summary>
        /// Release all resources when explorer window is closed.
        /// </summary>
        /// <param name="sender">Explorer window object</param>
        /// <param name="e">Empty event args</param>
        private void OutlookApplication_ExplorerClose(object sender, EventArgs e)
        {
            OutlookExplorer ace = null;
            try
            {
                Log.LogDebug($">>{nameof( OutlookApplication_ExplorerClose)}");
                // A sender of any other type throws on this cast, and the catch below only logs
                // it.
                ace = (OutlookExplorer)sender;
                Log.LogDebug($"{nameof(OutlookApplication_ExplorerClose)}({ace.Explorer.GetHashCode()})");
                // Unsubscribing before removal leaves the closed wrapper with no reference back to
                // this instance.
                ace.Close -= OutlookApplication_ExplorerClose;
                m_ExplorerWindows.Remove(ace);
                Log.LogDebug($"<<{nameof(OutlookApplication_ExplorerClose)}({ace.Explorer.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
            finally
            {
                ace = null;
            }

        }

        /// <summary>
        /// Add new inspector window to the list only when the window
        /// is not already present.
        /// </summary>
        /// <param name="inspector">Current inspector window</param>
        private void OutlookApplication_NewInspector(Inspector inspector)
        {
            OutlookInspector inspectorWindow = null;
            try
            {
                Log.LogDebug($">>{nameof(OutlookApplication_NewInspector)}");
                Globals.Ribbons.ActRibbon?.RibbonUI?.Invalidate();
                // Same dedupe rule as for explorers: only an untracked inspector is wrapped, added
                // and subscribed to Close.
                if ((inspectorWindow = FindOutlookInspector(inspector)) == null)
                {
                    inspectorWindow = new OutlookInspector(inspector);
                    Log.LogDebug($"{nameof(OutlookApplication_NewInspector)}({inspectorWindow.Inspector.GetHashCode()})");
                    m_InspectorWindows.Add(inspectorWindow);
                    inspectorWindow.Close += OutlookApplication_InspectorClose;
                }
                // When the inspector was already tracked, this logs the hash of the existing
                // wrapper's inspector.
                Log.LogDebug($"<<{nameof(OutlookApplication_NewInspector)}({inspectorWindow.Inspector.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
            finally
            {
                inspectorWindow = null;
            }
        }

        /// <summary>
        /// Release all resources for inspector window which is closed
        /// by user.
        /// </summary>
        /// <param name="sender">Inspector window object</param>
        /// <param name="e">Event arguments</param>
        private void OutlookApplication_InspectorClose(object sender, EventArgs e)
        {
            OutlookInspector inspectorWindow = null;
            try
            {
                Log.LogDebug($">>{nameof(OutlookApplication_InspectorClose)}");
                // Mirrors the explorer close path. A sender that is not an OutlookInspector throws
                // on the cast and is only logged.
                inspectorWindow = (OutlookInspector)sender;
                Log.LogDebug($"{nameof(OutlookApplication_InspectorClose)}({inspectorWindow.Inspector.GetHashCode()})");
                inspectorWindow.Close -= OutlookApplication_InspectorClose;
                m_InspectorWindows.Remove(inspectorWindow);
                Log.LogDebug($"<<{nameof( OutlookApplication_InspectorClose)}({inspectorWindow.Inspector.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
            finally
            {
                inspectorWindow = null;
            }
        }

        /// <summary>
        /// Login into mapi is complete user can use Outlook functionality.
        /// </summary>
        private void OutlookApplication_MAPILogonComplete()
        {
            try
            {
                Log.LogDebug( $">>{nameof(OutlookApplication_MAPILogonComplete)}({m_Application.GetHashCode()})" );
                // The event handlers are wired only after MAPI logon completes, so the handlers
                // never run before the session is usable.
                HookEvents();
                Log.LogDebug( $"<<{nameof(OutlookApplication_MAPILogonComplete)}({m_Application.GetHashCode()})" );
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
        }

        /// <summary>
        /// Reads the sender of the first selected item. It returns null when there is no explorer,
        /// when nothing is selected or when the first item is not a mail.
        /// </summary>
        public RecipientInfo GetCurrentSenderEmail()
        {
            if (ActiveExplorer == null) return null;
            if (ActiveExplorer.Selection.Count == 0) return null;

            RecipientInfo ri = new RecipientInfo();
            if (ActiveExplorer.Selection[1] is Microsoft.Office.Interop.Outlook.MailItem item)
            {
                // MailItemData is disposed before the mail's runtime wrapper is released below, so
                // the wrapper is not released while the data object is still using it.
                using (var data =
                    new MailItemData(this, item))
                {
                    ri.EmailAddress = data.Originator.EmailAddress;
                    ri.DisplayName = data.Originator.DisplayName;
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(item);

                return ri;
            }

            return null;
        }

        /// <summary>
        /// Add an email that the user just sent to the history
        /// </summary>
        /// <param name="item">Object that should be a MailItem</param>
        private void SentItems_Add(object item)
        {
            // Do not attempt to attach emails if we are waiting for authentication to the server
            if (!Utilities.ShouldAllowAutoAttach()) return;
            try
            {
                Log.LogDebug($">>OutlookApplication_ItemSend({m_Application.GetHashCode()}, {item.GetHashCode()}");

                // Items of any other type are logged and ignored; only mails are recorded as sent
                // history.
                if (!(item is Microsoft.Office.Interop.Outlook.MailItem mailItem))
                {
                    Log.LogDebug("OutlookApplication_ItemSend: not Outlook.MailItem");
                    return;
                }

                // A HistoryRecordOption of zero is handled here as "do not record". The recording
                // options are reset so a changed setting is picked up, and the handler returns.
                var prefSvc = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase.Preferences;

                //If the user has preferred to not record history of sent email then bail out
                if (prefSvc.HistoryRecordOption == 0)
                {
                    // Reset our incase the setting has changed
                    prefSvc.SetRecordingOptions();

                    Log.LogDebug("OutlookApplication_ItemSend: AASentHistoryType = None");
                    return;
                }

                // Unlike received mail, sent history is recorded on the calling thread:
                // AddSentEmailToHistory blocks on database tasks through .Result. Its return value
                // is not used.
                MailItemData mailItemData = new MailItemData(this, mailItem);
                Log.LogDebug(
                    $"OutlookApplication_ItemSend: {mailItemData.SentOn} {mailItemData.Subject}, {mailItemData.Originator.EmailAddress}");
                bool sentHistoryAddedToDb = AddSentEmailToHistory(mailItemData);

                Log.LogDebug($"<<OutlookApplication_ItemSend({m_Application.GetHashCode()}, {item.GetHashCode()}");
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
        }

        /// <summary>
        /// Add an email that the user just received to the history
        /// </summary>
        /// <param name="entryId">Used to lookup the email in Outlook</param>
        private void OutlookApplication_NewMailEx(string entryId)
        {
            // Do not attempt to attach emails if we are waiting for authentication to the server
            if ( ! Utilities.ShouldAllowAutoAttach() ) return;
           try
            {
                Log.LogDebug($">>{nameof(OutlookApplication_NewMailEx)}({m_Application.GetHashCode()}): entryID = {entryId}");

                // Resolves the ID delivered by NewMailEx. Items that are not mails end the handler
                // here.
                if (!(m_Session.GetItemFromID(entryId) is MailItem mailItem)) return;

                Log.LogDebug($"{nameof(OutlookApplication_NewMailEx)}(item {mailItem.GetHashCode()})");

                // If ItemAdd has already seen this EntryID within the cache window, the mail is
                // skipped so it is not recorded twice.
                if (MailItemIsCached( mailItem )) return;

                // Read from the primary preferences before the database work starts.
                // AddReceivedEmailToHistory checks the same option again on the pool thread.
                var historyType = Act.Outlook.API.Services.Activities.HistoryRecordingOptions.GetPrimaryPreferences().ReceivedEmailHistoryType;
                if (historyType == Act.Outlook.API.Services.Activities.HistoryEmailRecordingOption.None)
                {
                    Log.LogDebug($"{nameof(OutlookApplication_NewMailEx)}: AARcvdHistoryType = None");
                    return;
                }

                MailItemData mailItemData = new MailItemData(this, mailItem);
                Log.LogDebug(
                    $"{nameof(OutlookApplication_NewMailEx)}: {mailItemData.ReceivedTime} {mailItemData.Subject}, {mailItemData.Originator.EmailAddress}");
                // Recording runs on the thread pool so Outlook's event thread is not held up. The
                // task is not awaited, so this handler returns first and its catch does not see
                // errors raised inside the task.
                Task.Run(() =>
                {
                    var doNotWaitResult = AddReceivedEmailToHistory(mailItemData);
                });

                Log.LogDebug($"<<{nameof(OutlookApplication_NewMailEx)}({m_Application.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
        }

        /// <summary>
        /// Handles items added to a watched folder. Mails follow the same dedupe and preference
        /// path as NewMailEx. Appointments may become activities, and other item types are only
        /// logged.
        /// </summary>
        private void OutlookItems_ItemAdd(object item)
        {
            // Do not attempt to attach emails if we are waiting for authentication to the server
            if (!Utilities.ShouldAllowAutoAttach()) return;
            try
            {
                Log.LogDebug($">>{nameof(OutlookItems_ItemAdd)}({m_Application.GetHashCode()}, {item.GetHashCode()})");

                if (item is Microsoft.Office.Interop.Outlook.MailItem mailItem)
                {
                    // This dedupe check is shared with NewMailEx, so whichever handler sees the
                    // EntryID second within the minute returns here.
                    if (MailItemIsCached(mailItem)) return;

                    MailItemData mailItemData = new MailItemData(this, mailItem);
                    Log.LogDebug(
                        $"{nameof(OutlookItems_ItemAdd)}: {mailItemData.ReceivedTime} {mailItemData.Subject}, {mailItemData.Originator.EmailAddress}");

                    var historyType = Act.Outlook.API.Services.Activities.HistoryRecordingOptions.GetPrimaryPreferences().ReceivedEmailHistoryType;
                    if (historyType == Act.Outlook.API.Services.Activities.HistoryEmailRecordingOption.None)
                    {
                        Log.LogDebug($"{nameof(OutlookItems_ItemAdd)}: AARcvdHistoryType = None");
                        return;
                    }

                    // Runs on the thread pool without being awaited. The return skips the exit log
                    // below.
                    Task.Run(() => AddReceivedEmailToHistory(mailItemData));
                    return;
                }
                else if (item is Microsoft.Office.Interop.Outlook.AppointmentItem appointmentItem)
                {
                    try
                    {

                        // Any exception from the appointment path is logged by this inner catch,
                        // so the outer handler still writes its exit log.
                        AddInsertedAppointmentToActivity(appointmentItem);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(appointmentItem);
                    }
                    catch (System.Exception ex)
                    {
                        Log.LogError(ex);
                    }
                }
                

                Log.LogDebug($"<<{nameof(OutlookItems_ItemAdd)}({m_Application.GetHashCode()}, {item.GetHashCode()})");
            }
            catch (System.Exception ex)
            {
                Log.LogError(ex);
            }
        }


        /// <summary>
        /// Returns false when the item is null or neither asks for a response nor is accepted, when
        /// its parent is not a Folder, or when no account owns the folder's store. It also returns
        /// false when that account's own user organized the appointment, or when the appointment
        /// recurs. It returns true when the preference disables creation.
        /// </summary>
        private bool AddInsertedAppointmentToActivity(AppointmentItem item)
        {
            Log.BeginMethod(TypeName, nameof(AddInsertedAppointmentToActivity));
            if ( null == item || ! (item.ResponseRequested || item.ResponseStatus == OlResponseStatus.olResponseAccepted)) return false;

            var options = HistoryRecordingOptions.GetActivePreferences();

            AppointmentEditCreateOption appointMntOption =
                        options.AppointmentEditCreateOptions;

            if (appointMntOption == AppointmentEditCreateOption.None) return true;            

            Folder folder = item.Parent as Folder;
            if ( null == folder ) return false;

            string storeId = folder.StoreID;
            // The owning account is found by matching the folder's StoreID. For example, an
            // organizer a@x in store S whose account has ActiveEmail b@x goes on; an organizer b@x
            // ends here with false.
            var account = EmailAccounts.FirstOrDefault(a => a.StoreId == storeId);
            string userEmail = item.GetOrganizer().Address;
            // bail out if no account matches or the account's own user organized the appointment
            if ( null == account || userEmail == account.ActiveEmail ) return false;

            if( item.IsRecurring )
            {
                // Recurring appointments are refused with an information toast, and no activity is
                // created.
                ServiceContainer.Notifications.ShowNotification( Resources.ActRibbon_CreateActivity, Resources.ActivityRecurrenceNotSupported, Corner.BottomRight, ToastType.Information );
                return false;
            }

            var appointmentData = new AppointmentData( item );

            RecipientInfoList recipients = appointmentData.Recipients;
            ContactMatchLists contactInfo = new ContactMatchLists(recipients, options.CreateMissingContacts);
            
            // Blocks the calling thread until the contact search completes, because CreateActivity
            // reads contacts.Matched straight away.
            contactInfo.DoSearch().Wait();
            bool displayStatus = false;

            var activityService = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase.Activities;
            ActivityOccurrence occurrence = null;
            // GlobalAppointmentID is the lookup key. CreateActivity writes the same value into
            // ExternalId, so a later add of the same appointment finds this occurrence and updates
            // it.
            occurrence = activityService.GetActivityByExternalId(item.GlobalAppointmentID);
            displayStatus = CreateActivity(item, contactInfo, options, occurrence, activityService);

            Log.EndMethod(TypeName, nameof(AddInsertedAppointmentToActivity));

            return displayStatus;
        }


        /// <summary>
        /// Fills an occurrence from the appointment, either through the edit dialog or
        /// automatically, then saves it in the background. A found occurrence is updated, and a
        /// null one is replaced by a new one with medium priority and nothing cleared. Every path
        /// returns true, including a cancelled dialog or no matched contacts.
        /// </summary>
        public bool CreateActivity(
            AppointmentItem appointmentItem,
            ContactMatchLists contacts,
            OptionsWrapper options,
            ActivityOccurrence occurrence,
            IActivityService activityService
        )
        {
            Log.BeginMethod("OutlookApplication.CreateActivity", nameof(CreateActivity));

            string entryId = appointmentItem.EntryID;
            string globalId = appointmentItem.GlobalAppointmentID;
            string subject = appointmentItem.Subject;
            string details = appointmentItem.Body;
            bool exists = false;

            if ( null != occurrence )
            {
                exists = true;
            }
            else
            {
                occurrence = new ActivityOccurrence
                {
                    ActivityPriorityName = "Medium",
                    IsAlarmCleared = false,
                    IsCleared = false
                };
            }
            occurrence.ExternalId = globalId;
            // The dialog is created on every path so its Dispatcher can be captured.
            // AddUpdateActivity later uses it to show the result toast on this thread.
            CreateActivityDialog dialog = new CreateActivityDialog();
            Dispatcher dispatcher = dialog.Dispatcher;
            var vm = dialog.ViewModel;
            vm.Regarding = subject;
            vm.Details = details;
            vm.AllDay = appointmentItem.AllDayEvent;
            vm.Location = appointmentItem.Location;
            vm.SetTimeRange(appointmentItem.Start, appointmentItem.End);
            foreach( var c in contacts.Matched)
                vm.Invitees.Add(c);

            if (options.AppointmentEditCreateOptions == AppointmentEditCreateOption.Edit)
            {
                bool? status = false;
                // In Edit mode the user reviews the prefilled view model. A false or null result
                // means it was cancelled, and nothing is saved.
                status = dialog.ShowDialog(true);
                if (!status.GetValueOrDefault()) 
                    return true;

                // map the VM over to the occurrence to be added or updated
                VMSupportEx.InitializeFromVm(occurrence, vm);
            }
            else
                // automatic
            {
                // In automatic mode, an appointment with no matched contacts is not recorded at
                // all.
                if ( contacts.Matched.Count == 0)
                {
                    Log.LogDebug("No matching contacts to insert activity with");
                    return true;
                }
                // Otherwise log automatically

                occurrence.Subject = subject;
                occurrence.Details = details;
                occurrence.StartTime = appointmentItem.Start;
                occurrence.Location = appointmentItem.Location;
                // All-day appointments become timeless with no EndTime and take activity type
                // cache entry 2. Timed ones keep the end time and take entry 1.
                if( appointmentItem.AllDayEvent )
                {
                    occurrence.IsTimeless = true;
                    var type = activityService.ActivityTypeCache[2];
                    occurrence.ActivityTypeId = type.Id;
                    occurrence.ActivityTypeName = type.Name;
                }
                else
                {
                    occurrence.EndTime = appointmentItem.End;
                    var type = activityService.ActivityTypeCache[1];
                    occurrence.ActivityTypeId = type.Id;
                    occurrence.ActivityTypeName = type.Name;
                }
                occurrence.Contacts = ContactSupport.ToActivityContacts(contacts.Matched);
            }
            // The save is not awaited. CreateActivity returns true before the database call
            // finishes, and any failure stays inside the task.
            Task.Run(async () =>
            {
                await AddUpdateActivity(dispatcher, occurrence, exists, entryId);
            });
            return true;
        }

        /// <summary>
        /// Updates or adds depending on exists, using the active database's activity service. A
        /// null id means nothing was saved, so no watch item is stored and no toast is shown.
        /// </summary>
        private async Task AddUpdateActivity(Dispatcher dispatcher, ActivityOccurrence occurrence, bool exists,
            string entryId)
        {
            var primaryServer = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            var activityService = primaryServer.Activities;
            
            var activityOccurrenceId = exists
                ? await activityService.UpdateActivityOccurrence(occurrence)
                : await activityService.AddActivityOccurrence(occurrence);
            if (null != activityOccurrenceId)
            {
                var watcher = ServiceContainer.Current.Get<DalviDor.Services.IAppointmentWatcher>();
                // Pairs the Outlook EntryID with the new or updated occurrence id in the
                // appointment watcher, the same service that scans for deletes on quit.
                watcher?.AddWatchItem(entryId, activityOccurrenceId);

                // Invoke runs the toast on the dialog's dispatcher thread and blocks this pool
                // thread until the toast has been shown.
                dispatcher.Invoke(() =>
                {
                    var resource = exists ? Resources.ActivityUpdated : Resources.ActivityCreated;
                    ServiceContainer.Notifications.ShowNotification( Resources.ActRibbon_CreateActivity, resource, Corner.BottomRight, ToastType.Success );
                });
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// When the selection in the active explorer changes this event is invoked.
        /// This method will call update outlook bar with current mail item and if
        /// user is in out box then it will only set the current mail item.
        /// It will not update the outlook bar
        /// </summary>
        private void ActiveExplorer_selectionChange()
        {
            // A selected contact refreshes the bar first. The outbox check then runs, clears the
            // active item when the folder is an outbox and stops, and otherwise the bar is updated
            // from the selection.
            if (IsContactSelected())
            {
                UpdateOutlookBar(false);
            }

            if (CheckToSeeIfInOutbox()) return;

            UpdateOutlookBar(false);
        }

        private bool IsContactSelected()
        {
            if( null != ActiveExplorer )
            {
                if ( ActiveExplorer.Selection.Count > 0 )
                {
                    // Only the first selected item is checked, using Outlook's 1-based index.
                    if ( ActiveExplorer.Selection[ 1 ] is Microsoft.Office.Interop.Outlook.ContactItem) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if current active folder is in outbox then when user open
        /// Email item in out box OpenContactItemClick event will not receive
        /// notification and will throw exception. 
        /// No email item is passed while updating out look bar in this method.
        /// This method is only called when selection changes.
        /// </summary>
        private bool CheckToSeeIfInOutbox()
        {
            // Compares the current folder's EntryID with each account's OutboxFolderId. On a match
            // the active mail item is cleared with a forced refresh and true is returned. The
            // folder wrapper is released on both branches.
            MAPIFolder mapiFolder = ActiveExplorer.CurrentFolder;
            if (mapiFolder != null)
            {
                string storeEntryId = mapiFolder.EntryID;

                if (EmailAccounts.FirstOrDefault(ea => ea.OutboxFolderId == storeEntryId) != null)
                {
                    ServiceContainer.Current.Get<IOutLookEventService>().SetActiveMailItem(null, true);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(mapiFolder);
                    return true;
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(mapiFolder);
            }

            return false;
        }

        /// <summary>
        /// Update the out look bar with new mail/contact item.
        /// </summary>
        /// <param name="forceRefresh">this mark as dirty and re evaluate the links</param>
        private void UpdateOutlookBar(bool forceRefresh)
        {
            // The active explorer is read once into a local, so each check below reuses one COM
            // reference instead of calling Outlook again.
            Explorer activeExplorer = ActiveExplorer;
            if (activeExplorer == null) return;
            if (activeExplorer.Selection == null) return;
            if (!(activeExplorer.Selection.Count > 0)) return;

            MailItemData mailItemData = null;
            // Only the first selected item is used. A mail or a contact becomes a MailItemData;
            // any other item leaves the bar as it was.
            if (activeExplorer.Selection[1] is Microsoft.Office.Interop.Outlook.MailItem item)
            {
                mailItemData = new MailItemData(this, item);
            }
            else if (activeExplorer.Selection[1] is Microsoft.Office.Interop.Outlook.ContactItem contactItem)
            {
                mailItemData = new MailItemData(this, contactItem);
            }

            if ( null != mailItemData ) ServiceContainer.Current.Get<IOutLookEventService>().SetActiveMailItem(mailItemData, forceRefresh);
        }

        /// <summary>
        /// Builds the contact list for a sent mail and records it as history. It always returns
        /// true, whether or not anything was recorded.
        /// </summary>
        private bool AddSentEmailToHistory(MailItemData mailItemData)
        {
            var dbSvc = ServiceContainer.Current.Get<IActDatabaseService>();
            var database = dbSvc.PrimaryDatabase;
            var activityService = database.Activities;

            var prefs = new OptionsWrapper(database);

            Log.LogDebug($">>{nameof(AddSentEmailToHistory)}");

            var prefSvc = database.Preferences;

            var sentHistoryRecordOption = (HistoryEmailRecordingOption) Enum.ToObject(
                typeof(HistoryEmailRecordingOption), prefSvc.HistoryRecordOption);
            if (sentHistoryRecordOption == HistoryEmailRecordingOption.None) return true;

            // Starts from the mail's recipients. The originator is added unless it is the current
            // user, and the current user is removed when the exclude-my-record preference is set.
            var recipients = mailItemData.All;

            RecipientInfo currentUser = new RecipientInfo();
            // If looking up the current user throws, the default RecipientInfo created above is
            // kept; the check on its EmailAddress below then decides whether anything is removed.
            try
            {
                currentUser = GetCurrentOutlookUserEmail(Log);
            }
            catch (System.Exception e)
            {
                Log.LogDebug($"Error {nameof(GetCurrentOutlookUserEmail)}(): {e.Message.ToString()}{e.StackTrace}");
            }

            if (mailItemData.Originator != null)
            {
                // Case-insensitive, so Me@X and me@x count as the same sender. For example, a mail
                // from me@x to a@x and b@x yields recipients a and b; a mail from c@x also gets c
                // added.
                if (string.Compare(currentUser.EmailAddress, mailItemData.Originator.EmailAddress,
                    StringComparison.OrdinalIgnoreCase) != 0)
                {
                    recipients.Add(mailItemData.Originator);
                }
            }

            // See if we are supposed to remove it
            var excludeSent = prefs.SentExcludeMyRecord;
            if (currentUser.EmailAddress != null && excludeSent)
            {
                Log.LogDebug(
                    $"{nameof(AddSentEmailToHistory)}: Removing {currentUser.EmailAddress}");
                recipients.RemoveAll(ri => string.Compare(ri.EmailAddress, currentUser.EmailAddress,
                    StringComparison.OrdinalIgnoreCase) == 0);
            }

            var emails = recipients.Select(c => c.EmailAddress).ToList();
            var fields = EmailFields().Result;
            // Both calls block on .Result. The lookup searches the configured contact email fields
            // for every recipient address.
            var contactsFromEmail = database.Contacts.GetContactsFromEmail(emails, fields).Result;

            var unmatchedContacts = new List<Contact>();
            foreach (var email in emails)
            {
                // An address counts as unmatched when no returned contact has that address,
                // ignoring case. For example, emails [a, b] where only a matched produce one
                // unmatched Contact holding b.
                var matchedContact =
                    contactsFromEmail.FirstOrDefault(c => string.Compare(c.EmailAddress, email,
                        StringComparison.InvariantCultureIgnoreCase) == 0);
                // A match wasn't found, add it onto the list
                if (null == matchedContact)
                    unmatchedContacts.Add(new Contact(){EmailAddress = email});
            }

            //Should we display the process unmatched dialog
            if (prefs.NotifyNonExistingContacts && unmatchedContacts.Count > 0)
            {
                var mailActions = new List<CreateAction>();
                ProcessUnmatched(contactsFromEmail, unmatchedContacts, mailItemData, mailActions);
            }

            if (contactsFromEmail.Count > 0)
            {
                Log.LogDebug($"{nameof(AddSentEmailToHistory)} * contacts {emails.Count()}");

                // The private flag is read before SetRecordingOptions is called.
                var isPrivate = prefSvc.IsHistoryPrivate;
                prefSvc.SetRecordingOptions();

                if (!prefs.AllowUserToUserHistoryAttachments)
                {
                    // When user-to-user history is not allowed, contacts flagged IsUser are
                    // removed before recording; a null flag counts as false.
                    contactsFromEmail.RemoveAll(c => c.IsUser.GetValueOrDefault());
                }

                var result = activityService.AddHistory(
                    EmailOrigination.Sent,
                    contactsFromEmail,
                    mailItemData,
                    sentHistoryRecordOption,
                    prefs.AdminAllowEmailAttachments,
                    isPrivate,
                    false).Result;

                Log.LogDebug(result != null, $"{nameof(AddSentEmailToHistory)} * historyId: {result}");
            }
            else
            {
                Log.LogDebug($"{nameof(AddSentEmailToHistory)} * No contacts matched");
            }


            Log.LogDebug($"<<{nameof(AddSentEmailToHistory)}");
            return true;
        }


        /// <summary>
        /// Shows the attach-result dialog prefilled with the matched and unmatched contacts and the
        /// sent-history preferences. After OK, it merges the view model's ExistingContacts into the
        /// caller's list, skipping any whose Id is already present.
        /// </summary>
        private void ProcessUnmatched(List<Contact> contacts, List<Contact> unmatchedContacts, MailItemData mailItemData, List<CreateAction> mailActions )
        {
            var dbSvc = ServiceContainer.Current.Get<IActDatabaseService>();
            var database = dbSvc.PrimaryDatabase;
            var prefs = new OptionsWrapper(database);


            Log.LogDebug("QuickAttachToContacts_Click * Process Unmatched");

            AttachResultDialog dialog = new AttachResultDialog(database);
            var vm = dialog.ViewModel;
            // When the view model asks to close, the dialog is closed with DialogResult true,
            // which counts as accepting below.
            vm.CloseRequested += (object o, EventArgs args) =>
            {
                dialog.DialogResult = true;
                dialog.Close();
            };
            foreach (var c in contacts)
                vm.ExistingContacts.Add(c);
            foreach (var c in unmatchedContacts)
                vm.UnmatchedContacts.Add(c);
            vm.HistoryRecordingOption = prefs.HistoryType;
            vm.IsPrivate = prefs.HistoryAttachIsPrivate;
            vm.Subject = mailItemData.Subject;
            vm.Actions = mailActions;

            bool? dialogStatus = dialog.ShowDialog();
            // A cancelled or unset result leaves the caller's contact list unchanged.
            if (!dialogStatus.GetValueOrDefault()) return;

            if (vm.ExistingContacts.Count > 0)
            {
                foreach (Contact contact in vm.ExistingContacts)
                {
                    Contact existing = contacts.FirstOrDefault(c => c.Id == contact.Id);
                    // Adds to the same list object AddSentEmailToHistory then records against, so
                    // newly chosen contacts are included in that history.
                    if (existing == null) contacts.Add(contact);
                }
            }
        }

        /// <summary>
        /// Runs on the thread pool. It records a received mail against the contacts matching its
        /// sender and returns true on every path, including every skip.
        /// </summary>
        private async Task<bool> AddReceivedEmailToHistory(MailItemData mailItemData)
        {
            Log.LogDebug($">>{nameof(AddReceivedEmailToHistory)}");

            var dbSvc = ServiceContainer.Current.Get<IActDatabaseService>();
            var database = dbSvc.PrimaryDatabase;
            var prefs = new OptionsWrapper(database);
            var activityService = database.Activities;

            var historyRecordType = prefs.ReceivedEmailHistoryType;

            if (historyRecordType == HistoryEmailRecordingOption.None)
            {
                Log.LogDebug($"{nameof(OutlookApplication_NewMailEx)}: AARcvdHistoryType = None");
                return true;
            }

            string senderEmailAddress = mailItemData.Originator.EmailAddress;

            // Domain exclusion
            if (prefs.ExcludeExchangeGroupSearch)
            {
                var domain = Utility.GetDomainFromEmail(senderEmailAddress);
                var matchedAccount = EmailAccounts.FirstOrDefault(e => e.DoesDomainMatch(domain));
                if (matchedAccount != null && matchedAccount.IsExchange)
                {
                    Log.LogDebug($"{nameof(OutlookApplication_NewMailEx)}: Domain match, skip add = None");
                    return true;
                }
            }

            List<string> fields = await EmailFields();

            var contactMatches =
                await database.Contacts.GetContactFromEmail(senderEmailAddress, fields);
            // Only a null result counts as no match. A non-null list, even an empty one, goes on
            // to the date check and the history call.
            if (contactMatches != null)
            {
                // Emails have datetime as UTC but the SentOn is moved to a local DateTime
                var sentFixed = MailItemData.GetDateValue( mailItemData.SentOn );
                if (prefs.InitialPrefSetupdate > sentFixed )
                {
                    Log.LogDebug(
                        $"{nameof(AddReceivedEmailToHistory)} * {$"Received time{sentFixed:u}< initialPrefSetupDate"}{prefs.InitialPrefSetupdate}");
                    return true;
                }

                // Do not show user to user activities in Editing
                if (!prefs.AllowUserToUserHistoryAttachments)
                {
                    // Same rule as for sent mail: IsUser contacts are removed unless user-to-user
                    // history is allowed.
                    contactMatches.RemoveAll(c => c.IsUser.GetValueOrDefault());
                }

                var isPrivate = prefs.ReceivedHistoryIsPrivate;
                var addAttachments = prefs.AdminAllowEmailAttachments;
                var historyId =
                    await activityService.AddHistory(
                        EmailOrigination.Received,
                        contactMatches,
                        mailItemData,
                        historyRecordType,
                        addAttachments,
                        isPrivate,
                        true);
            }
            else
            {
                Log.LogDebug($"{nameof(AddReceivedEmailToHistory)} * No contacts matched");
            }
            Log.LogDebug($"<<{nameof(AddReceivedEmailToHistory)}");

            return true;
        }

        /// <summary>
        /// Check if explorer window is already present in our collection
        /// </summary>
        /// <param name="explorer">Explorer window object</param>
        /// <returns>True if already in our collection otherwise False</returns>
        internal static OutlookExplorer FindOutlookExplorer(object explorer)
        {
            OutlookExplorer ace = null;
            try
            {
                // List.Find compares references, so only the same Explorer object matches. Any
                // exception yields null, and the caller then treats the window as new.
                ace = m_ExplorerWindows.Find(e => e.Explorer == explorer);
            }
            catch
            {
                ace = null;
            }
            return ace;
        }

        /// <summary>
        /// Check if inspector window is already present in our collection
        /// </summary>
        /// <param name="inspector">Inspector window object</param>
        /// <returns>True if  present in our collection otherwise False</returns>
        internal static OutlookInspector FindOutlookInspector(object inspector)
        {
            OutlookInspector inspectorWindow = null;
            try
            {
                // Same reference match for inspectors. A failed search returns null, so the caller
                // adds a new wrapper.
                inspectorWindow = m_InspectorWindows.Find(i => i.Inspector == inspector);
            }
            catch
            {
                inspectorWindow = null;
            }
            return inspectorWindow;
        }

        /// <summary>
        /// Returns an empty list when the root folder's default item type differs from olItemType.
        /// Otherwise it returns the root's EntryID followed by those gathered by EnumerateFolders.
        /// </summary>
        private List<string> GetEntryIdsForFolderTree(Folder folder, OlItemType olItemType)
        {
            List<string> folderList = new List<string> { };
            if (folder.DefaultItemType != olItemType) return folderList;
            folderList.Add(folder.EntryID);
            EnumerateFolders(folder.Folders, folderList);

            return folderList;
        }

        /// <summary>
        /// Iterate through all folder in outlook and fill entry id in folderIds list
        /// </summary>
        /// <param name="folders">Current set of folder, need to iterate recursively</param>
        /// <param name="folderIds">List of folder entry into which fill entry ids</param>
        private void EnumerateFolders(Folders folders, List<string> folderIds)
        {
            // Keeps only folders whose default item type is mail, and descends only into those, so
            // mail folders under a non-mail folder are not collected.
            foreach (MAPIFolder folder in folders)
            {
                if (folder.DefaultItemType == OlItemType.olMailItem)
                {
                    folderIds.Add(folder.EntryID);
                    if (0 < folder.Folders.Count) EnumerateFolders(folder.Folders, folderIds);
                }
            }
        }

        /// <summary>
        /// Returns false the first time an EntryID is seen and true if it is seen again before its
        /// entry expires. The lock makes the check and the add one step for handlers running on
        /// different threads.
        /// </summary>
        private bool MailItemIsCached(MailItem mailItem)
        {
            bool retVal = false;
            lock (EmailEntryIdCache)
            {
                // Check if the message has already triggered us
                string entryId = mailItem.EntryID;
                // AddOrGetExisting returns null when it stored the new entry and the existing
                // value otherwise. For example, ItemAdd stores ID X and returns false; NewMailEx
                // for X within the minute gets the stored value and returns true.
                if (EmailEntryIdCache.AddOrGetExisting(entryId, Application.GetObjectReference(mailItem,
                        OlReferenceType.olWeak), EmailEntryIdCacheEvictionPolicy) != null)
                {
                    Log.LogDebug(
                        $"MailItemCached * {entryId} {mailItem.Subject} {mailItem.HTMLBody.Take(30)} ({mailItem.Size}) already cached" );
                    retVal = true;
                }
            }

            return retVal;
        }

        #endregion

        #region Realise COM object

        /// <summary>
        /// Release a COM object.
        /// </summary>
        /// <param name="o">Application object</param>
        public static void _ReleaseComObject(object o)
        {
            // A null argument is ignored, so callers can pass fields that were never set.
            if (o != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
                o = null;
            }

        }

        #endregion

        public RecipientInfo GetCurrentOutlookUserEmail(ILogSupport log)
        {
            // Reads the session's current user through OutlookSupportMethods. First() throws when
            // nothing comes back, which AddSentEmailToHistory catches and logs.
            var result = OutlookSupportMethods.DeconstructAddressEntry(m_Session.CurrentUser.AddressEntry, log);
            return result.First();
        }

        public Recipient CreateRecipient(string emailAddress)
        {
            // Passes the address to the session. The returned Recipient is not resolved here.
            return m_Session.CreateRecipient(emailAddress);
        }
    }
}
