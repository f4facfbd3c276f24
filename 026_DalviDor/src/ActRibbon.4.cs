/*
 * Builds the Act! tab on the Outlook explorer ribbon and sends its buttons to the Act! database,
 * contact and activity services. On load it sets the labels from resources and creates the command
 * objects. It also subscribes to core command events, so other parts of the program can start the
 * address book, quick attach or create activity the same way the buttons do. The attach handlers
 * read the first explorer window's selection, match senders and recipients to contacts, write
 * history records and end with a notification. The Enabled setter switches the main buttons as a
 * group and then checks primary-database preference setup. The sidebar toggle stores the pane's
 * visibility in the registry.
 */
namespace DalviDor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Ribbon;
    using Microsoft.Win32;

    using Act.Outlook.API;
    using Act.Outlook.API.Services;
    using Act.Outlook.API.Services.Activities;
    using Act.Outlook.API.Services.Database;
    using Act.Outlook.API.Services.Integration;
    using Act.Outlook.API.Services.Preferences;

    using Act.Outlook.UI.ViewModels;
    using Act.Outlook.UI.Dialogs;
    using Act.WebAPI;
    using Act.WebAPI.Contracts;
    using System.Windows;
    using Point = System.Windows.Point;
    using Size = System.Windows.Size;
    using Act.Outlook.UI;
    using Act.Outlook.API.Services.TaskPanes;
    using ReminderEventArgs = Act.Outlook.API.Services.Activities.ReminderEventArgs;

    using DalviDor.Commands;

    public partial class ActRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase, IActRibbon
    {
        /// <summary>
        /// Convenience method to access the active database.
        /// </summary>
        static ActDatabase ActiveDatabase
        {
            get
            {
                // Each read asks the database service again and keeps no reference of its own. A
                // later change of the active database therefore shows up on the next read.
                var databaseService = ServiceContainer.Current.Get<IActDatabaseService>();
                var dbSelected = databaseService.ActiveDatabase;
                return dbSelected;
            }
        }

        /// <summary>
        /// Can differ from ActiveDatabase. The preference setup check works against this one, while
        /// the attach and create handlers use the active database.
        /// </summary>
        static ActDatabase PrimaryDatabase
        {
            get
            {
                var databaseService = ServiceContainer.Current.Get<IActDatabaseService>();
                var dbPrimary = databaseService.PrimaryDatabase;
                return dbPrimary;
            }
        }

        /// <summary>
        /// Lets code elsewhere switch the sync button on its own, because SynchronizeNow is not
        /// part of the button group that Enabled sets.
        /// </summary>
        public bool SynchronizeNowEnabled
        {
            get { return SynchronizeNow.Enabled; }
            set { SynchronizeNow.Enabled = value; }
        }

        /// <summary>
        /// When the Ribbon loads, grab a reference to the log service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // _log must be set before anything else here, because this method and every click
            // handler below write to it without a null check.
            _log = ServiceContainer.Current.Get<ILogSupport>();
            _log.BeginMethod(TypeName, "ActRibbon_Load");
            // The window is not shown here. QuickAttachToContacts_Click uses its Dispatcher to run
            // dialogs and notifications on the thread that ran this load.
            window = new Window();
            
            // These assignments replace the literal labels set in InitializeComponent with
            // resource strings.
            CreateActivity.Label = Properties.Resources.ActRibbon_CreateActivity;
            ActTab.Label = Properties.Resources.ActRibbon_act;
            Contacts.Label = Properties.Resources.ActRibbon_Create;
            CreateContact.Label = Properties.Resources.ActRibbon_CreateContact;
            CreateContact.ScreenTip = Properties.Resources.ActRibbon_CreateContact_Tip;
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
            btnAddressBook.Label = Properties.Resources.ActAddressBook_Title;            
            
            // Initialize the database combo
            cboDatabases.SuperTip = Properties.Resources.Ribbon_SelectDatabase_Tooltip;
            lblSelectDatabase.Label = Properties.Resources.Ribbon_SelectDatabase_Caption;
            group2.Label = Properties.Resources.Ribbon_ActiveDatabaseSettings_Caption;
            btnInformation.Label = Properties.Resources.Ribbon_Information_Caption;
            btnToggleBar.Label = Properties.Resources.btnToggleBar;

            // The click handlers call the command fields without null checks, so those fields must
            // be created here at load.
            ConfigureCommands();
            IntializeDatabaseCombo();           

            _log.EndMethod(TypeName, "ActRibbon_Load");
        }
        private void ConfigureCommands()
        {
            // Since throughout the app we can trigger a number of these commands, we subscribe
            // and listen for the triggered event, then invoke the associated action.

            _events = ServiceContainer.Current.Get<ICoreCommandService>();
            // Load subscribes once, so each core command raised elsewhere runs one action here.
            _events.OnInvokeCoreCommand += _events_OnInvokeCoreCommand;

            ShowAddressBookCommand = new ShowAddressbookCommand();
            ShowMoreCommand = new ShowLearnMoreCommand();
            CreateOutlookAppointment = new CreateOutlookAppointmentCommand();
            ChangePreferencesCommand = new ChangePrefsCommand();
            ShowInformationCommand = new ShowInformationCommand();
            CreateContactCommand = new CreateContactCommand();
            SynchronizeNowCommand = new SyncronizeNowCommand();            
        }

        /// <summary>
        /// Matches exact lowercase names, and any other name is ignored. The quick attach and
        /// create activity paths pass null event args, so those handlers must check e before
        /// reading e.Control.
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
                    CreateActivity_Click(this, null);
                    break;
            }
        }

        /// <summary>
        /// Initialize the database combo.
        /// </summary>
        private void IntializeDatabaseCombo()
        {
            // The wrapper receives both the dropdown and this ribbon instance.
            _dbWrapper = new DatabaseComboWrapper(cboDatabases, this);
        }

        /// <summary>
        /// Exposes the designer's ribbon factory through the IActRibbon interface.
        /// </summary>
        public RibbonFactory RibbonFactory
        {
            get { return this.Factory; }
        }

        public bool Enabled
        {
            get
            {
                // Returns true only when all seven buttons are enabled. ScheduleActivity counts
                // too, even though the designer hides it. SynchronizeNow, Information, Toggle
                // Sidebar and Learn More are not part of the group.
                return CreateContact.Enabled &&
                    QuickAttachToContacts.Enabled &&                    
                    AttachToContacts.Enabled &&
                    CreateActivity.Enabled &&
                    ScheduleActivity.Enabled &&
                    btnAddressBook.Enabled &&
                    ChangePreferences.Enabled;
            }
            set
            {
                // One chained assignment gives the same value to all seven buttons. This includes
                // ChangePreferences, so it replaces whatever SetPreferencesEnabled set earlier.
                CreateContact.Enabled = QuickAttachToContacts.Enabled = AttachToContacts.Enabled 
                    = CreateActivity.Enabled = ScheduleActivity.Enabled 
                    = btnAddressBook.Enabled = ChangePreferences.Enabled = value;

                // Runs on every set, false included. The check returns at once when the primary
                // database's API is not connected.
                CheckIfPreferencesAreInitialized();
            }
        }

        /// <summary>
        /// Sync button event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SynchronizeNow_Click(object sender, RibbonControlEventArgs e)
        {
            // Every command button follows this pattern: it asks CanExecute with the ribbon as
            // parameter and only then calls Execute.
            if (SynchronizeNowCommand.CanExecute(this))
            {
                SynchronizeNowCommand.Execute(this);
            }
        }

        /// <summary>
        /// Event for the Create Contact button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateContact_Click(object sender, RibbonControlEventArgs e)
        {
            if (CreateContactCommand.CanExecute(this))
            {
                CreateContactCommand.Execute(this);
            }
        }

        private void AttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            // e is checked for null before logging, following the guard used by handlers that are
            // also called with null args.
            if(e != null)
                _log.LogDebug(String.Format(">>AttachToContacts_Click: Id {0} / Tag {1}", e.Control.Id, e.Control.Tag));

            // EnsureMainItems returning false ends the handler before preferences are read or any
            // dialog opens.
            var outlookExplorerSelection = OutlookApplication.ExplorerWindows[0].Selection;
            if (!outlookExplorerSelection.EnsureMainItems())
                return;

            // History type and attachment options come from the active database's preferences and
            // are applied to every mail item below.
            OptionsWrapper preferences = HistoryRecordingOptions.GetActivePreferences();
            HistoryEmailRecordingOption historyRecordingOption = preferences.HistoryType;

            try
            {
                _log.LogDebug(String.Format("AttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {0} ExplorerWindows[0].Selection.Count {1}",
                                            OutlookApplication.ExplorerWindows[0].CurrentFolder.Name,
                                            outlookExplorerSelection.Count));

                // The addresses collected from the selection fill the address book dialog. Later
                // they form the address list in the notification text.
                var emailAddresses = new ContactEmailList();
                emailAddresses.AddFromSelection(outlookExplorerSelection);

                var addressbookVM = new AddressbookVm(emailAddresses);
                // Contact loading runs on a thread-pool task that is not awaited, so the modal
                // dialog opens while the load continues.
                Task.Run(async () => { await addressbookVM.LoadExistingContactsAsync();});
                var addressbook = new ActAddressBook(addressbookVM);
                addressbook.ShowDialog();
                
                // A null or empty selection, or a cancelled dialog, ends the handler without
                // creating any history.
                if (addressbookVM.Selected == null || addressbookVM.Selected.Count == 0 || addressbook.Cancelled)
                    return;

                // Construct a recipient list to use for the AddContactHistory service
                List<EmbeddedContact> chosenContacts = addressbookVM.Selected.Select(cho => new EmbeddedContact
                {
                    DisplayName = cho.FullName,
                    Id = cho.Id
                }).ToList();

                // Counts mail items, not contacts. It goes up once for each email whose
                // AddContactHistory call returns a non-empty record ID. For example, with three
                // selected emails where two calls return IDs, it ends at 2.
                int contact_count = 0;
                var activityService = ActiveDatabase.Activities;

                // Iterate through selected, attaching history records to each contact selected
                using (var emailSelection = new EmailSelectionEnumerator(outlookExplorerSelection))
                {
                    foreach (var currMailItem in emailSelection)
                    {
                        // Items whose root folder is Sent are recorded as outgoing, and all other
                        // folders as incoming.
                        EmailOrigination emailOrigination = currMailItem.MailItemRootFolder == MailItemRootFolder.Sent ? EmailOrigination.Outgoing : EmailOrigination.Incoming;
                        // .Result blocks until each record is written, so the emails are handled
                        // one at a time in selection order. Every call gets the same chosen
                        // contacts.
                        var recordCreated = Task.Run(async () => { return await activityService.AddContactHistory(emailOrigination, chosenContacts, currMailItem, historyRecordingOption, preferences.AdminAllowEmailAttachments, preferences.HistoryAttachIsPrivate, false); }).Result;
                        if (!String.IsNullOrEmpty(recordCreated))
                        {
                            contact_count++;
                        }
                    }
                }

                // If no record was created, the user sees nothing, not even a zero-count
                // notification.
                if (contact_count == 0)
                    return;

                // Lists at most ten addresses, one per line. With 13 addresses the first 10 are
                // joined, and the check below adds a final "..." line.
                string subject = String.Join(Environment.NewLine, emailAddresses.Take(emailAddresses.Count > 10 ? 10 : emailAddresses.Count));
                if (emailAddresses.Count > 10)
                    subject += Environment.NewLine + "...";

                // The message starts with the number of emails that got a record, then the
                // resource text, then the address list.
                string message = String.Concat(contact_count, " ", Properties.Resources.ActRibbon_HistoryCreated,
                                                Environment.NewLine, subject);

                ServiceContainer.Notifications.ShowNotification(Properties.Resources.CreateHistory, message);   
            }
            catch (Exception ex)
            {
                // Any failure is logged only, and no notification is shown.
                _log.LogError(ex, "AttachToContacts_Click");
            }
        }

        /// <summary>
        /// Declared async void because it is an event handler. Exceptions thrown inside the try are
        /// logged and do not reach the caller.
        /// </summary>
        private async void QuickAttachToContacts_Click(object sender, RibbonControlEventArgs e)
        {
            OptionsWrapper preferences = HistoryRecordingOptions.GetActivePreferences();
            var outlookApp = ServiceContainer.Current.Get<IOutlookApplication>();

            try
            {
                if (e != null)
                    _log.LogDebug(String.Format(">>QuickAttachToContacts_Click * Id {0} / Tag {1}", e.Control.Id, e.Control.Tag));

                // If HistoryEmailRecordingOption.None then just return.
                if (preferences.HistoryType == HistoryEmailRecordingOption.None)
                {
                    // With history recording set to None, the handler shows a notice and stops
                    // before reading the explorer selection.
                    _log.LogDebug("QuickAttachToContacts_Click * HistoryEmailRecordingOption.None");
                    ServiceContainer.Notifications.ShowNotification(Properties.Resources.CreateHistory, Properties.Resources.ActRibbon_NoHistCreated);
                    return;
                }

                var outlookExplorer = OutlookApplication.ExplorerWindows[0];
                _log.LogDebug(String.Format("QuickAttachToContacts_Click * ExplorerWindows[0].CurrentFolder.Name {0} ExplorerWindows[0].Selection.Count {1}",
                                            outlookExplorer.CurrentFolder.Name,
                                            outlookExplorer.Selection.Count));

                Selection outlookExplorerSelection = outlookExplorer.Selection;
                var createActions = new CreateActionList();

                using (var emailSelection = new EmailSelectionEnumerator(outlookExplorerSelection))
                {
                    foreach (var mailItemData in emailSelection)
                    {
                        var mailActions = new CreateActionList();
                        // Recipients are chosen per mail item, using the contact type and
                        // exclude-my-record preferences.
                        var mailItemContacts = new RecipientInfoList(outlookApp, mailItemData, preferences.ContactsToBeAttachedType, preferences.ExcludeMyRecordForContacts);
                        // A mail item whose recipients give no contacts is skipped here, and the
                        // run moves on to the next item.
                        if (mailItemContacts.Count == 0)
                            continue;

                        // The CreateMissingContacts preference goes into the search, which fills
                        // the Matched and UnMatched lists read below.
                        ContactMatchLists contactList = new ContactMatchLists(mailItemContacts, preferences.CreateMissingContacts);
                        await contactList.DoSearch();

                        // Builds the label for this item's result lines: sender name, then the
                        // subject in parentheses, each passed through TruncateString(15).
                        string subject = String.Format("{0} ({1})", mailItemData.Originator.DisplayName.TruncateString(15), mailItemData.Subject.TruncateString(15));
                        
                        // History for the matched contacts is written first. Then the unmatched
                        // dialog runs on the window's thread through the synchronous Invoke, and
                        // it receives the same mailActions list.
                        await CreateHistoryItems(mailItemData, contactList, mailActions, subject, preferences);
                        window.Dispatcher.Invoke(() => ProcessUnmatched(mailItemData, contactList, mailActions, subject));

                        // When neither step recorded anything, for example no matches and nothing
                        // done in the dialog, the item is still listed as NotProcessed.
                        if (mailActions.Count == 0)
                        {
                            mailActions.Add(CreateStatus.NotProcessed, subject);
                        }

                        // Add the mail actions to the total
                        createActions.AddRange(mailActions);
                    }
                }

                // A single notification covers the whole run, built from the result lines of every
                // item.
                window.Dispatcher.Invoke(() => ServiceContainer.Notifications.ShowNotification("Attach to Contacts", createActions.GetNotificationMessage(_log)));
                _log.LogDebug("<<QuickAttachToContacts_Click");
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "QuickAttachToContacts_Click");
            }
        }

        private void ProcessUnmatched(MailItemData mailItemData, ContactMatchLists contactMatchLists, CreateActionList mailActions, string subject)
        {
            // The dialog opens only when at least one contact was not matched. It then also lists
            // the matched contacts, for context.
            if (contactMatchLists.UnMatched.Count == 0)
                return; 

            _log.LogDebug("QuickAttachToContacts_Click * Process Unmatched");
            var dialog = new AttachResultDialog(ActiveDatabase);
            var vm = dialog.ViewModel;

            // The view model asks for closing through this event, and the handler closes the
            // dialog.
            vm.CloseRequested += (object o, EventArgs args) =>
            {
                dialog.Close();
            };

            foreach (var match in contactMatchLists.Matched)
                    vm.ExistingContacts.Add(match);

            foreach (var match in contactMatchLists.UnMatched)
                    vm.UnmatchedContacts.Add(match);

            vm.MailData = mailItemData;
            // History type and privacy for the dialog are read fresh from the active database, not
            // taken from the preferences the caller used.
            var prefs = new OptionsWrapper(ActiveDatabase);
            vm.HistoryRecordingOption = prefs.HistoryType;
            vm.IsPrivate = prefs.HistoryAttachIsPrivate;
            vm.Subject = subject;
            vm.Actions = mailActions;

            // ShowDialog is modal, so the quick attach loop waits here until the dialog closes.
            if (dialog.ShowDialog().GetValueOrDefault())
            {
            }
        }

        /// <summary>
        /// Creates a history record for the matched contacts of a mail item and records the outcome.
        /// </summary>
        /// <param name="mailItem"></param>
        /// <param name="contacts"></param>
        /// <param name="mailActions"></param>
        /// <param name="subject"></param>
        /// <param name="wrapper"></param>
        /// <returns></returns>
        private async Task CreateHistoryItems(MailItemData mailItem, ContactMatchLists contacts, CreateActionList mailActions, string subject, OptionsWrapper wrapper)
        {
            _log.LogDebug("QuickAttachToContacts_Click * Create History Items");

            // With no matched contacts, nothing is written and no result line is added, so the
            // caller's empty-list check applies.
            if (contacts.Matched.Count == 0)
                return;

            var activityService = ActiveDatabase.Activities;
            var emailOrigination = mailItem.MailItemRootFolder == MailItemRootFolder.Sent ? EmailOrigination.Outgoing : EmailOrigination.Incoming;
            // A single AddHistory call covers all matched contacts of this mail item. The
            // direction follows the same Sent-folder rule as manual attach.
            string historyId = await activityService.AddHistory(emailOrigination, contacts.Matched, mailItem, wrapper.HistoryType, wrapper.AdminAllowEmailAttachments, wrapper.HistoryAttachIsPrivate, false);

            var createStatus = CreateStatus.Completed;
            // A null or empty ID is recorded as Error, and any other value as Completed.
            if (String.IsNullOrEmpty(historyId))
                createStatus = CreateStatus.Error;

            // The result line keeps the matched contacts, so the notification can report who got
            // the history.
            mailActions.Add(createStatus, subject, contacts.Matched);
        }

        private void CheckIfPreferencesAreInitialized()
        {
            try
            {
                var primaryServer = PrimaryDatabase;

                IApiClient client = primaryServer.Api;
                // Nothing is checked when the primary database's API is not connected.
                if (!client.Connected)
                    return;

                OptionsWrapper prefs = HistoryRecordingOptions.GetPrimaryPreferences();
                // DateTime.MaxValue marks preferences whose first setup date was never written.
                // Only that case shows the setup prompt.
                if (prefs.InitialPrefSetupdate == DateTime.MaxValue)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.MsgSetupPrefs, Properties.Resources.MsgTitle, System.Windows.Forms.MessageBoxButtons.OK);
                    // The write runs on a thread-pool task that is not awaited. Errors from it do
                    // not reach the catch below, and the method returns before the write finishes.
                    Task.Run(async () =>
                    {
                        // Stores the current local time, formatted in the current culture and
                        // uppercased, under the setup key. The next check then sees a setup date.
                        var changedPreferences = new SystemPreferenceList { new SystemPreference(prefs.InitialOutlookSetupKey, DateTime.Now.ToString().ToUpper()) };

                        await primaryServer.Preferences.SetPreferences(changedPreferences);
                    });
                }
            }
            catch (Exception ex)
            {
                // Failures reading the primary database or its preferences, such as a missing
                // database, are logged and do not stop the Enabled setter.
                _log.LogError(ex, "CheckIfPreferencesAreInitialized");
            }
        }

        private void CreateActivity_Click(object sender, RibbonControlEventArgs e)
        {
            _log.BeginMethod(TypeName, "CreateActivity_Click");
            var databaseService = ServiceContainer.Current.Get<IActDatabaseService>();
            // The database is looked up here, once per click, rather than through the
            // ActiveDatabase property.
            var act = databaseService.ActiveDatabase;
            IOutlookApplication outlookApp = ServiceContainer.Current.Get<IOutlookApplication>();


            var activityService = act.Activities;
            MailItem currentMailItem = null;

            try
            {
                var outlookExplorer = OutlookApplication.ExplorerWindows[0];
                _log.LogDebug(String.Format("CreateActivity_Click * outlookExplorerSelection.Count {0}", outlookExplorer.Selection.Count));
                string outlookExplorerCurrentFolderName = outlookExplorer.CurrentFolder.Name;

                _log.LogDebug(String.Format("CreateActivity_Click * outlookExplorerCurrentFolderName {0}", outlookExplorerCurrentFolderName));
                // Mail details are used only when exactly one item is selected. With several items
                // selected, the activity starts blank apart from the current user.
                bool canBeAddedToHistory = outlookExplorer.Selection.Count == 1;
                _log.LogDebug("CreateActivity_Click * The selection count is " + outlookExplorer.Selection.Count);

                // Outlook selections are 1-based, so [1] is the single selected item. A non-mail
                // item becomes null through the cast.
                currentMailItem = canBeAddedToHistory ? outlookExplorer.Selection[1] as MailItem : null;

                var emailAddresses = new ContactEmailList();
                MailItemData mailItemUnderCursor = null;
                if (currentMailItem != null)
                {
                    mailItemUnderCursor = new MailItemData(outlookApp, currentMailItem);
                    emailAddresses.AddFromRoot(mailItemUnderCursor);
                }
                // The current user is always added, so the contact search has at least that
                // address when no mail is selected.
                emailAddresses.AddCurrentUser(outlookApp);

                var contactService = act.Contacts;
                // The email field list is fetched first because GetContactsFromEmail needs it to
                // search the contacts.
                var fields = Task.Run(async () =>
                {
                    return await contactService.EmailFields();
                }).Result;

                var contacts = Task.Run(async () =>
                {
                    return await contactService.GetContactsFromEmail(emailAddresses, fields);
                }).Result;

                _log.LogDebug("CreateActivity_Click * Creating an Activity");

                // Get info from email item, if available.
                string details, regarding;
                // With no mail item, both texts stay empty instead of null.
                details = regarding = string.Empty;
                if (mailItemUnderCursor != null)
                {
                    details = mailItemUnderCursor.PlainTextBody;
                    regarding = mailItemUnderCursor.Subject;
                }

                // Create a new occurrence and then initialize it from the dialog.
                var occurrence = new ActivityOccurrence();
                CreateActivityVm vm = null;
                CreateActivityDialog dlg = null;

                dlg = new CreateActivityDialog();
                vm = dlg.ViewModel;
                vm.Regarding = regarding;
                vm.Details = details;
                foreach (var contact in contacts)
                    vm.Invitees.Add(contact);

                // A null or false result ends the handler before anything is created. The finally
                // block still releases the mail item.
                bool? result = dlg.ShowDialog(true);
                if (result == null || !(bool)result)
                    return;

                // Copy the changes from the dialog to the activity occurrence.
                occurrence.InitializeFromVm(vm);

                _log.LogDebug("CreateActivity_Click * Activity is to be created");
                string occId = Task.Run(async () =>
                {
                    var result2 = await activityService.AddActivityOccurrence(occurrence);
                    return result2;
                }).Result;

                // Only a null ID suppresses the notice; an empty string still counts as created.
                if (occId != null)
                {
                    ServiceContainer.Notifications.ShowNotification("Create Activity", Properties.Resources.ActivityCreated);
                }

                // The Outlook appointment is built from the same view model, whether or not the
                // notice was shown.
                CreateOutlookAppointment.Execute(vm);                
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "CreateActivity_Click");
            }
            finally
            {
                // Releases the COM mail item on every path, including cancellation and exceptions.
                if (currentMailItem != null)
                    Marshal.ReleaseComObject(currentMailItem);
            }
        }

        private void ScheduleActivity_Click(object sender, RibbonControlEventArgs e)
        {
            // Only logs the control's id and tag. The designer keeps this button hidden and
            // disabled.
            _log.LogDebug(String.Format("Id {0}, Tag {1}", e.Control.Id, e.Control.Tag));
        }

        private void ChangePreferences_Click(object sender, RibbonControlEventArgs e)
        {            
            // This reads e.Control without a null check, so this handler can only be called from
            // the button.
            _log.LogDebug(String.Format(">>ChangePreferences_Click * Id {0} / Tag {1}", e.Control.Id, e.Control.Tag));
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
        /// Used when the database connection info changes to enable or disable the Preferences command,
        /// since it is always disabled unless we're connected to the primary.
        /// </summary>
        public void SetPreferencesEnabled()
        {
            var dbService = 
                ServiceContainer.Current.Get<Act.Outlook.API.Services.IActDatabaseService>();
            // Enabled only when the active database is the primary one. A later set of Enabled
            // replaces this value.
            ChangePreferences.Enabled = dbService.ActiveDatabase.IsPrimary;
        }

        private void btnInformation_Click(object sender, RibbonControlEventArgs e)
        {
            if (ShowInformationCommand.CanExecute(this))
            {
                ShowInformationCommand.Execute(this);
            }
        }

        /// <summary>
        /// Returns the SuperTip that ActRibbon_Load sets from resources.
        /// </summary>
        public String DatabaseToolTip { get { return cboDatabases.SuperTip; } }

        private void btnToggleBar_Click(object sender, RibbonControlEventArgs e)
        {
            var srvc = 
                ServiceContainer.Current.Get<ITaskPaneService>();

            // Switches the task pane between shown and hidden based on its current visibility.
            if (srvc.IsTaskPaneVisible)
                srvc.HideTaskPane();
            else
                srvc.ShowTaskPane();

            // Visibility is read again after the toggle, so the stored value is the pane's new
            // state.
            UpdateVisibilityInRegistry(srvc.IsTaskPaneVisible);
        }

        private void UpdateVisibilityInRegistry(bool visible)
        {
            // Save current settings to the registry
            try
            {
                // CreateSubKey opens the key under the current user or creates it. The bool is
                // stored as a string, "True" or "False".
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
                {
                    if(key != null)
                    {
                        key.SetValue(RegWindowVisibile, visible, RegistryValueKind.String);
                    }
                }                
            }
            catch (Exception)
            {
            }
        }

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components are disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Code Generated by Microsoft Visual Studio.NET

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
