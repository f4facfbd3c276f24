/*
 * Provides the ribbon tab's handlers for the Outlook explorer. ActRibbon_Load must run first: it
 * sets the shared _log, the hidden WPF window whose Dispatcher the attach handlers use, the
 * command objects and the database drop-down wrapper. Most buttons run a command object when its
 * CanExecute allows it. The attach and activity handlers go further: they read the Outlook
 * selection, collect e-mail targets, remove the current user if the preferences ask for it, and
 * search for matching contacts. They then show dialogs through the dispatcher and write history or
 * activities through the active database's services, reporting results as toast notifications. The
 * Enabled setter switches the main buttons together and then checks whether initial preferences
 * were ever saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Outlook = Microsoft.Office.Interop.Outlook;
using DalviDor.Properties;
using Act.Outlook.API;
using Act.Outlook.API.Services.Integration;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;
using Act.Outlook.UI.Dialogs;
using DalviDor.Commands;
using Act.Outlook.UI.ViewModels;
using Act.Outlook.API.Services.Preferences;
using Act.Outlook.API.Services.DataSources;
using Act.Outlook.API.Services.Activities;
using Microsoft.Win32;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API.Services.TaskPanes;

namespace DalviDor
{
    public partial class ActRibbon : RibbonBase, IActRibbon
    {
        /// <summary>
        /// Both database properties ask the service container on every access instead of caching,
        /// so each call returns whatever the database service currently reports.
        /// </summary>
        private static ActDatabase ActiveDatabase => ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;

        private static ActDatabase PrimaryDatabase => ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase;

        /// <summary>
        /// Passes straight through to the Synchronize Now button, letting code outside the ribbon
        /// switch it.
        /// </summary>
        public bool SynchronizeNowEnabled
        {
            get { return this.SynchronizeNow.Enabled; }
            set { this.SynchronizeNow.Enabled = value; }
        }

        /// <summary>
        /// _log is resolved before anything else because the rest of the method and every handler
        /// log through it. The label assignments replace the designer's literal captions with
        /// resource strings. Commands are created before the combo wrapper is built, so both exist
        /// once loading ends.
        /// </summary>
        private void ActRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            _log = ServiceContainer.Current.Get<ILogSupport>();
            _log.BeginMethod(TypeName, "ActRibbon_Load");

            // This window is not shown here; only its Dispatcher is used, to run dialogs and
            // toasts on the thread that ran Load.
            window = new System.Windows.Window();

            CreateActivity.Label = Properties.Resources.ActRibbon_CreateActivity;

            ActTab.Label = Properties.Resources.ActRibbon_act;

            Contacts.Label = Resources.ActRibbon_Create;

            CreateContact.Label = Resources.ActRibbon_CreateContact;
            CreateContact.ScreenTip = Resources.ActRibbon_CreateContact_Tip;

            Activities.Label = Properties.Resources.ActRibbon_Activities;


            AttachToContacts.Label = Properties.Resources.ActRibbon_AttachContacts;
            AttachToContacts.ScreenTip = Properties.Resources.ActRibbon_AttachContactsTip;

            QuickAttachToContacts.Label = Properties.Resources.ActRibbon_QuickAttach;
            QuickAttachToContacts.ScreenTip = Properties.Resources.ActRibbon_QuickAttachTip;

            Preferences.Label = Properties.Resources.ActRibbon_Preferences;

            SynchronizeNow.Label = Properties.Resources.ActRibbon_SyncNow;

            ChangePreferences.Label = Properties.Resources.ActRibbon_ChangePreferences;

            grpInfo.Label = Properties.Resources.ActRibbon_grpInfo;
            btnLearnMore.Label = Properties.Resources.ActRibbon_btnLearnMore;

            btnAddressBook.Label = global::DalviDor.Properties.Resources.ActAddressBook_Title;


            cboDatabases.SuperTip = DalviDor.Properties.Resources.Ribbon_SelectDatabase_Tooltip;
            lblSelectDatabase.Label = DalviDor.Properties.Resources.Ribbon_SelectDatabase_Caption;
            group2.Label = Properties.Resources.Ribbon_ActiveDatabaseSettings_Caption;
            btnInformation.Label = DalviDor.Properties.Resources.Ribbon_Information_Caption;
            btnToggleBar.Label = DalviDor.Properties.Resources.btnToggleBar;
            ConfigureCommands();
            IntializeDatabaseCombo();

            // The sync button stays visible unless the registry check below returns true.
            if (HideForNylasUsers())
            {
                this.SynchronizeNow.Visible = false;
            }

            _log.EndMethod(TypeName, "ActRibbon_Load");
        }

        /// <summary>
        /// Returns true only when the AutoAttach value exists and parses as false. For example,
        /// "False" gives auto = false and returns true, and "True" returns false. A missing key, a
        /// missing value, or a string bool.TryParse rejects such as "1" all fall through to false.
        /// </summary>
        private bool HideForNylasUsers()
        {
            // first check the registry
            string regKey = @"SOFTWARE\Act\APFWOutlookAddressBooks";
            // OpenSubKey gives null for an absent key, which the check below handles; the using
            // block closes the key once it has been read.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regKey))
            {
                if (key != null)
                {
                    object valueObj = key.GetValue("AutoAttach");
                    bool auto = false;
                    if (valueObj != null && bool.TryParse(valueObj.ToString(), out auto))
                    {
                        return !auto;
                    }
                }
            }
            return false;
        }

        private void ConfigureCommands()
        {
            // The subscription lets other components trigger ribbon actions by name through the
            // core command service.
            _events = ServiceContainer.Current.Get<ICoreCommandService>();
            _events.OnInvokeCoreCommand += _events_OnInvokeCoreCommand;
            // Each click handler later calls CanExecute/Execute on these fields, so they must be
            // assigned before any button is used.
            ShowAddressBookCommand = new ShowAddressbookCommand();

            ShowMoreCommand = new ShowLearnMoreCommand();
            CreateOutlookAppointment = new CreateOutlookAppointmentCommand();
            ChangePreferencesCommand = new ChangePrefsCommand();
            ShowInformationCommand = new ShowInformationCommand();
            CreateContactCommand = new CreateContactCommand();
            SynchronizeNowCommand = new SyncronizeNowCommand();
        }

        /// <summary>
        /// Maps a command name to the matching handler and ignores names it does not list. The
        /// event args are passed as null, so the handlers that log e.Control skip that log line
        /// when they are reached this way.
        /// </summary>
        private void _events_OnInvokeCoreCommand(object sender, CoreCommandArgs e)
        {
            switch (e.CommandName)
            {
                case "addressbook":
                    ShowAddressBookCommand.Execute(sender);
                    break;

                case "quickattach":
                    QuickAttachToContacts_Click(sender, null);
                    break;

                case "createactivity":
                    this.CreateActivity_Click(this, null);
                    break;

                case "attachtocontacts":
                    this.AttachToContacts_Click(this, null);
                    break;
            }
        }

        private void IntializeDatabaseCombo()
        {
            // The wrapper keeps the drop-down and this ribbon together; the ribbon only stores it.
            _dbWrapper = new DatabaseComboWrapper(this.cboDatabases, this);
        }

        public RibbonFactory RibbonFactory { get { return this.Factory; } }

        /// <summary>
        /// Reports true only when all seven listed buttons are enabled. Synchronize Now,
        /// Information and Toggle Sidebar are not part of this group.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CreateContact.Enabled
                    && QuickAttachToContacts.Enabled
                    && AttachToContacts.Enabled
                    && CreateActivity.Enabled
                    && ScheduleActivity.Enabled
                    && btnAddressBook.Enabled
                    && ChangePreferences.Enabled;
            }
            set
            {
                // The chained assignment gives all seven buttons the same value. The preference
                // check then runs whether the value is true or false.
                btnAddressBook.Enabled = ChangePreferences.Enabled = ScheduleActivity.Enabled = CreateActivity.Enabled = AttachToContacts.Enabled = QuickAttachToContacts.Enabled = CreateContact.Enabled = value;
                CheckIfPreferencesAreInitialized();
            }
        }

        /// <summary>
        /// This handler and the plain handlers below follow one pattern: run the command, passing
        /// this ribbon, only when CanExecute allows it.
        /// </summary>
        private void SynchronizeNow_Click(object sender, RibbonControlEventArgs e)
        {
            if (SynchronizeNowCommand.CanExecute(this))
            {
                SynchronizeNowCommand.Execute(this);
            }
        }

        private void CreateContact_Click(object sender, RibbonControlEventArgs e)
        {
            if (CreateContactCommand.CanExecute(this))
            {
                CreateContactCommand.Execute(this);
            }
        }

        /// <summary>
        /// Full attach flow. It validates the selection and the history option, then collects
        /// targets and searches for contacts. After that it lets the user resolve unmatched
        /// contacts, pick contacts from the address book, and writes one contact history per
        /// selected mail item. Because the method is async void, exceptions are caught inside it
        /// and logged.
        /// </summary>
        private async void AttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            if (e != null) _log.LogDebug($@">>AttachToContacts_Click: Id {e.Control.Id} / Tag {e.Control.Tag}");

            // Preferences are read before the selection check so that historyRecordingOption is
            // available to the option test below.
            OptionsWrapper wrapper = HistoryRecordingOptions.GetActivePreferences();
            HistoryEmailRecordingOption historyRecordingOption = wrapper.HistoryType;
            IOutlookApplication application = ServiceContainer.Current.Get<IOutlookApplication>();

            // Requires an explorer whose selection passes EnsureMailItemsSelected; otherwise the
            // user gets a message box and nothing is written.
            if (OutlookApplication.ActiveExplorer == null
                    || OutlookApplication.ActiveExplorer.Selection == null
                    || !OutlookApplication.ActiveExplorer.Selection.EnsureMailItemsSelected())
            {
                MessageBox.Show(DalviDor.Properties.Resources.Attach_To_Contacts_Select_Error, Resources.Attach_To_Contacts_Select_Header, MessageBoxButtons.OK);
                return;
            }
            // With history recording set to None there is nothing to record, so the flow stops
            // before any search.
            if (historyRecordingOption == HistoryEmailRecordingOption.None)
            {
                MessageBox.Show(Resources.Attach_To_Contacts_History_Disabled, Resources.Attach_To_Contacts_History_Disabled_Caption, MessageBoxButtons.OK);
                return;
            }

            Outlook.Selection selectedItems = OutlookApplication.ActiveExplorer.Selection;

            try
            {
                _log.LogDebug($"AttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {OutlookApplication.ActiveExplorer.CurrentFolder.Name} ExplorerWindows[0].Selection.Count {selectedItems.Count}");
                // Targets are gathered from every selected mail item; the current user is removed
                // from them when the preferences ask for it.
                var targets = this.CollectTargets(selectedItems);
                RemoveMeIfConfigured(wrapper, application, targets);
                ContactMatchLists matchList = new ContactMatchLists(targets, wrapper.CreateMissingContacts);
                // The search fills Matched and UnMatched; wrapper.CreateMissingContacts is handed
                // to the lists for that search.
                await matchList.DoSearch();
                CreateActionList actionList = new CreateActionList();

                // The unmatched dialog is opened only when something is unmatched, and here it is
                // opened with allowAttachDiff set to false.
                if (matchList.UnMatched.Count > 0)
                    this.window.Dispatcher.Invoke(() => ProcessUnmatched(matchList, actionList, false));

                // Returns null when the address book is cancelled or nothing is chosen, so the
                // block below is skipped and no history is written.
                List<EmbeddedContact> chosenContacts = this.SelectContactsFromAddressBook(matchList);

                if (chosenContacts != null && chosenContacts.Count != 0)
                {
                    // The selection is read again after the dialogs because it may have changed
                    // while they were open. It is taken from the same ActiveExplorer that was
                    // checked above.
                    selectedItems = OutlookApplication.ActiveExplorer.Selection;
                    EmailSelectionEnumerator enumerator = null;
                    try
                    {
                        enumerator = new EmailSelectionEnumerator(selectedItems);
                        foreach (MailItemData currMailItem in enumerator)
                        {
                            if (currMailItem == null)
                                continue;
                            // The database is read for every item, and the origination is chosen
                            // per item: mail under the Inbox root is recorded as coming from the
                            // Sender, anything else as going to the Recipient.
                            IActivityService activityService = ActiveDatabase.Activities;
                            EmailOrigination emailOrigination = currMailItem.MailItemRootFolder == MailItemRootFolder.Inbox ? EmailOrigination.Sender : EmailOrigination.Recipient;
                            // The async call runs on a thread-pool task and .Result blocks this
                            // handler until it finishes. Since the lambda starts on the pool, its
                            // continuations do not need the UI thread that is blocked.
                            Task<string> addHistoryTask = Task.Run(async () =>
                            {
                                return await activityService.AddContactHistory(emailOrigination, chosenContacts, currMailItem, historyRecordingOption, wrapper.AdminAllowEmailAttachments, wrapper.HistoryAttachIsPrivate, false);
                            });

                            string historyId = addHistoryTask.Result;
                            // An empty or null id means no history was created for this mail, so
                            // no notification is shown for it.
                            if (String.IsNullOrEmpty(historyId))
                            {
                                continue;
                            }
                            // One toast is shown for each mail item whose history was created,
                            // naming the chosen contacts.
                            NotifyHistoryCreated(chosenContacts);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failure ends the loop; it is logged and also shown as an error
                        // toast through the window's dispatcher.
                        _log.LogError(ex);
                        this.window.Dispatcher.Invoke(() => ServiceContainer.Notifications.ShowNotification(Resources.CreateHistory, ex.Message, Corner.RightBottom, ToastType.Error));
                    }
                    finally
                    {
                        // The enumerator is disposed even when the loop throws, since the
                        // catch above ends the loop early.
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures before the history loop, such as in the search or dialogs, are only
                // logged.
                _log.LogError(ex);
            }
        }

        /// <summary>
        /// Quick attach skips the address book. It writes history for the contacts matched
        /// automatically or through the unmatched dialog, then sums up all actions in one toast.
        /// </summary>
        private async void QuickAttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            // This handler reads the first explorer window instead of ActiveExplorer.
            OutlookExplorer activeExplorer = OutlookApplication.ExplorerWindows[0];

            // Returns silently when there is no explorer or nothing is selected.
            if (activeExplorer == null || activeExplorer.Selection.Count == 0)
                return;
            // Selection is one-based in Outlook, so [1] is the first item. Only that item has to
            // be a mail item to continue.
            if (!(activeExplorer.Selection[1] is Outlook.MailItem))
            {
                ServiceContainer.Notifications.ShowNotification(Resources.CreateHistory, Resources.ActRibbon_QuickAttach_EmailMustBeSelected, Corner.RightBottom, ToastType.Error);
                Marshal.ReleaseComObject(activeExplorer);
                return;
            }

            OptionsWrapper wrapper = HistoryRecordingOptions.GetActivePreferences();
            IOutlookApplication application = ServiceContainer.Current.Get<IOutlookApplication>();

            try
            {
                if (e != null) _log.LogDebug($@">>QuickAttachToContacts_Click * Id {e.Control.Id} / Tag {e.Control.Tag}");
                // With history recording set to None, an error toast is shown and no targets are
                // collected.
                if (wrapper.HistoryType == HistoryEmailRecordingOption.None)
                {
                    _log.LogDebug(@"QuickAttachToContacts_Click * HistoryEmailRecordingOption.None");
                    ServiceContainer.Notifications.ShowNotification(Resources.CreateHistory, Resources.ActRibbon_NoHistCreated, Corner.RightBottom, ToastType.Error);
                    return;
                }
                else
                {
                    _log.LogDebug($@"QuickAttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {activeExplorer.CurrentFolder.Name} ExplorerWindows[0].Selection.Count {activeExplorer.Selection.Count}");
                    Outlook.Selection selection = activeExplorer.Selection;
                    // createActions is handed to the unmatched dialog as its Actions, so actions
                    // recorded there are counted in the final toast too.
                    CreateActionList createActions = new CreateActionList();
                    var mailItemContacts = this.CollectTargets(selection);
                    this.RemoveMeIfConfigured(wrapper, application, mailItemContacts);

                    // Create static contact list
                    if (mailItemContacts.HasContacts)
                    {
                        ContactMatchLists contactList = new ContactMatchLists(mailItemContacts, wrapper.CreateMissingContacts);
                        await contactList.DoSearch();

                        // Here the dialog is opened with allowAttachDiff left at its default of
                        // true. ProcessUnmatched returns at once when nothing is unmatched.
                        window.Dispatcher.Invoke(() =>
                        {
                            this.ProcessUnmatched(contactList, createActions);
                        });

                        // With no matches even after the dialog, no history can be written.
                        if (contactList.Matched.Count == 0)
                        {
                            return;
                        }

                        // The selection is read again after the dialog before the mail items are
                        // walked.
                        selection = activeExplorer.Selection;

                        using (var enumerator = new EmailSelectionEnumerator(selection))
                        {
                            foreach (MailItemData mailItemData in enumerator)
                            {

                                CreateActionList mailActions = new CreateActionList();
                                // The subject label joins the originator's display name and the
                                // mail subject, each passed through TruncateString(15), as "name
                                // (subject)".
                                var subject = $@"{mailItemData.Originator.DisplayName.TruncateString(15)} ({mailItemData.Subject.TruncateString(15)})";

                                // add activity history
                                bool result = await CreateHistoryItems(mailItemData, contactList, mailActions, subject, wrapper);

                                // CreateHistoryItems adds nothing for an Outlook contact item or
                                // when nothing matched. A History entry with no contacts is then
                                // recorded under this subject, so the mail still appears in the
                                // summary.
                                if (mailActions.Count == 0)
                                {
                                    mailActions.Add(CreateStatus.History, subject, null);
                                }
                                createActions.AddRange(mailActions);
                            }
                        }

                        // No toast is shown when neither the dialog nor the loop recorded an
                        // action.
                        if (createActions.Count == 0)
                            return;
                        window.Dispatcher.Invoke(() =>
                        {
                            // The toast and the "History" item-added event are raised on the
                            // window's dispatcher.
                            ServiceContainer.Notifications.ShowNotification
                            (
                                Resources.Attach_To_Contacts_Toast_Header,
                                createActions.GetNotificationMessage(_log),
                                Corner.RightBottom,
                                ToastType.Info
                            );
                            IOutLookEventService evntService = ServiceContainer.Current.Get<IOutLookEventService>();
                            evntService.RaiseItemAdded(this, "History", "");
                        });
                        _log.LogDebug($@"<<QuickAttachToContacts_Click");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the flow, including the search and history writes, ends here and
                // is only logged.
                _log.LogError(ex);
            }
        }

        /// <summary>
        /// Only logs the control. The designer creates this button hidden and disabled. It
        /// dereferences e, so it needs real ribbon event args.
        /// </summary>
        private void ScheduleActivity_Click(object sender, RibbonControlEventArgs e)
        {
            _log.LogDebug($@"Id {e.Control.Id}, Tag {e.Control.Tag}");
        }

        /// <summary>
        /// Unlike the handlers reached through core commands, this one logs e.Control and therefore
        /// needs non-null args.
        /// </summary>
        private void ChangePreferences_Click(object sender, RibbonControlEventArgs e)
        {
            _log.LogDebug($@">>ChangePreferences_Click * Id {e.Control.Id} / Tag {e.Control.Tag}");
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
        /// Works on exactly one selected item, a mail or a contact. It looks up contacts for the
        /// item's addresses and the current user, and opens the create-activity dialog with them as
        /// invitees. The activity is saved in the background after the dialog is confirmed. e is
        /// never read, so the core command path can pass null.
        /// </summary>
        private void CreateActivity_Click(object sender, RibbonControlEventArgs e)
        {
            _log.BeginMethod(TypeName, "CreateActivity_Click");
            ActDatabase primaryServer = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            IOutlookApplication application = ServiceContainer.Current.Get<IOutlookApplication>();
            MailItemData mail = null;

            try
            {
                Outlook.Explorer outlookExplorerSel = OutlookApplication.ActiveExplorer;
                _log.LogDebug($"CreateActivity_Click * outlookExplorerSelection.Count {outlookExplorerSel.Selection.Count}");

                string outlookExplorerCurrentFolderName = outlookExplorerSel.CurrentFolder.Name;
                _log.LogDebug($"CreateActivity_Click * outlookExplorerCurrentFolderName {outlookExplorerCurrentFolderName}");

                // Selection indexes are one-based, so [1] below is the single selected item.
                bool isOneItemSelected = outlookExplorerSel.Selection.Count == 1;
                _log.LogDebug("CreateActivity_Click * The selection count is " + outlookExplorerSel.Selection.Count);

                ContactEmailList contactEmailList = new ContactEmailList();

                if (isOneItemSelected)
                {
                    if (outlookExplorerSel.Selection[1] is Outlook.MailItem)
                    {
                        Microsoft.Office.Interop.Outlook.MailItem MailItem = outlookExplorerSel.Selection[1] as Outlook.MailItem;
                        if (MailItem != null)
                        {
                            // The mail adds its root addresses to the lookup list. The COM item is
                            // released once MailItemData has been built from it.
                            mail = new MailItemData(application, MailItem);
                            contactEmailList.AddFromRoot(mail);
                            Marshal.ReleaseComObject(MailItem);
                        }
                    }
                    else if (outlookExplorerSel.Selection[1] is Outlook.ContactItem)
                    {
                        Microsoft.Office.Interop.Outlook.ContactItem ContactItem = outlookExplorerSel.Selection[1] as Outlook.ContactItem;
                        if (ContactItem != null)
                        {
                            // A contact item adds only its own address and full name.
                            mail = new MailItemData(application, ContactItem);
                            contactEmailList.Add(new EmailAddressEntry { EmailAddress = mail.ContactDetails.EmailAddress, Name = mail.ContactDetails.FullName });
                            Marshal.ReleaseComObject(ContactItem);
                        }
                    }
                }

                // mail stays null when zero or several items are selected, or when the item is
                // neither a mail nor a contact, so the handler ends without a dialog.
                if (mail == null)
                    return;

                // The current user's address is added so their record can also come back among the
                // invitees.
                contactEmailList.AddCurrentUser(application);
                IContactService contactService = primaryServer.Contacts;
                // Both lookups run on thread-pool tasks and block on .Result. The e-mail field
                // list is fetched first because the contact search needs it.
                Task<List<string>> fieldTask = Task.Run(async () =>
                {
                    return await contactService.EmailFields();
                }
                    );

                List<string> fields = fieldTask.Result;
                List<string> emails = contactEmailList.Select(adr => adr.EmailAddress).ToList();

                Task<List<Contact>> contactTask = Task.Run(async () =>
                {
                    return await contactService.GetContactsFromEmail(emails, fields);
                }
                    );
                List<Contact> foundContacts = contactTask.Result;
                _log.LogDebug(@"CreateActivity_Click * Creating an Activity");
                string emailBody = string.Empty;
                string regarding = string.Empty;

                //if not contact, populate new activity occurrence with email data. Otherwise, data is blank.
                if (!mail.IsOutlookContact)
                {
                    emailBody = mail.HTMLBody;
                    regarding = mail.Subject;
                }

                ActivityOccurrence ao = new ActivityOccurrence();
                CreateActivityVm vm = null;
                CreateActivityDialog dialog = null;

                dialog = new CreateActivityDialog();
                var dispatcher = dialog.Dispatcher;
                vm = dialog.ViewModel;
                vm.Regarding = regarding;
                vm.Details = emailBody;
                foreach (Contact contact in foundContacts)
                    vm.Invitees.Add(contact);

                // ShowDialog returns a nullable bool; null or false means the user did not
                // confirm, so no activity is saved.
                var res = dialog.ShowDialog(true);
                if (!res.HasValue || false == res.Value)
                    return;


                // The confirmed view model is copied into the occurrence before the background
                // save starts.
                VMSupportEx.InitializeFromVm(ao, vm);
                _log.LogDebug(@"CreateActivity_Click * Activity is to be created");

                // The save is not awaited, so the handler returns at once. Its errors are logged
                // and shown through the dialog's dispatcher, because they cannot reach the catch
                // below.
                Task.Run(async () =>
                {
                    try
                    {
                        await InsertActivity(dispatcher, vm, ao);
                    }
                    catch (Exception ex)
                    {
                        _log.LogError(ex);
                        dispatcher.Invoke(() => ServiceContainer.Notifications.ShowNotification(Resources.Create_Activity_Toast_Header, ex.Message, Corner.RightBottom, ToastType.Error));
                    }
                });
            }
            catch (Exception ex)
            {
                _log.LogError(ex);
            }
        }

        /// <summary>
        /// Adds the occurrence to the active database. A null id means nothing was created, and
        /// then no event, toast or appointment follows.
        /// </summary>
        private async Task InsertActivity(System.Windows.Threading.Dispatcher dispatcher, CreateActivityVm vm, ActivityOccurrence ao)
        {
            ActDatabase primaryServer = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;
            IActivityService activityService = primaryServer.Activities;
            string activityOccurrenceId = await activityService.AddActivityOccurrence(ao);

            if (activityOccurrenceId != null)
            {
                IOutLookEventService evntService = ServiceContainer.Current.Get<IOutLookEventService>();
                // The "Activity" item-added event is raised on the calling thread. The success
                // toast and the Outlook appointment command run on the dialog's dispatcher, and
                // the appointment is built from the same view model.
                evntService.RaiseItemAdded(this, "Activity", "");

                dispatcher.Invoke(() =>
                {
                    ServiceContainer.Notifications.ShowNotification(Resources.Create_Activity_Toast_Header, Resources.ActivityCreated, Corner.RightBottom, ToastType.OK);
                    CreateOutlookAppointment.Execute(vm);
                });
            }
        }

        private void btnInformation_Click(object sender, RibbonControlEventArgs e)
        {
            if (ShowInformationCommand.CanExecute(this))
            {
                ShowInformationCommand.Execute(this);
            }
        }

        /// <summary>
        /// Lists at most ten contact names, one per line, and adds "..." when there are more. For
        /// 12 contacts, the first 10 names appear followed by "...".
        /// </summary>
        private void NotifyHistoryCreated(List<EmbeddedContact> contacts)
        {
            var display = contacts.Select(c => c.DisplayName).Take(10).ToArray();
            string body = String.Join(Environment.NewLine, display);

            if (contacts.Count > 10)
                body += Environment.NewLine + "...";

            var message = $@"{Resources.ActRibbon_HistoryCreated}{Environment.NewLine}{body}";
            // The "History" item-added event and the OK toast are both raised on the window's
            // dispatcher.
            this.window.Dispatcher.Invoke(() =>
            {
                IOutLookEventService evntService = ServiceContainer.Current.Get<IOutLookEventService>();
                evntService.RaiseItemAdded(this, "History", "");
                ServiceContainer.Notifications.ShowNotification(Resources.CreateHistory, message, Corner.RightBottom, ToastType.OK);
            });
        }

        /// <summary>
        /// Removes the current Outlook user's address from the targets only when
        /// ExcludeMyRecordForContacts is set.
        /// </summary>
        private void RemoveMeIfConfigured(OptionsWrapper wrapper, IOutlookApplication application, RecipientInfoList list)
        {
            if (wrapper.ExcludeMyRecordForContacts)
            {
                RecipientInfo myInfo = application.GetCurrentOutlookUserEmail(this._log);
                _log.LogDebug($"OutlookApplication_ItemSend: Removing {myInfo.EmailAddress}");
                list.RemoveTarget(myInfo.EmailAddress);
            }
        }

        /// <summary>
        /// Builds one target list from every mail item in the selection, skipping null items and
        /// taking contacts with HistoryContactsOption.Both. The callers here leave excludeMe false
        /// and remove the user through RemoveMeIfConfigured instead.
        /// </summary>
        private RecipientInfoList CollectTargets(Outlook.Selection selection, bool excludeMe = false)
        {
            RecipientInfoList foundTargets = new RecipientInfoList();

            using (EmailSelectionEnumerator enumerator = new EmailSelectionEnumerator(selection))
            {
                foreach (MailItemData currMailItem in enumerator)
                {
                    if (currMailItem == null) continue;
                    foundTargets.AddEmailTargets(currMailItem, HistoryContactsOption.Both, excludeMe);
                }
            }
            return foundTargets;
        }

        /// <summary>
        /// Opens the address book modally on the window's dispatcher and waits for it. The local
        /// variable captured by the lambda carries the result out: null when the dialog is
        /// cancelled or nothing is selected, otherwise each selection mapped to its FullName and
        /// Id.
        /// </summary>
        private List<EmbeddedContact> SelectContactsFromAddressBook(ContactMatchLists matchList)
        {
            List<EmbeddedContact> chosenContacts = null;

            this.window.Dispatcher.Invoke(() =>
            {
                AddressbookVm addressBookVM = new AddressbookVm(matchList);
                ActAddressBook addressBook = new ActAddressBook(addressBookVM);
                addressBook.ShowDialog();
                if (addressBook.Cancelled)
                    return;

                if (addressBookVM.Selected == null || addressBookVM.Selected.Count == 0)
                    return;

                chosenContacts = addressBookVM.Selected.Select(cho => new EmbeddedContact { DisplayName = cho.FullName, Id = cho.Id }).ToList();
            });
            return chosenContacts;
        }

        /// <summary>
        /// Opens a dialog listing matched and unmatched contacts, seeded from the active database's
        /// history options and the shared action list. Afterwards it merges the dialog's
        /// ExistingContacts back into the match lists.
        /// </summary>
        private void ProcessUnmatched(ContactMatchLists contactMatchLists, CreateActionList mailActions, bool allowAttachDiff = true)
        {
            // Process as many unmatched as we can
            if (contactMatchLists.UnMatched.Count == 0)
                return;
            _log.LogDebug($@"QuickAttachToContacts_Click * Process Unmatched");
            // CloseRequested from the view model closes the dialog, so the view model can end the
            // modal ShowDialog call.
            AttachResultDialog dialog = new AttachResultDialog(ActiveDatabase);
            AttachResultsDialogViewModel dialogVM = dialog.ViewModel;
            dialogVM.AllowAttachToDiff = allowAttachDiff;
            dialogVM.CloseRequested += (object o, EventArgs args) =>
            {
                dialog.Close();
            };

            foreach (Contact c in contactMatchLists.Matched)
                dialogVM.ExistingContacts.Add(c);

            // load 'unmatched' contacts into the dialog collection
            foreach (Contact c in contactMatchLists.UnMatched)
                dialogVM.UnmatchedContacts.Add(c);

            // set the dialog state
            OptionsWrapper wrapper = new OptionsWrapper(ActiveDatabase);
            dialogVM.HistoryRecordingOption = wrapper.HistoryType;
            dialogVM.IsPrivate = wrapper.HistoryAttachIsPrivate;
            dialogVM.Actions = mailActions;

            // The dialog's result is not inspected; the merge below runs whether it was accepted
            // or closed.
            if (dialog.ShowDialog() == true)
            { }

            // walk the existing contacts of the dialog,
            // add them to the matched list and drop them from the unmatched list:
            if (dialogVM.ExistingContacts.Count > 0)
            {
                // A contact is added to Matched when its Id is not there yet, and an unmatched
                // entry with the same e-mail address is removed. For example, if the dialog
                // returns contact Id 5 with an address still listed as unmatched, Id 5 joins
                // Matched and that unmatched entry goes away.
                foreach (Contact contact in dialogVM.ExistingContacts)
                {
                    Contact match = contactMatchLists.Matched.FirstOrDefault(c => c.Id == contact.Id);
                    if (match == null)
                        contactMatchLists.Matched.Add(contact);
                    Contact diffEmailAddress = contactMatchLists.UnMatched.FirstOrDefault(c => c.EmailAddress == contact.EmailAddress);
                    if (diffEmailAddress != null)
                        contactMatchLists.UnMatched.Remove(diffEmailAddress);
                }
            }
        }

        /// <summary>
        /// Writes one history for this mail against every matched contact and records one action
        /// with status None on success or Error when no id comes back. It returns true on every
        /// path, including the early return for contact items or an empty Matched list.
        /// </summary>
        private async Task<bool> CreateHistoryItems(MailItemData mailItem, ContactMatchLists contacts, CreateActionList mailActions, string subject, OptionsWrapper wrapper)
        {
            _log.LogDebug("QuickAttachToContacts_Click * Create History Items");
            if ((contacts.Matched.Count == 0) || (mailItem.IsOutlookContact))
            {
                return await Task.FromResult(true);
            }

            // For each email stamp with log to contact
            IActivityService activityService = ActiveDatabase.Activities;

            // Inbox mail is recorded as coming from the Sender, all other mail as going to the
            // Recipient, the same rule the full attach flow uses.
            string historyId = await activityService.AddHistory(mailItem.MailItemRootFolder == MailItemRootFolder.Inbox ? EmailOrigination.Sender : EmailOrigination.Recipient, contacts.Matched, mailItem, wrapper.HistoryType, wrapper.AdminAllowEmailAttachments, wrapper.HistoryAttachIsPrivate, false);

            var createStatus = CreateStatus.None;
            if (String.IsNullOrEmpty(historyId))
                createStatus = CreateStatus.Error;

            mailActions.Add(createStatus, subject, contacts.Matched);

            return await Task.FromResult(true);
        }

        /// <summary>
        /// Uses the primary database, not the active one, and does nothing while its API is not
        /// connected. DateTime.MaxValue in InitialPrefSetupdate marks preferences that were never
        /// set up. In that case the user is told to set them, and the current time is saved under
        /// InitialOutlookSetupKey in the background.
        /// </summary>
        private void CheckIfPreferencesAreInitialized()
        {
            try
            {
                ActDatabase primaryServer = PrimaryDatabase;
                IApiClient api = primaryServer.Api;

                if (!api.Connected)
                    return;

                Act.Outlook.API.Services.Preferences.OptionsWrapper wrapper = HistoryRecordingOptions.GetPrimaryPreferences();

                if (wrapper.InitialPrefSetupdate == System.DateTime.MaxValue)
                {
                    MessageBox.Show(DalviDor.Properties.Resources.MsgSetupPrefs, DalviDor.Properties.Resources.MsgTitle, System.Windows.Forms.MessageBoxButtons.OK);
                    Task.Run(async () =>
                    {
                        SystemPreferenceList changedPreferences = new SystemPreferenceList();
                        changedPreferences.Add(new SystemPreference(wrapper.InitialOutlookSetupKey, DateTime.Now.ToString().ToUpper()));
                        await primaryServer.Preferences.SavePreferenceChanges(changedPreferences);
                    });
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex);
            }
        }

        /// <summary>
        /// Change Preferences is enabled only while the active database is the primary one.
        /// </summary>
        public void SetPreferencesEnabled()
        {
            IActDatabaseService dbService = ServiceContainer.Current.Get<IActDatabaseService>();
            this.ChangePreferences.Enabled = dbService.ActiveDatabase.IsPrimary;
        }


        /// <summary>
        /// Returns the drop-down's SuperTip, which Load replaces with the resource text.
        /// </summary>
        public string DatabaseToolTip => this.cboDatabases.SuperTip;

        /// <summary>
        /// hide/show the HistoryPane of the OutlookExplorer window
        /// </summary>
        private void btnToggleBar_Click(object sender, RibbonControlEventArgs e)
        {
            // Flips the task pane from its current visibility: a visible pane is hidden, a hidden
            // one is shown.
            ITaskPaneService taskPaneService = ServiceContainer.Current.Get<ITaskPaneService>();

            if (taskPaneService.IsTaskPaneVisible)
                taskPaneService.HideTaskPane();
            else
                taskPaneService.ShowTaskPane();
        }

        /// <summary>
        /// Disposes the components container made in InitializeComponent, which owns the image
        /// list, and then lets the ribbon base release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActRibbon));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ActTab = this.Factory.CreateRibbonTab();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.lblSelectDatabase = this.Factory.CreateRibbonLabel();
            this.cboDatabases = this.Factory.CreateRibbonDropDown();
            this.btnInformation = this.Factory.CreateRibbonButton();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btnAddressBook = this.Factory.CreateRibbonButton();
            this.Activities = this.Factory.CreateRibbonGroup();
            this.AttachToContacts = this.Factory.CreateRibbonButton();
            this.QuickAttachToContacts = this.Factory.CreateRibbonButton();
            this.ScheduleActivity = this.Factory.CreateRibbonButton();
            this.Contacts = this.Factory.CreateRibbonGroup();
            this.CreateContact = this.Factory.CreateRibbonButton();
            this.CreateActivity = this.Factory.CreateRibbonButton();
            this.Preferences = this.Factory.CreateRibbonGroup();
            this.SynchronizeNow = this.Factory.CreateRibbonButton();
            this.ChangePreferences = this.Factory.CreateRibbonButton();
            this.btnToggleBar = this.Factory.CreateRibbonButton();
            this.grpInfo = this.Factory.CreateRibbonGroup();
            this.btnLearnMore = this.Factory.CreateRibbonButton();
            this.ActTab.SuspendLayout();
            this.group2.SuspendLayout();
            this.group1.SuspendLayout();
            this.Activities.SuspendLayout();
            this.Contacts.SuspendLayout();
            this.Preferences.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "attach_to_act_contacts.ico");
            this.imageList1.Images.SetKeyName(1, "createcontact_email.ico");
            // 
            // ActTab
            // 
            this.ActTab.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.ActTab.Groups.Add(this.group2);
            this.ActTab.Groups.Add(this.group1);
            this.ActTab.Groups.Add(this.Activities);
            this.ActTab.Groups.Add(this.Contacts);
            this.ActTab.Groups.Add(this.Preferences);
            this.ActTab.Groups.Add(this.grpInfo);
            this.ActTab.Label = "Act!";
            this.ActTab.Name = "ActTab";
            // 
            // group2
            // 
            this.group2.Items.Add(this.lblSelectDatabase);
            this.group2.Items.Add(this.cboDatabases);
            this.group2.Items.Add(this.btnInformation);
            this.group2.Label = "Active Database Settings";
            this.group2.Name = "group2";
            // 
            // lblSelectDatabase
            // 
            this.lblSelectDatabase.Label = "label1";
            this.lblSelectDatabase.Name = "lblSelectDatabase";
            // 
            // cboDatabases
            // 
            this.cboDatabases.Label = "Active Database";
            this.cboDatabases.Name = "cboDatabases";
            this.cboDatabases.ShowLabel = false;
            this.cboDatabases.SizeString = "AAAAAAAAAAAAAA";
            this.cboDatabases.SuperTip = "Note auto attach functions will only apply to the default database selected in th" +
    "e act! preferences";
            // 
            // btnInformation
            // 
            this.btnInformation.Image = global::DalviDor.Properties.Resources.icon_info_info_grey;
            this.btnInformation.Label = "Information";
            this.btnInformation.Name = "btnInformation";
            this.btnInformation.ShowImage = true;
            this.btnInformation.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnInformation_Click);
            // 
            // group1
            // 
            this.group1.Items.Add(this.btnAddressBook);
            this.group1.Name = "group1";
            // 
            // btnAddressBook
            // 
            this.btnAddressBook.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnAddressBook.Enabled = false;
            this.btnAddressBook.Image = ((System.Drawing.Image)(resources.GetObject("btnAddressBook.Image")));
            this.btnAddressBook.Label = "Address Book";
            this.btnAddressBook.Name = "btnAddressBook";
            this.btnAddressBook.ShowImage = true;
            this.btnAddressBook.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ShowAddressBook_Click);
            // 
            // Activities
            // 
            this.Activities.Items.Add(this.AttachToContacts);
            this.Activities.Items.Add(this.QuickAttachToContacts);
            this.Activities.Items.Add(this.ScheduleActivity);
            this.Activities.Label = "Attach";
            this.Activities.Name = "Activities";
            // 
            // AttachToContacts
            // 
            this.AttachToContacts.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.AttachToContacts.Enabled = false;
            this.AttachToContacts.Image = ((System.Drawing.Image)(resources.GetObject("AttachToContacts.Image")));
            this.AttachToContacts.Label = "Attach to Contacts";
            this.AttachToContacts.Name = "AttachToContacts";
            this.AttachToContacts.ScreenTip = "Attaches document to Contact";
            this.AttachToContacts.ShowImage = true;
            this.AttachToContacts.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AttachToContacts_Click);
            // 
            // QuickAttachToContacts
            // 
            this.QuickAttachToContacts.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.QuickAttachToContacts.Enabled = false;
            this.QuickAttachToContacts.Image = ((System.Drawing.Image)(resources.GetObject("QuickAttachToContacts.Image")));
            this.QuickAttachToContacts.Label = "Quick Attach to Contacts";
            this.QuickAttachToContacts.Name = "QuickAttachToContacts";
            this.QuickAttachToContacts.ScreenTip = "Create history from each selected email";
            this.QuickAttachToContacts.ShowImage = true;
            this.QuickAttachToContacts.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.QuickAttachToContacts_Click);
            // 
            // ScheduleActivity
            // 
            this.ScheduleActivity.Enabled = false;
            this.ScheduleActivity.Label = "Schedule Activity";
            this.ScheduleActivity.Name = "ScheduleActivity";
            this.ScheduleActivity.ShowImage = true;
            this.ScheduleActivity.Visible = false;
            this.ScheduleActivity.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ScheduleActivity_Click);
            // 
            // Contacts
            // 
            this.Contacts.Items.Add(this.CreateContact);
            this.Contacts.Items.Add(this.CreateActivity);
            this.Contacts.Label = "Create";
            this.Contacts.Name = "Contacts";
            // 
            // CreateContact
            // 
            this.CreateContact.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.CreateContact.Enabled = false;
            this.CreateContact.Image = ((System.Drawing.Image)(resources.GetObject("CreateContact.Image")));
            this.CreateContact.Label = "Create Contact";
            this.CreateContact.Name = "CreateContact";
            this.CreateContact.ScreenTip = "Create a new contact from email(s)";
            this.CreateContact.ShowImage = true;
            this.CreateContact.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CreateContact_Click);
            // 
            // CreateActivity
            // 
            this.CreateActivity.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.CreateActivity.Enabled = false;
            this.CreateActivity.Image = ((System.Drawing.Image)(resources.GetObject("CreateActivity.Image")));
            this.CreateActivity.Label = "Create Activity";
            this.CreateActivity.Name = "CreateActivity";
            this.CreateActivity.ShowImage = true;
            this.CreateActivity.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CreateActivity_Click);
            // 
            // Preferences
            // 
            this.Preferences.Items.Add(this.SynchronizeNow);
            this.Preferences.Items.Add(this.ChangePreferences);
            this.Preferences.Items.Add(this.btnToggleBar);
            this.Preferences.Label = "Settings";
            this.Preferences.Name = "Preferences";
            // 
            // SynchronizeNow
            // 
            this.SynchronizeNow.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.SynchronizeNow.Enabled = false;
            this.SynchronizeNow.Image = ((System.Drawing.Image)(resources.GetObject("SynchronizeNow.Image")));
            this.SynchronizeNow.Label = "Synchronize Now";
            this.SynchronizeNow.Name = "SynchronizeNow";
            this.SynchronizeNow.ShowImage = true;
            this.SynchronizeNow.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SynchronizeNow_Click);
            // 
            // ChangePreferences
            // 
            this.ChangePreferences.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ChangePreferences.Enabled = false;
            this.ChangePreferences.Image = ((System.Drawing.Image)(resources.GetObject("ChangePreferences.Image")));
            this.ChangePreferences.Label = "Change Preferences";
            this.ChangePreferences.Name = "ChangePreferences";
            this.ChangePreferences.ShowImage = true;
            this.ChangePreferences.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ChangePreferences_Click);
            // 
            // btnToggleBar
            // 
            this.btnToggleBar.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnToggleBar.Image = global::DalviDor.Properties.Resources.sidebar_right_icon_black_34px;
            this.btnToggleBar.Label = "Toggle Sidebar";
            this.btnToggleBar.Name = "btnToggleBar";
            this.btnToggleBar.ShowImage = true;
            this.btnToggleBar.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnToggleBar_Click);
            // 
            // grpInfo
            // 
            this.grpInfo.Items.Add(this.btnLearnMore);
            this.grpInfo.Label = "Help";
            this.grpInfo.Name = "grpInfo";
            // 
            // btnLearnMore
            // 
            this.btnLearnMore.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnLearnMore.Image = ((System.Drawing.Image)(resources.GetObject("btnLearnMore.Image")));
            this.btnLearnMore.Label = "Learn More";
            this.btnLearnMore.Name = "btnLearnMore";
            this.btnLearnMore.ShowImage = true;
            this.btnLearnMore.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnLearnMore_Click);
            // 
            // ActRibbon
            // 
            this.Name = TypeName;
            this.RibbonType = "Microsoft.Outlook.Explorer";
            this.Tabs.Add(this.ActTab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.ActRibbon_Load);
            this.ActTab.ResumeLayout(false);
            this.ActTab.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.Activities.ResumeLayout(false);
            this.Activities.PerformLayout();
            this.Contacts.ResumeLayout(false);
            this.Contacts.PerformLayout();
            this.Preferences.ResumeLayout(false);
            this.Preferences.PerformLayout();
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
