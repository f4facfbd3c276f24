/*
 * Wires the Outlook Explorer ribbon buttons to Act! database operations: attaching selected emails
 * as contact history, creating contacts and activities, syncing, preferences and the side task
 * pane. ActRibbon_Load sets labels, the log and a WPF window whose Dispatcher later runs every
 * dialog and toast. It also subscribes to core commands, which route to the same handlers as the
 * ribbon clicks. The two attach paths share a pipeline: CollectTargets gathers recipients,
 * RemoveMeIfConfigured drops the user's own address, ContactMatchLists searches the active
 * database, and ProcessUnmatched lets the user settle unmatched addresses before history is
 * written for each selected mail item. Services are resolved from ServiceContainer on each use
 * rather than cached, apart from the log and the command service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Runtime.InteropServices;
using DalviDor.Commands;
using Act.Outlook.API;
using Outlook = Microsoft.Office.Interop.Outlook;
using Act.Outlook.API.Services.Activities;
using Act.WebAPI.Contracts;
using Act.WebAPI;
using Act.WebAPI.Repository;
using Act.Outlook.UI.ViewModels;
using Act.Outlook.UI.Dialogs;
using Act.Outlook.API.Services.Preferences;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.AppTheme;
using Act.Outlook.API.Services.Database;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.API.Services.TaskPanes;
using Microsoft.Office.Core;

namespace DalviDor
{
    public partial class ActRibbon : RibbonBase, Commands.IActRibbon
    {
        #region Properties

        /// <summary>
        /// Resolved from the database service on every read, so a change of active database is seen
        /// by the next click without any extra bookkeeping here.
        /// </summary>
        private static ActDatabase ActiveDatabase
        {
            get { return ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase; }
        }

        /// <summary>
        /// Also resolved on each read; CheckIfPreferencesAreInitialized uses this primary database,
        /// not the active one.
        /// </summary>
        private static ActDatabase PrimaryDatabase
        {
            get { return ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase; }
        }

        /// <summary>
        /// Pass-through to the SynchronizeNow button's Enabled state, which the public Enabled
        /// property below does not touch.
        /// </summary>
        public bool SynchronizeNowEnabled
        {
            get { return SynchronizeNow.Enabled; }
            set { SynchronizeNow.Enabled = value; }
        }

        #endregion

        #region Ribbon Events
        
        private void ActRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // The log is assigned first because every handler and helper below writes to it,
            // including the BeginMethod call on the next line.
            _log = ServiceContainer.Current.Get<ILogSupport>();
            _log.BeginMethod(TypeName, "ActRibbon_Load");

            // The WPF window is never shown; it exists so its Dispatcher can run dialogs and
            // notifications on the thread that ran Load, whichever thread an attach handler's
            // await resumes on.
            window = new System.Windows.Window();

            CreateActivity.Label = DalviDor.Properties.Resources.ActRibbon_CreateActivity;
            ActTab.Label = DalviDor.Properties.Resources.ActRibbon_act;
            Contacts.Label = DalviDor.Properties.Resources.ActRibbon_Create;
            CreateContact.Label = DalviDor.Properties.Resources.ActRibbon_CreateContact;
            CreateContact.ScreenTip = DalviDor.Properties.Resources.ActRibbon_CreateContact_Tip;
            Activities.Label = DalviDor.Properties.Resources.ActRibbon_Activities;
            AttachToContacts.Label = DalviDor.Properties.Resources.ActRibbon_AttachContacts;
            AttachToContacts.ScreenTip = DalviDor.Properties.Resources.ActRibbon_AttachContactsTip;
            QuickAttachToContacts.Label = DalviDor.Properties.Resources.ActRibbon_QuickAttach;
            QuickAttachToContacts.ScreenTip = DalviDor.Properties.Resources.ActRibbon_QuickAttachTip;
            Preferences.Label = DalviDor.Properties.Resources.ActRibbon_Preferences;
            SynchronizeNow.Label = DalviDor.Properties.Resources.ActRibbon_SyncNow;
            ChangePreferences.Label = DalviDor.Properties.Resources.ActRibbon_ChangePreferences;
            grpInfo.Label = DalviDor.Properties.Resources.ActRibbon_grpInfo;
            btnLearnMore.Label = DalviDor.Properties.Resources.ActRibbon_btnLearnMore;
            this.btnAddressBook.Label = DalviDor.Properties.Resources.ActAddressBook_Title;
            cboDatabases.SuperTip = DalviDor.Properties.Resources.Ribbon_SelectDatabase_Tooltip;
            lblSelectDatabase.Label = DalviDor.Properties.Resources.Ribbon_SelectDatabase_Caption;
            group2.Label = Properties.Resources.Ribbon_ActiveDatabaseSettings_Caption;
            btnInformation.Label = Properties.Resources.Ribbon_Information_Caption;
            btnToggleBar.Label = Properties.Resources.btnToggleBar;
            // Commands must exist before any click or core-command event can arrive, since the
            // handlers call them without null checks.
            ConfigureCommands();
         
            IntializeDatabaseCombo();
         
            _log.EndMethod(TypeName, "ActRibbon_Load");
        }

        private void ConfigureCommands()
        {
            _events = ServiceContainer.Current.Get<ICoreCommandService>();
            // Lets other parts of the add-in trigger ribbon actions by name; see the switch below
            // for the names handled.
            _events.OnInvokeCoreCommand += _events_OnInvokeCoreCommand;

            ShowAddressBookCommand = new ShowAddressbookCommand();
            ShowMoreCommand = new ShowLearnMoreCommand();
            CreateOutlookAppointment = new CreateOutlookAppointmentCommand();
            ChangePreferencesCommand = new ChangePrefsCommand();
            ShowInformationCommand = new ShowInformationCommand();
            CreateContactCommand = new CreateContactCommand();
            SynchronizeNowCommand = new SyncronizeNowCommand();
        }

        private void _events_OnInvokeCoreCommand(object sender, CoreCommandArgs e)
        {
            // Only three names are acted on and any other name is ignored. The handlers are called
            // with null event args, which is why the attach handlers check e for null before
            // logging control details.
            switch (e.CommandName)
            {
                case "addressbook":
                    ShowAddressBookCommand.Execute(sender);
                    break;
                case "quickattach":
                    QuickAttachToContacts_Click(sender, null);
                    break;
                case "createactivity":
                    CreateActivity_Click(this, null);
                    break;
            }
        }
        
        private void IntializeDatabaseCombo()
        {
            // The wrapper receives both the drop-down and this ribbon, so it can reach the
            // ribbon's public members such as Enabled and RibbonFactory.
            _dbWrapper = new DatabaseComboWrapper(cboDatabases, this);
        }
        #endregion

        #region Public Props

        /// <summary>
        /// Exposes the protected base Factory through the IActRibbon interface.
        /// </summary>
        public RibbonFactory RibbonFactory
        {
            get { return this.Factory; }
        }

        public bool Enabled
        {
            // True only when all seven listed buttons are enabled; SynchronizeNow and btnToggleBar
            // are left out of this group.
            get { return CreateContact.Enabled && QuickAttachToContacts.Enabled && AttachToContacts.Enabled && CreateActivity.Enabled && ScheduleActivity.Enabled && btnAddressBook.Enabled && ChangePreferences.Enabled; }

            set
            {
                CreateContact.Enabled = QuickAttachToContacts.Enabled = AttachToContacts.Enabled = CreateActivity.Enabled = ScheduleActivity.Enabled = btnAddressBook.Enabled = ChangePreferences.Enabled = value;
                // Every assignment, enabling or disabling, also checks whether the primary
                // database still needs its first preference setup.
                CheckIfPreferencesAreInitialized();
            }
        }

        #endregion

        #region Sync Now

        private void SynchronizeNow_Click(object sender, RibbonControlEventArgs e)
        {
            // Each button handler asks the command's CanExecute first and does nothing when it
            // returns false.
            if (SynchronizeNowCommand.CanExecute(this))
            {
                SynchronizeNowCommand.Execute(this);
            }
        }


        #endregion

        #region Attach

        private void CreateContact_Click(object sender, RibbonControlEventArgs e)
        {
            if (CreateContactCommand.CanExecute(this))
            {
                CreateContactCommand.Execute(this);
            }
        }

        private async void AttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            if (e != null) _log.LogDebug(String.Format(">>AttachToContacts_Click: Id {0} / Tag {1}", e.Control.Id, e.Control.Tag));
            // Preferences come from the active database; a HistoryType of None means no history
            // can be recorded, so the user is told and nothing else runs.
            OptionsWrapper wrapper = HistoryRecordingOptions.GetActivePreferences();
            HistoryEmailRecordingOption historyRecordingOption = wrapper.HistoryType;

            if (historyRecordingOption == HistoryEmailRecordingOption.None)
            {
                MessageBox.Show(Properties.Resources.Attach_To_Contacts_History_Disabled, Properties.Resources.Attach_To_Contacts_History_Disabled_Caption, MessageBoxButtons.OK);
                return;
            }

            IOutlookApplication application = ServiceContainer.Current.Get<IOutlookApplication>();			
            // Only the first explorer window's selection is used; EnsureMailItemsSelected ends the
            // handler when it finds no suitable mail items.
            Outlook.Selection selection = OutlookApplication.ExplorerWindows[0].Selection;	     

            if (!selection.EnsureMailItemsSelected())
                return;

            try
            {
                _log.LogDebug($@"AttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {OutlookApplication.ExplorerWindows[0].CurrentFolder.Name} ExplorerWindows[0].Selection.Count {selection.Count}");

                // Recipients of all selected mails are merged into one list, so a contact on two
                // emails is searched once.
                RecipientInfoList list = CollectTargets(selection);

                RemoveMeIfConfigured(wrapper, application, list);
             
                ContactMatchLists matchList = new ContactMatchLists(list, wrapper.CreateMissingContacts);
                // Splits the recipients into Matched and UnMatched. CreateMissingContacts is
                // passed in from the preferences.
                await matchList.DoSearch();

                CreateActionList actionList = new CreateActionList();

                // The unmatched dialog appears only when something failed to match. It is shown
                // with allowAttachDiff false, unlike the quick-attach path, and its action list is
                // not reported afterwards.
                if (matchList.UnMatched.Count > 0) window.Dispatcher.Invoke(() => ProcessUnmatched(matchList, actionList, false)); 

                // The address book opens with the match results and the user's choice replaces
                // them: history below is written only for the contacts picked there.
                List<EmbeddedContact> chosenContacts = SelectContactsFromAddressBook(matchList);

                if (chosenContacts == null || chosenContacts.Count == 0)
                    return;
			
                // The selection is read again from the explorer for the loop that writes history.
                selection = OutlookApplication.ExplorerWindows[0].Selection;
			            
                using (EmailSelectionEnumerator enumerator = new EmailSelectionEnumerator(selection))
                {
                    foreach (MailItemData currMailItem in enumerator)
                    {
                        if (currMailItem == null) continue;       
         
                        IActivityService activityService = ActiveDatabase.Activities;
                        // Mail whose root folder is the Inbox is recorded as Inbox origin; every
                        // other folder counts as Outlook origin.
                        EmailOrigination emailOrigination = (currMailItem.MailItemRootFolder == MailItemRootFolder.Inbox) ? EmailOrigination.Inbox : EmailOrigination.Outlook;

                        // The async service call runs on the thread pool and .Result blocks until
                        // it ends, so each mail's history is written before the next is read. The
                        // call does not need the blocked ribbon thread to finish.
                        Task<string> addHistoryTask = Task.Run(async () =>
                        {
                            string result = await activityService.AddContactHistory(emailOrigination, chosenContacts, currMailItem, 
                                historyRecordingOption, wrapper.AdminAllowEmailAttachments, wrapper.HistoryAttachIsPrivate);

                            return result;
                        });
                
                        string historyId = addHistoryTask.Result;

                        // An empty or null id means no history was created for this mail, so no
                        // notification is shown for it.
                        if (string.IsNullOrEmpty(historyId))
                        {
                            continue;
                        }

                        // Runs once per successfully attached mail, so selecting three emails can
                        // raise three separate toasts.
                        NotifyHistoryCreated(chosenContacts);
                    }
                }                         
            }
            catch (System.Exception ex) 
            {
                _log.LogError(ex, "AttachToContacts_Click");
            }
        }

        private async void QuickAttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            // Unlike the full attach, this path does not ask the user to pick contacts. Each
            // selected mail gets one history linked to all matched contacts.
            OptionsWrapper wrapper = HistoryRecordingOptions.GetActivePreferences();

            IOutlookApplication application = ServiceContainer.Current.Get<IOutlookApplication>();

            try
            {
                if (e != null) _log.LogDebug(String.Format(">>QuickAttachToContacts_Click * Id {0} / Tag {1}", e.Control.Id, e.Control.Tag));

                if(wrapper.HistoryType == HistoryEmailRecordingOption.None)
                {
                    _log.LogDebug("QuickAttachToContacts_Click * HistoryEmailRecordingOption.None");
                    // When history is disabled, this path shows an error toast rather than the
                    // message box used by AttachToContacts_Click.
                    ServiceContainer.Notifications.ShowNotification(Properties.Resources.CreateHistory, Properties.Resources.ActRibbon_NoHistCreated, Corner.BottomRight, ToastType.Error);
                    return;
                }

                OutlookExplorer activeExplorer = OutlookApplication.ExplorerWindows[0];

                _log.LogDebug($@"QuickAttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {activeExplorer.CurrentFolder.Name} ExplorerWindows[0].Selection.Count {activeExplorer.Selection.Count}");

                var selection = activeExplorer.Selection;

                var createActions = new CreateActionList();
         
                var mailItemContacts = CollectTargets(selection);

                RemoveMeIfConfigured(wrapper, application, mailItemContacts);

                // Stops early when, after removing the user's own address, no recipients remain.
                if (!mailItemContacts.HasContacts)
                    return;

                var contactList = new ContactMatchLists(mailItemContacts, wrapper.CreateMissingContacts);
                await contactList.DoSearch();

                // Called even when nothing is unmatched; ProcessUnmatched returns at once in that
                // case. The dialog may move contacts into Matched, so the Matched check comes
                // after it.
                window.Dispatcher.Invoke(() => { ProcessUnmatched(contactList, createActions); });

                if (contactList.Matched.Count == 0)
                {
                    return;
                }           

                selection = activeExplorer.Selection;

                using (EmailSelectionEnumerator enumerator = new EmailSelectionEnumerator(selection))
                {
                    foreach(MailItemData mailItemData in enumerator)
                    {                        
                        // Each mail has its own action list, so a mail that produced no history
                        // entry can be recorded as Other with its subject before the lists are
                        // merged.
                        var mailActions = new CreateActionList();

                        // The toast label joins the sender's display name and the subject, each
                        // shortened by TruncateString with a limit of 15.
                        var subject = $"{mailItemData.Originator.DisplayName.TruncateString(15)} ({mailItemData.Subject.TruncateString(15)})";

                        await CreateHistoryItems(mailItemData, contactList, mailActions, subject, wrapper);

                        if (mailActions.Count == 0)
                        {
                            mailActions.Add(CreateStatus.Other, subject, null);
                        }

                        createActions.AddRange(mailActions);
                    }
                }

                // Nothing to report means no toast and no history refresh event.
                if (createActions.Count == 0)
                    return; 

                window.Dispatcher.Invoke(() => {

                    // One toast summarises every mail's outcome. The ItemAdded event with kind
                    // History lets listeners reload their history views.
                    ServiceContainer.Notifications.ShowNotification(Properties.Resources.Attach_To_Contacts_Toast_Header, createActions.GetNotificationMessage(_log), Corner.BottomRight, ToastType.Result);
                    // refresh history...
                    IOutLookEventService events = ServiceContainer.Current.Get<IOutLookEventService>();
                    events.RaiseItemAdded(this, "History", "");
                });
                _log.LogDebug("<<QuickAttachToContacts_Click");
            }
            catch (System.Exception ex) 
            {
                _log.LogError(ex, "QuickAttachToContacts_Click");
            }
        }

        private void ScheduleActivity_Click(object sender, RibbonControlEventArgs e)
        {
            // Only logs the control; this button is created disabled and hidden in the designer.
            _log.LogDebug(String.Format("Id {0}, Tag {1}", e.Control.Id, e.Control.Tag));
        }

        private void ChangePreferences_Click(object sender, RibbonControlEventArgs e)
        {
            _log.LogDebug(String.Format(">>ChangePreferences_Click * Id {0} / Tag {1}", e.Control.Id, e.Control.Tag));

            if (ChangePreferencesCommand.CanExecute(this))
            {
                ChangePreferencesCommand.Execute(this);
            }
        }

        #endregion

        #region Info Events

        private void btnLearnMore_Click(object sender, RibbonControlEventArgs e)
        {
            if (ShowMoreCommand.CanExecute(this))
            {
                ShowMoreCommand.Execute(this);
            }
        }

        #endregion

        private void ShowAddressBook_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (ShowAddressBookCommand.CanExecute(this))
            {
                ShowAddressBookCommand.Execute(this);
            }
        }

        private void CreateActivity_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            _log.BeginMethod(TypeName, "CreateActivity_Click");

            // The active database is read once here, so the contact search and the activity write
            // below use the same database.
            ActDatabase db = ServiceContainer.Current.Get<IActDatabaseService>().ActiveDatabase;

            IOutlookApplication application = ServiceContainer.Current.Get<IOutlookApplication>();

            IActivityService activityService = db.Activities;

            Outlook.MailItem outlookMailItem = null;

            MailItemData mailItem = null;

            try
            {
                OutlookExplorer outlookExplorer = OutlookApplication.ExplorerWindows[0];

                _log.LogDebug($"CreateActivity_Click * outlookExplorerSelection.Count {outlookExplorer.Selection.Count}");

                string outlookExplorerCurrentFolderName = outlookExplorer.CurrentFolder.Name;

                _log.LogDebug($"CreateActivity_Click * outlookExplorerCurrentFolderName {outlookExplorerCurrentFolderName}");

                // The mail is used only when exactly one item is selected. Outlook collections are
                // 1-based, hence index 1; a non-mail item casts to null and the dialog opens
                // without prefilled text.
                bool outlookItemIsMailItem = (outlookExplorer.Selection.Count == 1);

                _log.LogDebug("CreateActivity_Click * The selection count is " + outlookExplorer.Selection.Count);

                outlookMailItem = (outlookItemIsMailItem)
                    ? outlookExplorer.Selection[1] as Outlook.MailItem
                    : null;

                ContactEmailList emails = new ContactEmailList();

                if (outlookMailItem != null)
                {
                    mailItem = new MailItemData(application, outlookMailItem);
                    // The selected mail's addresses and the current user's are collected so
                    // matching contacts can be offered as invitees.
                    emails.AddFromRoot(mailItem);
                }

                emails.AddCurrentUser(application);

                IContactService contactService = db.Contacts;
                // The contact service first reports which fields hold email addresses; that list
                // then drives the contact lookup by address.
                Task<List<string>> searchTask = Task.Run(async () => { return await contactService.EmailFields(); });
                List<string> fields = searchTask.Result;

                List<string> emailList = emails.Select(adr => adr.EmailAddress).ToList();

                Task<List<Contact>> taskList = Task.Run(async () => {
                   
                    return await contactService.GetContactsFromEmail(emailList, fields);
                
                    });

                List<Contact> contactList = taskList.Result;

                _log.LogDebug("CreateActivity_Click * Creating an Activity");

                string details = string.Empty;
                string subject = string.Empty;

                if (mailItem != null)
                {
                    details = mailItem.PlainTextBody;

                    subject = mailItem.Subject;
                }

                ActivityOccurrence occurrence = new ActivityOccurrence();

                CreateActivityVm vm = null;

                CreateActivityDialog dialog = null;

                dialog = new CreateActivityDialog();

                vm = dialog.ViewModel;

                // Regarding and Details stay empty when no single mail item was selected.
                vm.Regarding = subject;
                vm.Details = details;

                foreach (Contact c in contactList)
                    vm.Invitees.Add(c);

                bool? dropValue = dialog.ShowDialog(true);

                // A closed or cancelled dialog returns null or false and ends the handler; the
                // finally block still releases the COM mail item.
                if (!dropValue.HasValue || !dropValue.Value)
                    return;

                VMSupportEx.InitializeFromVm(occurrence, vm);

                _log.LogDebug("CreateActivity_Click * Activity is to be created");

                Task<string> task = Task.Run(async () => { return await activityService.AddActivityOccurrence(occurrence); });

                // A non-null id counts as success, which raises an Activity item-added event and a
                // success toast.
                string result = task.Result;

                if (result != null)
                {
                    IOutLookEventService events = ServiceContainer.Current.Get<IOutLookEventService>();
                    events.RaiseItemAdded(this, "Activity", "");
                    ServiceContainer.Notifications.ShowNotification(Properties.Resources.Create_Activity_Toast_Header, Properties.Resources.ActivityCreated, Corner.BottomRight, ToastType.Success);
                }

                // The Outlook appointment command runs with the same view model even when the
                // activity write returned null.
                CreateOutlookAppointment.Execute(vm);
            }
            catch (System.Exception ex)
            {
                _log.LogError(ex, "CreateActivity_Click");
            }
            finally
            {
                // The mail item is a COM object taken from the selection, so it is released
                // explicitly on every exit path, including errors and cancellation.
                if (outlookMailItem != null)
                    Marshal.ReleaseComObject(outlookMailItem);
            }
        }

        private void btnInformation_Click(object sender, RibbonControlEventArgs e)
        {
            if (ShowInformationCommand.CanExecute(this))
            {
                ShowInformationCommand.Execute(this);
            }
        }

        void NotifyHistoryCreated(List<EmbeddedContact> contacts) 
        {
            // At most ten names are listed. For example, 12 contacts give ten names, one per line,
            // followed by a line with "...".
            String[] names = contacts.Select(c => c.DisplayName).Take(10).ToArray();

            String title = String.Join(Environment.NewLine, names);

            if (contacts.Count > 10)
                title += Environment.NewLine + "...";

            String message = Properties.Resources.ActRibbon_HistoryCreated + Environment.NewLine + title;

            // The refresh event and toast go through the window's dispatcher because this method
            // is called from inside the attach loop.
            window.Dispatcher.Invoke(() =>
            {
                IOutLookEventService events = ServiceContainer.Current.Get<IOutLookEventService>();
                events.RaiseItemAdded(this, "History", "");
                ServiceContainer.Notifications.ShowNotification(Properties.Resources.CreateHistory, message, Corner.BottomRight, ToastType.Success);
            });
        }

        void RemoveMeIfConfigured(OptionsWrapper wrapper, IOutlookApplication application, RecipientInfoList list)
        {
          
            // Only when the ExcludeMyRecordForContacts preference is set is the current Outlook
            // user's address removed from the targets.
            if (wrapper.ExcludeMyRecordForContacts)
            {
                RecipientInfo info = application.GetCurrentOutlookUserEmail(_log);
                _log.LogDebug($"OutlookApplication_ItemSend: Removing {info.EmailAddress}");
                list.RemoveTarget(info.EmailAddress);
             }

        }

        /// <summary>
        /// Null entries from the enumerator are skipped. Every recipient is collected under
        /// HistoryContactsOption.Everyone, with excludeMe passed through unchanged.
        /// </summary>
        RecipientInfoList CollectTargets(Outlook.Selection selection, bool excludeMe = false)
        {
            RecipientInfoList list = new RecipientInfoList();
            using (EmailSelectionEnumerator enumerator = new EmailSelectionEnumerator(selection))
            {
                foreach (MailItemData currMailItem in enumerator)
                {
                    if (currMailItem == null) continue;

                    list.AddEmailTargets(currMailItem, HistoryContactsOption.Everyone, excludeMe);
                }
            }

            return list;
        }

        List<EmbeddedContact> SelectContactsFromAddressBook(ContactMatchLists matchList) 
        {
            // Stays null when the dialog is cancelled or nothing is selected; the caller treats
            // null and an empty list the same way.
            List<EmbeddedContact> chosenContacts = null;

            window.Dispatcher.Invoke(() =>
            {
                AddressbookVm vm = new AddressbookVm(matchList);
                ActAddressBook dialog = new ActAddressBook(vm);
                dialog.ShowDialog();

                if (dialog.Cancelled)
                    return;

                if (vm.Selected == null || vm.Selected.Count == 0)
                    return;

                // Only the full name and id of each selected contact are carried into the
                // EmbeddedContact values used for history.
                chosenContacts = vm.Selected.Select(cho => new EmbeddedContact { DisplayName = cho.FullName, Id = cho.Id }).ToList();
            });

            return chosenContacts;
        }

        void ProcessUnmatched(ContactMatchLists contactMatchLists, CreateActionList mailActions, bool allowAttachDiff = true) 
        {
            // Nothing to resolve means no dialog at all.
            if (contactMatchLists.UnMatched.Count == 0) return;
            _log.LogDebug("QuickAttachToContacts_Click * Process Unmatched");
            AttachResultDialog dialog = new AttachResultDialog(ActiveDatabase);

            AttachResultsDialogViewModel vm = dialog.ViewModel;

            vm.AllowAttachToDiff = allowAttachDiff;

            // The view model asks to close through this event, since it holds no reference to the
            // dialog.
            vm.CloseRequested += (o, args) =>
            {
                dialog.Close();
            };

            foreach (Contact c in contactMatchLists.Matched)
                vm.ExistingContacts.Add(c);
            foreach (Contact c in contactMatchLists.UnMatched)
                vm.UnmatchedContacts.Add(c);

            // History type and privacy are read again from the active database for display in the
            // dialog. The caller's action list is handed over so the dialog can add entries to it.
            OptionsWrapper wrapper = new OptionsWrapper(ActiveDatabase);
            vm.HistoryRecordingOption = wrapper.HistoryType;
            vm.IsPrivate = wrapper.HistoryAttachIsPrivate;
            vm.Actions = mailActions;

            if (dialog.ShowDialog().GetValueOrDefault())
            {
            }

            // Runs whatever the dialog result. Each contact in ExistingContacts whose Id is
            // missing from Matched is added, and the first UnMatched entry with the same
            // EmailAddress is removed, so an address settled in the dialog no longer counts as
            // unmatched.
            if (vm.ExistingContacts.Count > 0)
            {
                foreach (Contact contact in vm.ExistingContacts)
                {
                    Contact C = contactMatchLists.Matched.FirstOrDefault(c => c.Id == contact.Id);

                    if (C == null)
                        contactMatchLists.Matched.Add(contact);

                    Contact U = contactMatchLists.UnMatched.FirstOrDefault(c => (c.EmailAddress == contact.EmailAddress));

                    if (U != null)
                        contactMatchLists.UnMatched.Remove(U);
                }
            }
        }

        private async Task CreateHistoryItems(MailItemData mailItem, ContactMatchLists contacts, CreateActionList mailActions, string subject, OptionsWrapper wrapper)
        {  
            _log.LogDebug("QuickAttachToContacts_Click * Create History Items");
            // With no matched contacts, no history is written and no action is recorded for this
            // mail.
            if (contacts.Matched.Count == 0)
                return;

            IActivityService activityService = ActiveDatabase.Activities;
            EmailOrigination emailOrigination = (mailItem.MailItemRootFolder == MailItemRootFolder.Inbox) ? EmailOrigination.Inbox : EmailOrigination.Outlook;

            // One history record per mail, linked to every matched contact. Origin follows the
            // same Inbox or Outlook rule as the full attach path.
            string historyId = await activityService.AddHistory(emailOrigination, contacts.Matched, mailItem, wrapper.HistoryType,
                 wrapper.AdminAllowEmailAttachments, wrapper.HistoryAttachIsPrivate);

            CreateStatus createStatus = CreateStatus.Success;

            // An empty or null id is recorded as NotCreated, so the summary toast still lists this
            // mail.
            if (string.IsNullOrEmpty(historyId))
                createStatus = CreateStatus.NotCreated;

            mailActions.Add(createStatus, subject, contacts.Matched); 
        }

        private void CheckIfPreferencesAreInitialized()
        {
            try
            {
                ActDatabase primaryServer = PrimaryDatabase;
                IApiClient api = primaryServer.Api;
                // A disconnected primary server ends the check silently; it runs again the next
                // time Enabled is set.
                if (!api.Connected) return;

                // only the main server has the internal settings
                OptionsWrapper wrapper = HistoryRecordingOptions.GetPrimaryPreferences();                

                // DateTime.MaxValue is taken to mean initial setup never happened. The user is
                // told once, and the current time, upper-cased, is stored under
                // InitialOutlookSetupKey, which should give a real date on later checks.
                if (wrapper.InitialPrefSetupdate == DateTime.MaxValue)
                {
                    MessageBox.Show(Properties.Resources.MsgSetupPrefs, Properties.Resources.MsgTitle, MessageBoxButtons.OK);

                        // The preference write is started without being awaited, so its errors are
                        // not caught by the surrounding try block.
                        Task.Run(async () =>
                        {
                            SystemPreferenceList changedPreferences = new SystemPreferenceList
                            {
                                new SystemPreference(wrapper.InitialOutlookSetupKey, DateTime.Now.ToString().ToUpper())
                            };
                            
                            await primaryServer.Preferences.SetPreferences(changedPreferences);
                        });
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "CheckIfPreferencesAreInitialized");
            }
        }

        public void SetPreferencesEnabled()
        {
            IActDatabaseService connectionService = ServiceContainer.Current.Get<IActDatabaseService>();
            // Preferences can be changed only while the active database is the primary one.
            ChangePreferences.Enabled = connectionService.ActiveDatabase.IsPrimary;
        }

        public string DatabaseToolTip => cboDatabases.SuperTip;
        
        #region minibreadcrumb bar
        private void btnToggleBar_Click(object sender, RibbonControlEventArgs e)
        {
            ITaskPaneService taskpaneService = ServiceContainer.Current.Get<ITaskPaneService>();
           
                // Toggles the task pane: hides it if it is visible and shows it otherwise.
                if (taskpaneService.IsTaskPaneVisible)
                    taskpaneService.HideTaskPane();
                else
                    taskpaneService.ShowTaskPane();          
        }
        #endregion minibreadcrumb bar
    }
}
