using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>What a flavour of the add-in does for the shared add-in code's buttons, against its kind of CRM database.</summary>
    public interface IACTAddinActionHandler
    {
        /// <summary>Whether e-mail may be recorded as an attached message in the database.</summary>
        bool AllowEmailAttachments { get; }

        /// <summary>False when the add-in must be updated before it may be used.</summary>
        bool IsAddinUpToDate(IWin32Window parentWindow);

        void AddinCleanup();

        void SetLocalizedCulture();

        /// <summary>The contacts to attach an e-mail from these senders to, as the user picks them (null: none); the database and privacy may change.</summary>
        IContact[] GetAttachContacts(IServiceProvider serviceProvider, IWin32Window parentWindow, List<RecipientInfo> senderEmails, ref bool bPrivate, ref IDatabaseInfo databaseInfo);

        IDatabaseInfo DefaultDatabase { get; }

        void DisplayNewContactDialog(IWin32Window parentWindow, RecipientInfo contactInfo);

        bool SelectContactsToCreate(IWin32Window parentWindow, List<RecipientInfo> emailAddresses, ref IDatabaseInfo selectedDatabase, ref List<RecipientInfo> selectedAddresses);

        bool CreateMultipleContacts(IWin32Window parentWindow, List<RecipientInfo> emailAddresses, IDatabaseInfo databaseInfo);

        void CreateActivity(IServiceProvider serviceProvider, IWin32Window parentWindow, bool useMyRecord, string contactName, string emailAddress, DateTime activityDate, string subject, string bodyText, string bodyHTML, bool messageIsHTML);

        IACTAddinResources Resources { get; }

        /// <summary>Synchronizes Outlook's calendar, or its contacts, with the database (through the sync program).</summary>
        void SyncCalendar();

        void SyncContacts();
    }
}
