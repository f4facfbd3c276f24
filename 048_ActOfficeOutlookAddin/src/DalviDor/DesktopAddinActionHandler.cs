using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Activities;
using Act.Outlook.Addin.Shared;
using Act.Outlook.Service.Desktop;
using Act.Outlook.Service.Interfaces;

namespace DalviDor
{
    /// <summary>What the desktop add-in's buttons do, against the CRM database its settings name (logged on for each action).</summary>
    internal class DesktopAddinActionHandler : IACTAddinActionHandler
    {
        private readonly IServiceProvider services;

        public DesktopAddinActionHandler(IServiceProvider services)
        {
            this.services = services;
        }

        public IDatabaseInfo DefaultDatabase => ((IConfigurationService)services.GetService(typeof(IConfigurationService))).Database;

        public IACTAddinResources Resources => (IACTAddinResources)services.GetService(typeof(IACTAddinResources));

        public bool AllowEmailAttachments
        {
            get
            {
                using (ActFramework framework = DesktopConfigurationService.LogOn(DefaultDatabase))
                    return framework.SupplementalFileManager.AllowEmailAttachments;
            }
        }

        /// <summary>The desktop add-in comes with the CRM program it records to: there is no server to ask.</summary>
        public bool IsAddinUpToDate(IWin32Window parentWindow) => true;

        public void AddinCleanup()
        {
        }

        public void SetLocalizedCulture()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(new Act.Shared.Localization.ComponentResourceManager(GetType()).GetInstalledCulture());
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        public IContact[] GetAttachContacts(IServiceProvider serviceProvider, IWin32Window parentWindow, List<RecipientInfo> senderEmails, ref bool bPrivate, ref IDatabaseInfo databaseInfo)
        {
            using (ActFramework framework = DesktopConfigurationService.LogOn(databaseInfo ?? DefaultDatabase))
            using (var dialog = new AttachContacts())
            {
                dialog.Display(framework, bPrivate, parentWindow, senderEmails.Select(s => s.EmailAddress).ToArray());
                if (dialog.DialogResult != DialogResult.OK) return null;
                bPrivate = dialog.IsPrivate;
                return dialog.Contacts.Select(c => (IContact)new ContactItem(c.ID)).ToArray();
            }
        }

        public void DisplayNewContactDialog(IWin32Window parentWindow, RecipientInfo contactInfo)
        {
            using (var dialog = new NewContact()) dialog.Display(parentWindow, contactInfo);
        }

        /// <summary>Every address: each is confirmed (or skipped) in its own New Contact dialog.</summary>
        public bool SelectContactsToCreate(IWin32Window parentWindow, List<RecipientInfo> emailAddresses, ref IDatabaseInfo selectedDatabase, ref List<RecipientInfo> selectedAddresses)
        {
            selectedAddresses = emailAddresses;
            return emailAddresses.Count > 0;
        }

        public bool CreateMultipleContacts(IWin32Window parentWindow, List<RecipientInfo> emailAddresses, IDatabaseInfo databaseInfo)
        {
            int created = 0;
            foreach (RecipientInfo address in emailAddresses)
            {
                using (var dialog = new NewContact())
                {
                    dialog.Display(parentWindow, address);
                    if (dialog.DialogResult == DialogResult.OK) created++;
                }
            }
            return created > 0;
        }

        /// <summary>Schedules an activity of the database's first type for the e-mail's date, with the contacts of its address (or My Record).</summary>
        public void CreateActivity(IServiceProvider serviceProvider, IWin32Window parentWindow, bool useMyRecord, string contactName, string emailAddress,
            DateTime activityDate, string subject, string bodyText, string bodyHTML, bool messageIsHTML)
        {
            using (ActFramework framework = DesktopConfigurationService.LogOn(DefaultDatabase))
            {
                ActivityTemplate activity = framework.Activities.CreateActivity(framework.Activities.GetActivityTypes().FirstOrDefault(), activityDate, activityDate, framework.CurrentUser.ID);
                activity.Regarding = subject;
                activity.Details = bodyText;
                activity.SetContacts(framework.Contacts.GetContactsByID(null, useMyRecord ? new[] { framework.CurrentUser.ID } : framework.Contacts.GetContactsByEmailAddress(emailAddress)));
                activity.Update();
                Trace.WriteLine("Activity " + activity.ID + " scheduled: '" + subject + "'", "Act.Outlook");
            }
        }

        /// <summary>No sync button is offered (its resources name none).</summary>
        public void SyncCalendar() => throw new NotSupportedException();

        public void SyncContacts() => throw new NotSupportedException();

        private sealed class ContactItem : IContact
        {
            public ContactItem(Guid id)
            {
                ID = id;
            }

            public Guid ID { get; }
        }
    }
}
