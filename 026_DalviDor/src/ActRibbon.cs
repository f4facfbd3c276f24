/*
 * Runs the Act! tab of the Outlook explorer ribbon. On load it localizes the labels, creates the
 * command objects, wires the database drop-down and subscribes to named core commands, so the same
 * handlers run from a ribbon click or from a command raised elsewhere. The attach handlers gather
 * recipients from the selected emails and search the active Act! database for matching contacts.
 * They let the user resolve unmatched addresses in a dialog, record history for each email, and
 * report results through toasts and an item-added event. Dialogs and toasts go through the
 * dispatcher of a WPF window created at load. Most buttons stay disabled until the Enabled setter
 * runs, which also checks first-time preference setup on the primary database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Activities;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.API.Services.Preferences;
using Act.Outlook.UI.Dialogs;
using Act.Outlook.UI.ViewModels;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Act.Outlook.API;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;
using DalviDor.Commands;
using Office = Microsoft.Office.Core;

namespace DalviDor
{
    public partial class ActRibbon : IActRibbon
    {
        /// <summary>
        /// Resolved from the service container on every read, so it always reflects the database
        /// currently selected in the service, not the one active at load.
        /// </summary>
        private static ActDatabase ActiveDatabase => ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;

        /// <summary>
        /// Also resolved on every read; the primary database can differ from the active one, and
        /// only the primary one enables Change Preferences.
        /// </summary>
        private static ActDatabase PrimaryDatabase => ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase;

        /// <summary>
        /// Passes straight through to the Synchronize Now button, which the Enabled property below
        /// leaves untouched.
        /// </summary>
        public bool SynchronizeNowEnabled { get => SynchronizeNow.Enabled; set => SynchronizeNow.Enabled = value; }

        /// <summary>
        /// Ribbon load handler. It replaces the designer's fixed captions with localized resource
        /// strings, then builds commands and the database combo. The order matters: _log is fetched
        /// first because every later step logs, and the WPF window is created before any dialog or
        /// toast is marshalled through its dispatcher.
        /// </summary>
        private void ActRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Every other handler in the class writes through this logger, so it must be assigned
            // before any click or core command can arrive.
            _log = ServiceContainer.Current.Get<ILogSupport>();
            _log.BeginMethod(TypeName, nameof(ActRibbon_Load));

            //Force creation of the WPF app object so that we use it's resource dictionary now rather than the Addin's 
            window = new System.Windows.Window();

            // Each of these assignments overwrites the designer's literal caption or tooltip with
            // its resource string; the designer values only appear if load fails before this
            // point.
            CreateActivity.Label = Properties.Resources.ActRibbon_CreateActivity;
            
            // The tab itself is relabelled from the resource rather than the designer's fixed
            // caption.
            ActTab.Label = Properties.Resources.ActRibbon_act;

            // The group objects named Contacts, Activities and Preferences carry the resource
            // captions set here.
            Contacts.Label = Properties.Resources.ActRibbon_Create;
            CreateContact.Label = Properties.Resources.ActRibbon_CreateContact;
            CreateContact.ScreenTip = Properties.Resources.ActRibbon_CreateContact_Tip;

            // The Activities group holds the attach buttons.
            Activities.Label = Properties.Resources.ActRibbon_Activities;

            // Screen tips are replaced along with labels so hover text follows the same
            // localization.
            AttachToContacts.Label = Properties.Resources.ActRibbon_AttachContacts;
            AttachToContacts.ScreenTip = Properties.Resources.ActRibbon_AttachContactsTip;
            
            // Quick Attach gets its own label and tip, separate from the full attach flow.
            QuickAttachToContacts.Label = Properties.Resources.ActRibbon_QuickAttach;
            QuickAttachToContacts.ScreenTip = Properties.Resources.ActRibbon_QuickAttachTip;

            // The Settings group and its two buttons are relabelled together.
            Preferences.Label = Properties.Resources.ActRibbon_Preferences;
            SynchronizeNow.Label = Properties.Resources.ActRibbon_SyncNow;
            ChangePreferences.Label = Properties.Resources.ActRibbon_ChangePreferences;

            //Set any names that provide access to external resources

            grpInfo.Label = Properties.Resources.ActRibbon_grpInfo;
            // Learn More runs ShowMoreCommand when clicked.
            btnLearnMore.Label = Properties.Resources.ActRibbon_btnLearnMore;
            
            // The address book button reuses the address book dialog's title string as its
            // caption.
            btnAddressBook.Label = Properties.Resources.ActAddressBook_Title;

            // The drop-down hides its own label (ShowLabel is false in the designer), so the
            // separate label control supplies the visible caption.
            cboDatabases.SuperTip = Properties.Resources.Ribbon_SelectDatabase_Tooltip;
            lblSelectDatabase.Label = Properties.Resources.Ribbon_SelectDatabase_Caption;

            // The database settings group and its information button are relabelled here.
            group2.Label = Properties.Resources.Ribbon_ActiveDatabaseSettings_Caption;
            btnInformation.Label = Properties.Resources.Ribbon_Information_Caption;
            // The sidebar toggle is one of the few buttons not disabled in the designer, so it
            // works before Enabled is ever set.
            btnToggleBar.Label = Properties.Resources.btnToggleBar;

            // Must run before any click or core command, since every handler calls one of the
            // command objects created there.
            ConfigureCommands();

            // Hands the drop-down and this ribbon to DatabaseComboWrapper, which receives the
            // ribbon through the IActRibbon interface.
            IntializeDatabaseCombo();

            // The registry flag only hides the Synchronize Now button; its Enabled state is still
            // governed separately.
            if (HideForNylasUsers())
            {
                // Hidden rather than disabled, so later SynchronizeNowEnabled changes have no
                // visible effect while this holds.
                SynchronizeNow.Visible = false;
            }

            _log.EndMethod(TypeName, nameof(ActRibbon_Load));
        }

        /// <summary>
        /// Returns true only when the per-user AutoAttach value exists and parses as the boolean
        /// false. A missing key, a missing value or text that bool.TryParse rejects all give false.
        /// For example, a string "False" yields true (hide), while a DWORD 1 becomes the text "1",
        /// fails to parse and yields false (keep visible).
        /// </summary>
        private bool HideForNylasUsers()
        {
            // Read from HKEY_CURRENT_USER, so the setting is per Windows user.
            var regPath = @"SOFTWARE\Act\APFWOutlookAddressBooks";

            // OpenSubKey returns null when the key is absent, and the using block disposes the key
            // handle on every path.
            using (var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath))
            {
                if (regKey != null)
                {
                    // GetValue returns null for a missing value, which the next check treats the
                    // same as unparsable text.
                    var value = regKey.GetValue("AutoAttach");
                    bool attachValue = false;
                    if (value != null && bool.TryParse(value.ToString(), out attachValue))
                    {
                        // The result is inverted: AutoAttach set to true means the button stays
                        // visible.
                        return !attachValue;
                    }
                }
            }

            // Any case that did not parse cleanly leaves the button visible.
            return false;
        }

        /// <summary>
        /// Subscribes to named core commands and creates one instance of each command object; the
        /// click handlers reuse these instances for the ribbon's lifetime.
        /// </summary>
        private void ConfigureCommands()
        {
            _events = ServiceContainer.Current.Get<ICoreCommandService>();
            // Each call to this method adds another subscription, so it is called once, from the
            // load handler.
            _events.OnInvokeCoreCommand += _events_OnInvokeCoreCommand; ;
            ShowAddressBookCommand = new ShowAddressbookCommand();
            ShowMoreCommand = new ShowLearnMoreCommand();
            CreateOutlookAppointment = new CreateOutlookAppointmentCommand();
            ChangePreferencesCommand = new ChangePrefsCommand();
            ShowInformationCommand = new ShowInformationCommand();
            CreateContactCommand = new CreateContactCommand();
            SynchronizeNowCommand = new SyncronizeNowCommand();
        }

        /// <summary>
        /// Maps command names raised through the core command service onto the ribbon handlers, so
        /// other parts of the add-in can trigger ribbon actions. Names are matched exactly and
        /// case-sensitively, and unknown names are ignored. The click handlers are passed null
        /// event args, which is why they test e before logging control details.
        /// </summary>
        private void _events_OnInvokeCoreCommand(object sender, CoreCommandArgs e)
        {
            switch (e.CommandName)
            {
                // The address book command is executed directly with the original sender rather
                // than going through its CanExecute check.
                case "addressbook":
                    ShowAddressBookCommand.Execute(sender);
                    break;
                case "quickattach":
                    QuickAttachToContacts_Click(sender, null);
                    break;
                case "createactivity":
                    CreateActivity_Click(this, null);
                    break;
                case "attachtocontacts":
                    AttachToContacts_Click(this, null);
                    break;
            }
        }
        /// <summary>
        /// The wrapper object is kept in a field so it stays alive as long as the ribbon.
        /// </summary>
        private void IntializeDatabaseCombo()
        {
            _dbWrapper = new DatabaseComboWrapper(cboDatabases, this);
        }

        /// <summary>
        /// Exposes the ribbon's control factory, through which ribbon items such as drop-down
        /// entries are created.
        /// </summary>
        public Microsoft.Office.Tools.Ribbon.RibbonFactory RibbonFactory { get { return this.Factory; } }

        /// <summary>
        /// Groups seven action buttons under one switch. Synchronize Now and the sidebar toggle are
        /// outside it.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Reports true only when all seven buttons are enabled; since Schedule Activity is
                // included, any code that enables buttons one by one must include it too.
                return CreateContact.Enabled && QuickAttachToContacts.Enabled &&  AttachToContacts.Enabled && 
                       CreateActivity.Enabled && ScheduleActivity.Enabled && btnAddressBook.Enabled && ChangePreferences.Enabled;
            }
            set
            {
                // The chained assignment gives all seven buttons the same value in one statement.
                btnAddressBook.Enabled = ChangePreferences.Enabled=
                    ScheduleActivity.Enabled = CreateActivity.Enabled =
                        AttachToContacts.Enabled = QuickAttachToContacts.Enabled = CreateContact.Enabled = 
                            value;
                // Runs on every set, including disabling, so the first-time setup prompt can
                // appear whenever the ribbon is toggled.
                CheckIfPreferencesAreInitialized();
            }
        }

        #region Event Handlers

        /// <summary>
        /// These small click handlers all follow the same pattern: they ask the command whether it
        /// can execute with the ribbon as parameter and only then execute it.
        /// </summary>
        private void SynchronizeNow_Click(object sender, RibbonControlEventArgs e)
        {
            if (SynchronizeNowCommand.CanExecute(this))
            { SynchronizeNowCommand.Execute(this); }
        }

        private void CreateContact_Click(object sender, RibbonControlEventArgs e)
        {
            if (CreateContactCommand.CanExecute(this))
            { CreateContactCommand.Execute(this); }
        }

        /// <summary>
        /// Attaches the selected emails as history to one shared set of contacts. All recipients
        /// from every selected email are pooled, searched in Act!, and resolved either through the
        /// unmatched-contacts dialog or the address book. Then one history record is added per
        /// email, with a toast for each success. It is async void, so exceptions escaping the try
        /// blocks are not observed by any caller.
        /// </summary>
        private async void AttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            // Nothing happens, not even a message, when the active database is not connected.
            var database = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            if (!database.Connected) return;

            // e is null when the handler is reached through a core command.
            if (e != null) _log.LogDebug($">>AttachToContacts_Click: Id {e.Control.Id} / Tag {e.Control.Tag}");

            // Preferences are read once here and reused for every email in the selection.
            OptionsWrapper wrapper = HistoryRecordingOptions.GetActivePreferences();
            var historyRecordingOption = wrapper.HistoryType;
            var application = ServiceContainer.Current.Get<IOutlookApplication>();

            // EnsureMailItemsSelected is the only check that the selection holds mail; a missing
            // explorer or selection shows the same message.
            if (OutlookApplication.ActiveExplorer == null || OutlookApplication.ActiveExplorer.Selection == null ||
                !OutlookApplication.ActiveExplorer.Selection.EnsureMailItemsSelected())
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.Attach_To_Contacts_Select_Error,
                    Properties.Resources.Attach_To_Contacts_Select_Header,
                    System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            // With history recording switched off there is nothing to create, so the user is told
            // instead of silently returning.
            if (historyRecordingOption == HistoryEmailRecordingOption.None)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.Attach_To_Contacts_History_Disabled,
                    Properties.Resources.Attach_To_Contacts_History_Disabled_Caption,
                    System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            // This selection is used only to collect targets; it is read again after the dialogs.
            Selection selection = OutlookApplication.ActiveExplorer.Selection;

            try
            {
                 // Logs the folder name and the number of selected items before the targets are
                 // collected.
                 _log.LogDebug($"AttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {OutlookApplication.ActiveExplorer.CurrentFolder.Name} ExplorerWindows[0].Selection.Count {selection.Count}");

                // Uses the matching-contacts option regardless of preferences, unlike Quick
                // Attach, which takes the contact type from the options wrapper.
                var list = CollectTargets(selection, HistoryContactsOption.MatchingContacts);

                // Removal happens before the search, so the user's own address is never looked up
                // or offered.
                RemoveMeIfConfigured(wrapper, application, list);

                // The CreateMissingContacts preference travels with the lists into the search.
                var matchList = new ContactMatchLists(list, wrapper.CreateMissingContacts);

                // Fills the Matched and UnMatched lists that the branch below chooses between.
                await matchList.DoSearch();

                var actionList = new CreateActionList();

                List<EmbeddedContact> chosenContacts;

                // With unmatched addresses the resolve dialog is shown; otherwise the address book
                // opens so the user picks the contacts.
                if (matchList.UnMatched.Count > 0)
                {
                    // Passes no subject and disallows attaching to a different contact. Invoke
                    // blocks until the dialog closes, so Matched already includes any contacts the
                    // user confirmed.
                    window.Dispatcher.Invoke(() => ProcessUnmatched(matchList, actionList, null, false));
                    // If the dialog was cancelled, Matched is unchanged and the original matches
                    // are still used.
                    chosenContacts = matchList.Matched.Select(contact => new EmbeddedContact
                        {
                            DisplayName = contact.FullName,
                            Id = contact.Id
                        })
                        .ToList();
                }

                else
                {
                    // Returns null when the user cancels or selects nobody, which the check below
                    // treats like an empty list.
                    chosenContacts = SelectContactsFromAddressBook(matchList);
                }

                //Did they pick anyone?
                if (chosenContacts != null && chosenContacts.Count > 0)
                {
                    // Re-read after the dialogs, so history is created for whatever is selected at
                    // this point.
                    selection = OutlookApplication.ActiveExplorer.Selection;
                    try
                    {
                        using (var selectionEnumerator = new EmailSelectionEnumerator(selection))
                        {
                            foreach (var currMailItem in selectionEnumerator)
                            {
                                // Null entries from the enumerator are skipped.
                                if (currMailItem == null) continue;

                                // Read inside the loop, so a database switch during processing
                                // takes effect for later emails.
                                var activityService = ActiveDatabase.Activities;

                                //Grab the origination of the email, original or forwarded sent/inbox
                                EmailOrigination emailOrigination = (currMailItem.MailItemRootFolder == MailItemRootFolder.SentMail) ? EmailOrigination.Send : EmailOrigination.Receive;

                                // The async call is started on the thread pool and then waited on
                                // with Result; running it without the UI synchronization context
                                // keeps the blocking wait from deadlocking on continuations that
                                // would need this thread.
                                var addHistoryTask = Task.Run(async () =>
                                    {
                                        var id = await activityService.AddContactHistory(
                                            emailOrigination, chosenContacts, currMailItem,
                                            historyRecordingOption,
                                            wrapper.AdminAllowEmailAttachments,
                                            wrapper.HistoryAttachIsPrivate);
                                        return id;
                                    }
                                );
                                // Blocks this handler until the history record for the current
                                // email is stored.
                                var historyId = addHistoryTask.Result;
                                // An empty id means no history was created for this email, so it
                                // gets no toast and the loop moves on.
                                if (string.IsNullOrEmpty(historyId))
                                {
                                    continue;
                                }

                                // Called once per successful email, so three attached emails raise
                                // three toasts and three item-added events.
                                NotifyHistoryCreated(chosenContacts);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // An exception here stops the remaining emails and is shown as an error
                        // toast; the outer catch only logs.
                        _log.LogError(ex);
                        window.Dispatcher.Invoke(() => ServiceContainer.Notifications.ShowNotification(
                            global::DalviDor.Properties.Resources.CreateHistory, ex.Message, Corner.TopRight, ToastType.Error));
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.LogError(ex);
            }
        }

        /// <summary>
        /// Records each selected email as history against its own recipients. Every email is
        /// matched separately, unresolved addresses are offered in one dialog (single or
        /// multi-email), then history is created per email. Per-email outcomes are collected in
        /// CreateActionList objects and summarised in one toast at the end.
        /// </summary>
        private async void QuickAttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            var database = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            if (!database.Connected) return;

            // Uses the first explorer window rather than ActiveExplorer, unlike the other
            // handlers.
            var activeExplorer = OutlookApplication.ExplorerWindows[0];
            // An empty selection returns silently.
            if (activeExplorer == null || activeExplorer.Selection.Count == 0) return;
            // Outlook collections are 1-based, so index 1 is the first selected item; only that
            // item is tested here.
            if (!(activeExplorer.Selection[1] is MailItem))
            {
                ServiceContainer.Notifications.ShowNotification(
                    global::DalviDor.Properties.Resources.CreateHistory,
                    global::DalviDor.Properties.Resources.ActRibbon_QuickAttach_EmailMustBeSelected,
                    Corner.TopRight, ToastType.Error);

                // Releases the explorer's COM reference before leaving on this path.
                Marshal.ReleaseComObject(activeExplorer);
                return;
            }

            // Options are read once and applied to every email in the selection.
            var wrapper = HistoryRecordingOptions.GetActivePreferences();
            var application = ServiceContainer.Current.Get<IOutlookApplication>();

            try
            {
                if (e != null) _log.LogDebug($">>QuickAttachToContacts_Click * Id {e.Control.Id} / Tag {e.Control.Tag} ");

                // With history recording off, the user sees an error toast instead of empty
                // processing.
                if (wrapper.HistoryType == HistoryEmailRecordingOption.None)
                {
                    _log.LogDebug($"QuickAttachToContacts_Click * HistoryEmailRecordingOption.None");
                    ServiceContainer.Notifications.ShowNotification(
                        global::DalviDor.Properties.Resources.CreateHistory,
                        global::DalviDor.Properties.Resources.ActRibbon_NoHistCreated,
                        Corner.TopRight, ToastType.Error);
                    return;
                }

                // Logs the current folder name and the selection count before any email is
                // processed.
                _log.LogDebug($"QuickAttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {activeExplorer.CurrentFolder.Name} ExplorerWindows[0].Selection.Count {activeExplorer.Selection.Count}");

                Selection selection = activeExplorer.Selection;

                var createActions = new CreateActionList();
                var mailContexts = new List<QuickAttachMailContext>();
                // Taken from preferences, so which recipients count as targets follows the user's
                // settings here.
                var contactType = wrapper.ContactsToBeAttachedType;

                using (var selectionEnumerator = new EmailSelectionEnumerator(selection))
                {
                    // The enumerator is disposed when the loop ends, even if an exception is
                    // thrown.
                    foreach (MailItemData currMailItem in selectionEnumerator)
                    {
                        //Somehow this happens!
                        if (currMailItem == null) continue;

                        // Each email gets its own action list, merged into createActions only once
                        // its outcome is known.
                        var mailActions = new CreateActionList();
                        // Builds the short label used in the dialog and summary from the sender
                        // name and subject, each passed through TruncateString with a limit of 15.
                        string subject = $"{currMailItem.Originator.DisplayName.TruncateString(15)} ({currMailItem.Subject.TruncateString(15)})";

                        var mailItemContacts = CollectTargets(currMailItem, contactType);

                        RemoveMeIfConfigured(wrapper, application, mailItemContacts);

                        // An email with no targets left, for example one whose only recipient was
                        // the excluded user, is logged as an Error action and skipped from
                        // matching and history.
                        if (!mailItemContacts.HasContacts)
                        {
                            mailActions.Add(CreateStatus.Error, subject, null);
                            createActions.AddRange(mailActions);
                            continue;
                        }

                        var contactList = new ContactMatchLists(mailItemContacts, wrapper.CreateMissingContacts);
                        // Searches run one email after another.
                        await contactList.DoSearch();

                        mailContexts.Add(new QuickAttachMailContext(currMailItem, subject, contactList, mailActions));
                    }
                }

                // One email uses the simple dialog with its subject; several use the multi-email
                // dialog; with none, no dialog is shown.
                if (mailContexts.Count == 1)
                {
                    var context = mailContexts[0];
                    window.Dispatcher.Invoke(() => ProcessUnmatched(context.ContactList, context.MailActions, context.Subject));
                }
                else if (mailContexts.Count > 1)
                {
                    window.Dispatcher.Invoke(() => ProcessMultiEmailUnmatched(mailContexts));
                }

                // Runs after the dialogs, so each context holds the contacts as the user resolved
                // them.
                foreach (var context in mailContexts)
                {
                    var result = await CreateHistoryItems(context.MailItemData, context.ContactList, context.MailActions, context.Subject, wrapper);
                    // An email that produced no action, for instance because it had no matched
                    // contacts, gets an Error entry so it still appears in the summary.
                    if (context.MailActions.Count == 0)
                    {
                        context.MailActions.Add(CreateStatus.Error, context.Subject, null);
                    }
                    createActions.AddRange(context.MailActions);
                }

                // Only happens when no email produced any action.
                if (createActions.Count == 0) return;

                // One summary toast covers all emails, followed by a single History item-added
                // event.
                window.Dispatcher.Invoke(() =>
                        {
                            ServiceContainer.Notifications.ShowNotification(
                                global::DalviDor.Properties.Resources.Attach_To_Contacts_Toast_Header,
                                createActions.GetNotificationMessage(_log), Corner.TopRight, ToastType.Success);
                            var evntService = ServiceContainer.Current.Get<IOutLookEventService>();
                            evntService.RaiseItemAdded(this, "History", "");
                        }
                    );


                _log.LogDebug("<<QuickAttachToContacts_Click");
            }

            catch (System.Exception ex)
            {
                _log.LogError(ex);
            }
        }


        /// <summary>
        /// Only writes the control id and tag to the log; the designer keeps this button hidden and
        /// disabled.
        /// </summary>
        private void ScheduleActivity_Click(object sender, RibbonControlEventArgs e)
        {
            _log.LogDebug($"Id {e.Control.Id}, Tag {e.Control.Tag}");
        }

        private void ChangePreferences_Click(object sender, RibbonControlEventArgs e)
        {
            // Logs the control details before the command checks whether it can execute.
            _log.LogDebug($">>ChangePreferences_Click * Id {e.Control.Id} / Tag {e.Control.Tag}");

            if (ChangePreferencesCommand.CanExecute(this))
            {
                ChangePreferencesCommand.Execute(this);
            }
        }


        private void btnLearnMore_Click(object sender, RibbonControlEventArgs e)
        {
            if (ShowMoreCommand.CanExecute(this))
            {
                ShowMoreCommand.Execute(this);
            }
        }

        private void ShowAddressBook_Click(object sender, RibbonControlEventArgs e)
        {
            if (ShowAddressBookCommand.CanExecute(this))
            {
                ShowAddressBookCommand.Execute(this);
            }
        }

        /// <summary>
        /// Creates an Act! activity from a single selected mail or contact. Attendee addresses come
        /// from the item plus the current user, are looked up as Act! contacts, and fill the
        /// invitees of a dialog. If the dialog is confirmed, the activity is inserted on a
        /// background task. Any other selection makes the handler return without a message.
        /// </summary>
        private void CreateActivity_Click(object sender, RibbonControlEventArgs e)
        {
            _log.BeginMethod(TypeName, nameof(CreateActivity_Click));

            // The database is captured at the start, so later lookups use the database that was
            // active when the handler began.
            var database = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            var application = ServiceContainer.Current.Get<IOutlookApplication>();
            MailItemData mailItemData = null;

            try
            {
                var outlookExplorer = OutlookApplication.ActiveExplorer;
                // Logs the selection count before the branches below.
                _log.LogDebug($"CreateActivity_Click * outlookExplorerSelection.Count {outlookExplorer.Selection.Count}");

                // The folder name is read only for logging.
                var outlookExplorerCurrentFolderName = outlookExplorer.CurrentFolder.Name;
                _log.LogDebug($"CreateActivity_Click * outlookExplorerCurrentFolderName {outlookExplorerCurrentFolderName}");

                // Exactly one item is required; with two selected, mailItemData stays null and the
                // method returns below.
                var hasOutlookItems = (outlookExplorer.Selection.Count == 1);
                _log.LogDebug($"CreateActivity_Click * The selection count is {outlookExplorer.Selection.Count}");

                // Get the email address for who's coming to this appointment
                var employeesWhosComing = new ContactEmailList();

                //If there is a selected outlook item then we can use it to create a contact and pre-fill some of the data for the activity.
                if (hasOutlookItems)
                {
                    // Selection[1] is the first item in Outlook's 1-based collection.
                    if (outlookExplorer.Selection[1] is MailItem)
                    {
                        var item = outlookExplorer.Selection[1] as MailItem;
                        if (item != null)
                        {
                            mailItemData = new MailItemData(application, item);
                            employeesWhosComing.AddFromRoot(mailItemData);
                            // The COM reference is released once MailItemData has been built from
                            // it.
                            Marshal.ReleaseComObject(item);
                        }
                    }
                    else if (outlookExplorer.Selection[1] is ContactItem)
                    {
                        var item = outlookExplorer.Selection[1] as ContactItem;
                        if (item != null)
                        {
                            mailItemData = new MailItemData(application, item);
                            // A contact item contributes only its own email address and full name
                            // as an attendee.
                            employeesWhosComing.Add(new EmailAddressEntry() {EmailAddress = mailItemData.ContactDetails.EmailAddress, Name = mailItemData.ContactDetails.FullName});
                            Marshal.ReleaseComObject(item);
                        }
                    }
                }

                // Selections that are neither a mail nor a contact end here.
                if (null == mailItemData) return;

                //add current user
                employeesWhosComing.AddCurrentUser(application);

                var contactService = database.Contacts;

                // Each lookup is started with Task.Run and waited on with Result, so the async
                // call runs without the UI context while this handler blocks.
                var createContactTask = Task.Run(async () => await contactService.EmailFields());
                var fields = createContactTask.Result;

                // Only the addresses are sent to the lookup; names collected above are not used.
                var emails = employeesWhosComing.Select(adr => adr.EmailAddress).ToList();

                var stakeholders = Task.Run(async () => await contactService.GetContactsFromEmail(emails, fields)).Result;

                _log.LogDebug("CreateActivity_Click * Creating an Activity");

                // These stay empty for a contact item, so its dialog opens without regarding text
                // or details.
                string descriptionforactivity = String.Empty;
                string subjectForActivity = String.Empty;
                if (false == mailItemData.IsOutlookContact)
                {
                    descriptionforactivity = mailItemData.HTMLBody;
                    subjectForActivity = mailItemData.Subject;
                }

                // Create a new activity occurrence and set appropriate fields - then open a dialog confirming
                var activityOccurrenceForDialog = new ActivityOccurrence();

                CreateActivityVm vm = null;
                CreateActivityDialog dlg = null;
                dlg = new CreateActivityDialog();
                // Captured so the background insert can show toasts and create the Outlook
                // appointment on the dialog's thread.
                var dispatcher = dlg.Dispatcher;
                vm = dlg.ViewModel;
                vm.Regarding = subjectForActivity;
                vm.Details = descriptionforactivity;
                // Populate the dialog box
                foreach (var singleStakeholder in stakeholders)
                    vm.Invitees.Add(singleStakeholder);

                // ShowDialog returns a nullable bool; false and null both cancel without creating
                // anything.
                switch (dlg.ShowDialog(true))
                {
                    case false:
                    case null:
                        return;
                    case true:
                        // Copies the dialog's values into the occurrence before it is handed to
                        // the background task.
                        VMSupportEx.InitializeFromVm(activityOccurrenceForDialog, vm);

                        _log.LogDebug("CreateActivity_Click * Activity is to be created");

                        // The insert is not awaited, so the handler returns once the dialog closes;
                        // an error from the insert is logged and shown inside the task.
                        Task.Run(async () =>
                        {
                            try
                            {
                                await InsertActivity(dispatcher, vm, activityOccurrenceForDialog);
                            }
                            catch (System.Exception ex)
                            {
                                _log.LogError(ex);
                                dispatcher.Invoke(() => ServiceContainer.Notifications.ShowNotification(
                                    global::DalviDor.Properties.Resources.Create_Activity_Toast_Header, ex.Message, Corner.TopRight, ToastType.Error));
                            }
                        });

                        break;
                }
            }
            catch (System.Exception ex)
            {
                _log.LogError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Inserts the occurrence into the active database. A null id means nothing was created and
        /// no toast or appointment follows. On success it raises an Activity item-added event, then
        /// shows a toast and runs the Outlook appointment command with the same view model on the
        /// dialog's dispatcher.
        /// </summary>
        private async Task InsertActivity(Dispatcher dispatcher, CreateActivityVm vm, ActivityOccurrence activityOccurrenceForDialog)
        {
            // Re-read at insert time, so this is the active database when the task runs.
            var primaryServer = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;

            var activityService = primaryServer.Activities;
            var activityOccurrenceId = await activityService.AddActivityOccurrence(activityOccurrenceForDialog);
            if (activityOccurrenceId != null)
            {
                var evntService = ServiceContainer.Current.Get<IOutLookEventService>();
                evntService.RaiseItemAdded(this, "Activity", "");

                dispatcher.Invoke(() =>
                {
                    ServiceContainer.Notifications.ShowNotification(
                        global::DalviDor.Properties.Resources.Create_Activity_Toast_Header,
                        global::DalviDor.Properties.Resources.ActivityCreated,
                        Corner.TopRight, ToastType.Information);

                    CreateOutlookAppointment.Execute(vm);
                });
            }
        }

        /// <summary>
        /// Shows the information view only when its command allows it.
        /// </summary>
        private void btnInformation_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {  
            if (ShowInformationCommand.CanExecute(this))
            {
                ShowInformationCommand.Execute(this);
            }         
        }

        /// <summary>
        /// Lists at most ten contact names under the created-history heading. For twelve contacts,
        /// ten names are shown followed by a line with "...".
        /// </summary>
        private void NotifyHistoryCreated(List<EmbeddedContact> contacts)
        {
            //The names of the contacts who got their histories updated
            var names = contacts.Select(c => c.DisplayName).Take(10).ToArray();

            var message = string.Join(Environment.NewLine, names);
            if (contacts.Count > 10) message += Environment.NewLine + "...";
            message = Properties.Resources.ActRibbon_HistoryCreated + Environment.NewLine + message;

            // The item-added event and the toast are both raised on the window's dispatcher, after
            // the message text is built.
            window.Dispatcher.Invoke(() =>
                {
                    var evntService = ServiceContainer.Current.Get<IOutLookEventService>();
                    evntService.RaiseItemAdded(this, "History", "");
                    ServiceContainer.Notifications.ShowNotification(
                        global::DalviDor.Properties.Resources.CreateHistory,
                        message,
                        Corner.TopRight, ToastType.Information);
                }
            );
        }

        /// <summary>
        /// Removes the Outlook user's own address from the targets only when
        /// ExcludeMyRecordForContacts is set; the list is changed in place.
        /// </summary>
        private void RemoveMeIfConfigured(OptionsWrapper wrapper, IOutlookApplication application, RecipientInfoList list)
        {
            if (wrapper.ExcludeMyRecordForContacts)
            {
                //Outlook doesnt exclude the user from the recipient collection, so we have to remove it manually
                var outlookUser = application.GetCurrentOutlookUserEmail(_log);
                _log.LogDebug($"OutlookApplication_ItemSend: Removing {outlookUser.EmailAddress}");
                list.RemoveTarget(outlookUser.EmailAddress);
            }
        }

        /// <summary>
        /// Merges targets from every mail in the selection into one list; null entries are skipped.
        /// Callers in this class leave excludeMe at false and filter the user with
        /// RemoveMeIfConfigured instead.
        /// </summary>
        private RecipientInfoList CollectTargets(Selection selection, HistoryContactsOption contactOptions, bool excludeMe = false)
        {
            var result = new RecipientInfoList();
            using (var selectionEnumerator = new EmailSelectionEnumerator(selection))
            {
                foreach (MailItemData currMailItem in selectionEnumerator)
                {
                    if (currMailItem == null) continue;

                    result.AddEmailTargets(currMailItem, contactOptions, excludeMe);
                }
            }

            return result;
        }

        /// <summary>
        /// Single-mail version used by Quick Attach; a null mail yields an empty list rather than
        /// an exception.
        /// </summary>
        private RecipientInfoList CollectTargets(MailItemData mailItemData, HistoryContactsOption contactOptions,
            bool excludeMe = false)
        {
            var result = new RecipientInfoList();

            if (mailItemData == null)
                return result;

            result.AddEmailTargets(mailItemData, contactOptions, excludeMe);
            return result;
        }

        /// <summary>
        /// Shows the address book on the window's dispatcher and blocks until it closes. It returns
        /// null when the form reports Cancelled or nothing is selected; otherwise it returns the
        /// selected contacts' names and ids.
        /// </summary>
        private List<EmbeddedContact> SelectContactsFromAddressBook(ContactMatchLists matchList)
        {
            List<EmbeddedContact> chosenContacts = null;

            window.Dispatcher.Invoke(() =>
            {
                var vm = new AddressbookVm(matchList);

                var addForm = new ActAddressBook(vm);
                addForm.ShowDialog();

                //Were they prevented from or cancelled doing "Add Response"
                if (addForm.Cancelled)
                    return;

                if (vm.Selected == null || vm.Selected.Count == 0)
                    return;

                //Create a list of contacts as selected from the UI
                chosenContacts = vm.Selected
                    .Select(cho => new EmbeddedContact
                    {
                        DisplayName = cho.FullName,
                        Id = cho.Id
                    })
                    .ToList();
            });

            return chosenContacts;
        }

        /// <summary>
        /// Lets the user resolve unmatched addresses for one email set. Without unmatched entries
        /// it does nothing. Only a dialog closed through CloseRequested (DialogResult true) changes
        /// the lists; afterwards each contact in the dialog's existing list is added to Matched if
        /// its id is new, and any UnMatched entry with the same email is removed.
        /// </summary>
        private void ProcessUnmatched(ContactMatchLists contactMatchLists, CreateActionList mailActions, string subject = null, bool allowAttachDiff = true)
        {
            if (contactMatchLists.UnMatched.Count == 0)
                return;

            _log.LogDebug("QuickAttachToContacts_Click * Process Unmatched");

            var dialog = new AttachResultDialog(ActiveDatabase);
            var vm = dialog.ViewModel;
            // False when called from Attach to Contacts, true by default from Quick Attach.
            vm.AllowAttachToDiff = allowAttachDiff;
            // Setting DialogResult to true is what makes ShowDialog return true and the results be
            // applied.
            vm.CloseRequested += (o, args) =>
            {
                dialog.DialogResult = true;
                dialog.Close();
            };

            foreach (var contact in contactMatchLists.Matched)
                vm.ExistingContacts.Add(contact);

            foreach (var contact in contactMatchLists.UnMatched)
                vm.UnmatchedContacts.Add(contact);

            // Recording option and privacy shown in the dialog come from the active database's
            // preferences.
            var preferences = new OptionsWrapper(ActiveDatabase);
            vm.HistoryRecordingOption = preferences.HistoryType;
            vm.IsPrivate = preferences.HistoryAttachIsPrivate;
            vm.Actions = mailActions;
            // Null when called from Attach to Contacts.
            vm.Subject = subject;

            if (dialog.ShowDialog() != true)
                return;

            if (vm.ExistingContacts.Count > 0)
            {
                foreach (var contact in vm.ExistingContacts)
                {
                    // Matches on Id here but on EmailAddress with == below, so email matching is
                    // case-sensitive.
                    var userMatched = contactMatchLists.Matched.FirstOrDefault(c => c.Id == contact.Id);
                    if (userMatched == null)
                        contactMatchLists.Matched.Add(contact);

                    var userUnmatch = contactMatchLists.UnMatched.FirstOrDefault(c => c.EmailAddress == contact.EmailAddress);
                    if (userUnmatch != null)
                        contactMatchLists.UnMatched.Remove(userUnmatch);
                }
            }
        }

        /// <summary>
        /// Multi-email version. It fills one combined, de-duplicated contact view plus one section
        /// per email, keyed by the context Id. If the dialog is confirmed, each context's Matched
        /// and UnMatched lists are replaced with its section's contents. It does nothing when no
        /// email has unmatched addresses.
        /// </summary>
        private void ProcessMultiEmailUnmatched(List<QuickAttachMailContext> contexts)
        {
            if (contexts.All(c => c.ContactList.UnMatched.Count == 0))
                return;

            _log.LogDebug("QuickAttachToContacts_Click * Process Multi Email Unmatched");

            var dialog = new AttachResultDialog(ActiveDatabase);
            var vm = dialog.ViewModel;
            vm.IsMultiEmail = true;
            vm.ShowAdvancedView = true;
            // Called once the multi-email flags are set and before any contacts are added.
            dialog.RefreshLocalizedText();

            vm.CloseRequested += (o, args) =>
            {
                dialog.DialogResult = true;
                dialog.Close();
            };

            foreach (var context in contexts)
            {
                foreach (var contact in context.ContactList.Matched)
                    AddIfMissing(vm.ExistingContacts, contact);

                foreach (var contact in context.ContactList.UnMatched)
                    AddIfMissing(vm.UnmatchedContacts, contact);

                // Each section keeps its own action list, so statuses shown in the dialog are the
                // same objects later summarised.
                var emailSection = new AttachResultsEmailSection
                {
                    Id = context.Id,
                    Subject = context.Subject,
                    Actions = context.MailActions
                };

                foreach (var contact in context.ContactList.Matched)
                    AddIfMissing(emailSection.ExistingContacts, contact);

                foreach (var contact in context.ContactList.UnMatched)
                    AddIfMissing(emailSection.UnmatchedContacts, contact);

                vm.EmailSections.Add(emailSection);
            }

            var preferences = new OptionsWrapper(ActiveDatabase);
            vm.HistoryRecordingOption = preferences.HistoryType;
            vm.IsPrivate = preferences.HistoryAttachIsPrivate;

            if (dialog.ShowDialog() != true)
                return;

            // Sections whose Id no longer matches a context are ignored.
            foreach (var section in vm.EmailSections)
            {
                var context = contexts.FirstOrDefault(c => c.Id == section.Id);
                if (context == null)
                    continue;

                // The lists are replaced, not merged; a contact removed from a section in the
                // dialog is dropped from that email.
                context.ContactList.Matched.Clear();
                context.ContactList.Matched.AddRange(section.ExistingContacts.ToList());
                context.ContactList.UnMatched.Clear();
                context.ContactList.UnMatched.AddRange(section.UnmatchedContacts.ToList());
            }
        }

        /// <summary>
        /// Adds one history record for an email and records the outcome in mailActions. It skips
        /// emails with no matched contacts and Outlook contact items, adding no action for them.
        /// Every path that completes returns true, and exceptions from AddHistory propagate to the
        /// caller.
        /// </summary>
        private async Task<bool> CreateHistoryItems(MailItemData mailItem, ContactMatchLists contacts, CreateActionList mailActions,
            string subject, OptionsWrapper wrapper)
        {
            _log.LogDebug("QuickAttachToContacts_Click * Create History Items");

            if (contacts.Matched.Count == 0 || mailItem.IsOutlookContact)
                return await Task.FromResult(true);

            // Sent Mail items are recorded as sent, anything else as received.
            var activityService = ActiveDatabase.Activities;
            //Grab the origination of the email, original or forwarded sent/inbox
            EmailOrigination emailOrigination = (mailItem.MailItemRootFolder == MailItemRootFolder.SentMail) ? EmailOrigination.Send : EmailOrigination.Receive;

            // History is added once for the email, linked to all its matched contacts together.
            var historyId = await activityService.AddHistory(
                emailOrigination, contacts.Matched, mailItem,
                wrapper.HistoryType,
                wrapper.AdminAllowEmailAttachments,
                wrapper.HistoryAttachIsPrivate);

            var createStatus = CreateStatus.Success;
            // An empty or null id marks the email as Failed rather than Success.
            if (string.IsNullOrEmpty(historyId))
                createStatus = CreateStatus.Failed;

            mailActions.Add(createStatus, subject, contacts.Matched);

            return await Task.FromResult(true);
        }

        /// <summary>
        /// Adds a contact unless it is null or already present. A non-empty Id is compared
        /// case-insensitively first; then any entry with the same email, ignoring case, also blocks
        /// it. So {Id "B2", "X@Y"} is skipped if {Id "A1", "x@y"} exists.
        /// </summary>
        private static void AddIfMissing(ICollection<Contact> contacts, Contact contact)
        {
            if (contacts == null || contact == null)
                return;

            if (!string.IsNullOrEmpty(contact.Id) && contacts.Any(c => string.Equals(c.Id, contact.Id, StringComparison.OrdinalIgnoreCase)))
                return;

            if (contacts.Any(c => string.Equals(c.EmailAddress, contact.EmailAddress, StringComparison.OrdinalIgnoreCase)))
                return;

            contacts.Add(contact);
        }

        /// <summary>
        /// Prompts for first-time setup when the primary database's preferences still carry
        /// DateTime.MaxValue as the setup date, then stores the current time under the setup key.
        /// It returns early when the primary API is not connected, and any exception is only
        /// logged.
        /// </summary>
        private void CheckIfPreferencesAreInitialized()
        {
            try
            {
                var primaryServer = ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase;

                var apiClient = primaryServer.Api;
                if (!apiClient.Connected) return;

                var preferences = HistoryRecordingOptions.GetPrimaryPreferences();
                if (preferences.InitialPrefSetupdate == DateTime.MaxValue)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.MsgSetupPrefs,
                        Properties.Resources.MsgTitle,
                        System.Windows.Forms.MessageBoxButtons.OK);

                    // The task is not awaited, so the setter returns before the preference is
                    // saved.
                    var task = Task.Run(async () =>
                    {
                        var changedPreferences = new SystemPreferenceList();
                        changedPreferences.Add(new SystemPreference(
                            preferences.InitialOutlookSetupKey,
                            DateTime.Now.ToString().ToUpper()));
                        await primaryServer.Preferences.SetPreferences(changedPreferences);
                    });
                }
            }

            catch (System.Exception ex)
            {
                _log.LogError(ex);
            }
        }

        /// <summary>
        /// Change Preferences is enabled only while the active database is the primary one.
        /// </summary>
        public void SetPreferencesEnabled()
        {
            var database = ServiceContainer.Current.Get<IActDatabaseService>();
            ChangePreferences.Enabled = database.ActiveDatabase.IsPrimary;
        }

        /// <summary>
        /// Returns the combo's current super tip, which the load handler sets from resources.
        /// </summary>
        public string DatabaseToolTip => cboDatabases.SuperTip;

        /// <summary>
        /// Flips the task pane between shown and hidden based on its current visibility.
        /// </summary>
        private void btnToggleBar_Click(object sender, RibbonControlEventArgs e)
        {
            var taskpane = ServiceContainer.Current.Get<Act.Outlook.API.Services.TaskPanes.ITaskPaneService>();

            if (taskpane.IsTaskPaneVisible)
                taskpane.HideTaskPane();
            else
                taskpane.ShowTaskPane();
        }
    }
}
