/*
 * Implements the host's add-in action interface by turning each request into a dialog, a call on
 * one shared OutlookHelper, or a lookup through the registered configuration service. Attachment
 * preferences are fetched from the server once per instance and then cached in fields. Contact
 * selection converts Outlook recipients into service-side OutlookContact objects and wraps the
 * results back into IContact through FrameworkContactWrapper. The meeting and occurrence members
 * have empty bodies, and CalendarIntegrationIsSupported returns false. Failures reported through
 * LogException go to an ACTExceptionLogger that is created on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;	
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;

using APFWOutlookServiceClient;
using APFWOutlookServiceClient.Dialogs;
using APFWOutlookServiceClient.OutlookHistoryService;

using Act.Outlook.Addin.Shared;
using Act.Outlook.Integration;
using Act.Outlook.Service.Web;
using Act.Outlook.Service.Shared;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Sync.Common;
using Act.Shared.Sync;

using DalviDorAPFW.Forms;

namespace DalviDorAPFW
{
    /// <summary>
    /// Also serves as the add-in's IACTExceptionLogger, so it can be handed to ApplicationStorage,
    /// as AppPreferences does.
    /// </summary>
    internal class APFWAddinActionHandler : IACTAddinActionHandler, IACTExceptionLogger
    {		
        /// <summary>
        /// Static, so every handler instance shares one helper; it is created on first read of the
        /// OutlookHelper property.
        /// </summary>
        private static APFWOutlookServiceClient.OutlookHelper outlookHelper = null;
        /// <summary>
        /// Shared storage created on first read of AppPreferences.
        /// </summary>
        private static ApplicationStorage applicationStorage = null;
        private ACTExceptionLogger exceptionLogger = null;
        /// <summary>
        /// Becomes true after the first SetupPrefs call even when the server returns nothing, so a
        /// failed fetch is not retried and both flags stay false.
        /// </summary>
        private bool preferencesSet = false;
        private bool allowEmailAttach = false;
        private bool allowFileAttach = false;

        /// <summary>
        /// The first read of either attachment property triggers the server round trip for both
        /// values.
        /// </summary>
        public bool AllowEmailAttachments
        {
            get
            {
                if (!preferencesSet)
                    SetupPrefs();

                return allowEmailAttach;
            }
        }

        public bool AllowFileAttachments
        {
            get
            {
                if (!preferencesSet)
                    SetupPrefs();
                
                return allowFileAttach;
            }
        }

        /// <summary>
        /// Requests two preferences by name, and the answer is read by position: prefs[0] is the
        /// file setting and prefs[1] the email setting. For example, {"True","false"} gives file
        /// attachments on and email attachments off. A null result, or a result whose length is not
        /// exactly two, leaves both flags false.
        /// </summary>
        private void SetupPrefs()
        {
            DownloadingMessageForm f = new DownloadingMessageForm();

            string[] prefs = f.GetPreferences(new string[] { "AllowFileAttachments",
                    "AllowEmailAttachments" }, ConfigurationService.Database as WebDatabaseInfo);

            if (prefs != null && prefs.Length == 2)
            {
                // TryParse writes false into the field when the text is not a boolean, so an
                // unreadable value disables the option.
                bool.TryParse(prefs[0], out allowFileAttach);
                bool.TryParse(prefs[1], out allowEmailAttach);
            }

            preferencesSet = true;
        }

        #region IACTAddinActionHandler Members

        /// <summary>
        /// Resolves under the roaming application-data folder of the current user on every read.
        /// </summary>
        public string QueuePath
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    GlobalResources.QueueFolder);
            }
        }

        public bool CalendarIntegrationIsSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false only when the server reports that an update is required. An optional
        /// update only shows an information box and still returns true. The no-address-books
        /// exception counts as "up to date", and any other exception reaches the caller.
        /// </summary>
        public bool IsAddinUpToDate(IWin32Window parentWindow)
        {
            bool bHalt = false;

            try
            {
                VersionCheckResult result = APFWAddinActionHandler.OutlookHelper.CheckForUpdate(
                    (ConfigurationService.Database as WebDatabaseInfo).Url);

                if (result == VersionCheckResult.updateOptional)
                    MessageBox.Show(parentWindow, GlobalResources.OptionaUpdateMessage, GlobalResources.ACT, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (result == VersionCheckResult.updateRequired)
                {
                    bHalt = true;
                    MessageBox.Show(parentWindow, GlobalResources.UpdateRequiredMessage, GlobalResources.ACT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (ConfigurationServiceNoAddressBooksException)
            {
                bHalt = false;
            }
            
            return !bHalt;
        }

        public void AddinCleanup()
        {
        }

        /// <summary>
        /// Uses the local ComponentResourceManager subclass to get the installed culture and
        /// applies it to both the formatting culture and the UI culture of the calling thread. If
        /// the lookup throws, neither culture is changed and the error is logged.
        /// </summary>
        public void SetLocalizedCulture()
        {
            try
            {
                ComponentResourceManager componentResourceManager = new ComponentResourceManager(GetType());
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(componentResourceManager.GetInstalledCulture());
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            }
            catch (Exception localException)
            {
                LogException(localException);
            }
        }

        public void DismissActAlarm(OutlookMeeting outlookMeeting)
        {
        }

        public void DeleteOccurrences(List<DateTime> occurrenceToBeDeletedList, System.Guid activityID)
        {
        }

        public void DeleteActivity(OutlookMeeting outlookMeeting)
        {
        }

        public void CreateActivity(IServiceProvider serviceProvider, OutlookMeeting outlookMeeting)
        {
        }

        public void UpdateOccurrences(Guid actActivityId, DateTime occurrenceDate, OutlookAppointment occurrence)
        {
        }

        /// <summary>
        /// Builds one OutlookContact per recipient, in the same order, and lets the helper show its
        /// selection UI. The helper may change both the address book and bPrivate through ref.
        /// Returns null when the helper returns no contacts.
        /// </summary>
        public IContact[] GetAttachContacts(IServiceProvider serviceProvider, 
			IWin32Window parentWindow, 
			List<Act.Outlook.Service.Interfaces.RecipientInfo> senderEmails, 
			ref bool bPrivate, 
			ref IDatabaseInfo databaseInfo)
        {
            //firstly, convert the list of string emails to OutlookHistoryService.OutlookContact list so that they're callable by framework dependent dlls
            OutlookContact[] confirmedOutlookContacts = new OutlookContact[senderEmails.Count];
            for (int i = 0; i < senderEmails.Count; i++)
            {
                confirmedOutlookContacts[i] = new OutlookContact();
                confirmedOutlookContacts[i].EmailAddress = senderEmails[i].EmailAddress;
                confirmedOutlookContacts[i].Name = senderEmails[i].DisplayName;
            }

            // The `as` cast yields null when the caller's database is not a WebABDatabaseItem, and
            // that null is what the helper receives.
            WebABDatabaseItem addressBook = databaseInfo as WebABDatabaseItem;
			OutlookContact[] returnedContacts = APFWAddinActionHandler.OutlookHelper.GetContacts(parentWindow,
                (ConfigurationService.Database as WebDatabaseInfo), confirmedOutlookContacts, ref addressBook, ref bPrivate);
            
            // Overwrites the caller's database reference with whatever address book the helper
            // settled on.
            databaseInfo = addressBook;
			return FrameworkContactWrapper.CreateWrappedContactArray(returnedContacts);
        }


        public IDatabaseInfo DefaultDatabase
        {
            get
            {
                // Null when the configured database is not a WebABDatabaseItem.
                return DatabaseControlHelper.ConfiguredDatabase as WebABDatabaseItem;
            }
        }


        /// <summary>
        /// On OK, shows the duplicates list if the form found any; otherwise it calls the
        /// confirmation step. Any exception from the dialogs is discarded.
        /// </summary>
        public void DisplayNewContactDialog(IWin32Window parentWindow, RecipientInfo contactInfo)
        {
            NewContact newContactForm = new NewContact();

            try
            {
				newContactForm.Display(parentWindow, contactInfo);

                if (newContactForm.DialogResult == DialogResult.OK)
                {
                    if ((newContactForm.dupesList != null) && (newContactForm.dupesList.Count > 0))
                    {
                        APFWOutlookServiceClient.DupesControl dupesControl = new APFWOutlookServiceClient.DupesControl();
                        dupesControl.Display(parentWindow, newContactForm.dupesList);
                        dupesControl.Dispose();
                    }
                    else
                        DisplayAnnoyingConfirmation();
                }
            }
            catch (Exception)
            {
            }

            // Runs after the try/catch, so the form is cleaned up and disposed even when Display
            // threw.
            newContactForm.Cleanup();
            newContactForm.Dispose();
            newContactForm = null;
        }


        /// <summary>
        /// On OK, replaces selectedDatabase and appends the chosen items to the caller's list
        /// without clearing it first. Items that are not RecipientInfo are added as null. On
        /// cancel, neither ref argument is touched.
        /// </summary>
        public bool SelectContactsToCreate(IWin32Window parentWindow, List<RecipientInfo> emailAddresses, ref IDatabaseInfo selectedDatabase,
			                               ref List<RecipientInfo> selectedAddresses)
        {
			// CreateContacts takes a List<object>, so the recipients are copied into one.
			List<object> t = new List<object>();
			for (int i = 0; i < emailAddresses.Count; i++)
				t.Add(emailAddresses[i]);

			CreateContacts createDlg = new CreateContacts(t);

            if (createDlg.ShowDialog(parentWindow) == DialogResult.OK)
            {
                selectedDatabase = createDlg.selectActDatabaseControl.SelectedItem;
                foreach (object o in createDlg.SelectedItems)
                    selectedAddresses.Add(o as RecipientInfo);
                								
                return true;
            }
            else
                return false;
        }
        
        /// <summary>
        /// After progress.Run returns, shows duplicates if any were reported; otherwise it
        /// confirms, unless the run was cancelled. Returns true when no exception occurred, and
        /// otherwise logs the exception and returns false.
        /// </summary>
        public bool CreateMultipleContacts(IWin32Window parentWindow, List<RecipientInfo> emailAddresses, IDatabaseInfo databaseInfo)
        {
			try
			{
				ProgressControl progress = null;
				progress = new ProgressControl(emailAddresses, databaseInfo);
				progress.Run();

                if ((progress != null) && (progress.Dupes != null) && (progress.Dupes.Count > 0))
                {
                    APFWOutlookServiceClient.DupesControl dupesControl = new APFWOutlookServiceClient.DupesControl();
                    dupesControl.Display(parentWindow, progress.Dupes);
                    dupesControl.Dispose();
                }
                else if ((progress != null) && (!progress.Cancelled))
                    DisplayAnnoyingConfirmation();

				return true;
			}
			catch(Exception ex)	{ LogException(ex); }

			return false;
		}


        /// <summary>
        /// If activity sync is off, asks the user. Yes opens the sync preferences without waiting;
        /// No does nothing.
        /// </summary>
        public void SyncCalendar()
        {
            if (OutlookSyncHelper.GetSyncInfo(ServiceProviderType.Act).IsActivitySyncEnabled)
            {
                OutlookSyncHelper.SynchronizeActivities(ServiceProviderType.Act);
            }
            else if (DialogResult.Yes == MessageBox.Show(GlobalResources.CalendarSyncNotEnabled, GlobalResources.ACT, MessageBoxButtons.YesNo)) // ask the user to turn on the setting
            {
                OutlookSyncHelper.ShowPreferencesAsynchronously(ServiceProviderType.Act);
            }
        }

        /// <summary>
        /// Same flow as SyncCalendar, but gated on the contact-sync setting.
        /// </summary>
        public void SyncContacts()
        {
            if (OutlookSyncHelper.GetSyncInfo(ServiceProviderType.Act).IsContactSyncEnabled)
            {
                OutlookSyncHelper.SynchronizeContacts(ServiceProviderType.Act);
            }
            else if (DialogResult.Yes == MessageBox.Show(GlobalResources.ContactSyncNotEnabled, GlobalResources.ACT, MessageBoxButtons.YesNo)) // ask the user to turn on the setting
            {
                OutlookSyncHelper.ShowPreferencesAsynchronously(ServiceProviderType.Act);
            }
        }
		
		/// <summary>
		/// Looks up contacts by email in the configured database and collects their IDs, using an
		/// empty array when the lookup returns null or nothing. The HTML body is used only when the
		/// message is HTML and bodyHTML is non-empty. The date is passed as a short date string in
		/// the current thread culture.
		/// </summary>
		public void CreateActivity(IServiceProvider serviceProvider, IWin32Window parentWindow, bool useMyRecord, string contactName, string emailAddress, DateTime activityDate, string subject, string bodyText, string bodyHTML, bool messageIsHTML)
		{
			System.Guid[] contactGuids;
            IDatabaseInfo defaultDB = ConfigurationService.Database;
			OutlookContact[] contacts = APFWAddinActionHandler.OutlookHelper.GetContactsByEmail(emailAddress, defaultDB, useMyRecord);

			if ((contacts != null) && (contacts.Length > 0))
			{
				contactGuids = new System.Guid[contacts.Length];
				for (int i = 0; i < contacts.Length; i++)
					contactGuids[i] = contacts[i].ID;
			}
			else
				contactGuids = new System.Guid[0];

			RecipientInfo address = new RecipientInfo();
			address.DisplayName = contactName;
			address.EmailAddress = emailAddress;

			string creationBody = bodyText;
			if (messageIsHTML && !string.IsNullOrEmpty(bodyHTML))
				creationBody = bodyHTML;

			DisplayCreateActivityDialog(parentWindow, address, contactGuids, activityDate.ToShortDateString(), subject, creationBody);
		}
        
		/// <summary>
		/// Logs without showing a message to the user.
		/// </summary>
		public void LogException(System.Exception se)
		{
			ExceptionLogger.LogException(se, false);
		}

		public void LogException(System.Exception se, bool showMessage)
		{
			ExceptionLogger.LogException(se, showMessage);
		}
		#endregion IOutlookServiceActionHandler Members

		#region Properties

		/// <summary>
		/// Created on first use per handler instance from the shared service provider.
		/// </summary>
		private ACTExceptionLogger ExceptionLogger
		{
			get
			{
				if (exceptionLogger == null)
					exceptionLogger = new ACTExceptionLogger(Services.GetServiceProvider());

				return exceptionLogger;
			}
		}


		/// <summary>
		/// Resolved from the service provider on every access; null if no IConfigurationService is
		/// registered.
		/// </summary>
		private IConfigurationService ConfigurationService
		{
			get
			{
				return Services.GetServiceProvider().GetService(typeof(IConfigurationService)) as IConfigurationService;
			}
		}


		public IACTAddinResources Resources
		{
			get
			{
				return Services.GetServiceProvider().GetService(typeof(IACTAddinResources)) as IACTAddinResources;
			}
		}

		#endregion Properties

		#region Implementation


		internal static OutlookHelper OutlookHelper
		{
			get
			{
				if (outlookHelper == null)
					outlookHelper = new OutlookHelper();

				return outlookHelper;
			}
		}

		/// <summary>
		/// Reads the three confirmation resource strings and discards them; no message is displayed
		/// here.
		/// </summary>
		private void DisplayAnnoyingConfirmation()
		{
			_ = GlobalResources.SavedNotification;
			_ = GlobalResources.ACT;
			_ = GlobalResources.DoNotShow;
		}

		/// <summary>
		/// Hands the registered IACTAddinActionHandler to the storage as its exception logger; the
		/// result is kept for all instances.
		/// </summary>
		internal static ApplicationStorage AppPreferences
		{
			get
			{
				if (applicationStorage == null)
					applicationStorage = new ApplicationStorage((IACTExceptionLogger)(Services.GetServiceProvider().GetService(typeof(IACTAddinActionHandler)) as IACTAddinActionHandler));

				return applicationStorage;
			}
		}

		/// <summary>
		/// The setter saves the preferences right away.
		/// </summary>
		private static bool ShowConfirmMessage
		{
			get
			{
				return AppPreferences.ShowContactCreatedMessage;
			}
			set
			{
				AppPreferences.ShowContactCreatedMessage = value;
				AppPreferences.Save();
			}
		}
		#endregion Implementation

        #region

        /// <summary>
        /// Records against DatabaseControlHelper.ConfiguredDatabase, while the caller's contact
        /// lookup used ConfigurationService.Database.
        /// </summary>
        private void DisplayCreateActivityDialog(IWin32Window parent, RecipientInfo address, System.Guid[] ContactGuids, string creationTime, string subject, string body)
        {
            IDatabaseInfo dbAutoRecord = DatabaseControlHelper.ConfiguredDatabase;

            APFWAddinActionHandler.OutlookHelper.CreateActivity(parent, address, dbAutoRecord, ContactGuids, creationTime, subject, body);
        }

        #endregion
    }
}
