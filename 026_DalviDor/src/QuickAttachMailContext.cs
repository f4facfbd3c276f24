using System;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.UI.ViewModels;

namespace DalviDor
{
    /// <summary>
    /// One e-mail of a quick attach: its data, its label, the contacts its addresses matched and what was done for it
    /// </summary>
    public class QuickAttachMailContext
    {
        public QuickAttachMailContext(MailItemData mailItemData, string subject, ContactMatchLists contactList, CreateActionList mailActions)
        {
            MailItemData = mailItemData;
            Subject = subject;
            ContactList = contactList;
            MailActions = mailActions;
        }

        /// <summary>
        /// Pairs the e-mail with its section of the attach results dialog
        /// </summary>
        public string Id { get; } = Guid.NewGuid().ToString();

        public MailItemData MailItemData { get; }

        public string Subject { get; }

        public ContactMatchLists ContactList { get; }

        public CreateActionList MailActions { get; }
    }
}
