namespace Act.Outlook.API.Services.Integration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Act.WebAPI.Contracts;
    using DalviDor;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// What the add-in needs of an Outlook mail (or contact), read from the item when it is made. The message file for
    /// an e-mail attached to a history is saved on first use and deleted on Dispose.
    /// </summary>
    public class MailItemData : IDisposable
    {
        private readonly MailItem _mailItem;
        private string _msgFileName;

        public MailItemData(IOutlookApplication application, MailItem mailItem)
        {
            _mailItem = mailItem;
            Subject = mailItem.Subject ?? string.Empty;
            HTMLBody = mailItem.HTMLBody;
            SentOn = mailItem.SentOn;
            ReceivedTime = mailItem.ReceivedTime;
            Originator = new RecipientInfo(mailItem.SenderEmailAddress ?? string.Empty, mailItem.SenderName);
            foreach (Recipient recipient in mailItem.Recipients)
            {
                var info = new RecipientInfo(recipient.Address ?? string.Empty, recipient.Name);
                if (recipient.Type == (int)OlMailRecipientType.olTo) To.Add(info);
                else if (recipient.Type == (int)OlMailRecipientType.olCC) CC.Add(info);
            }

            // The folder is compared with the session's Inbox and Sent Items by EntryID.
            string folderId = (mailItem.Parent as MAPIFolder)?.EntryID;
            NameSpace session = application?.Application?.Session;
            if (folderId != null && session != null)
            {
                if (folderId == session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).EntryID) MailItemRootFolder = MailItemRootFolder.Inbox;
                else if (folderId == session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).EntryID) MailItemRootFolder = MailItemRootFolder.Sent;
            }
        }

        public MailItemData(IOutlookApplication application, ContactItem contactItem)
        {
            IsOutlookContact = true;
            ContactDetails = new Contact
            {
                FullName = contactItem.FullName,
                FirstName = contactItem.FirstName,
                LastName = contactItem.LastName,
                Company = contactItem.CompanyName,
                EmailAddress = contactItem.Email1Address,
                BusinessPhone = contactItem.BusinessTelephoneNumber,
            };
            Originator = new RecipientInfo(contactItem.Email1Address ?? string.Empty, contactItem.FullName);
            Subject = string.Empty;
        }

        /// <summary>
        /// Set when the user picked the item to attach, rather than an automatic history
        /// </summary>
        public bool manualAttach;

        public string Subject { get; }

        public string HTMLBody { get; }

        public DateTime SentOn { get; }

        public DateTime ReceivedTime { get; }

        public RecipientInfo Originator { get; }

        public List<RecipientInfo> To { get; } = new List<RecipientInfo>();

        public List<RecipientInfo> CC { get; } = new List<RecipientInfo>();

        /// <summary>
        /// Gets a new list of the To and CC recipients, which callers may change
        /// </summary>
        public List<RecipientInfo> All => To.Concat(CC).ToList();

        public MailItemRootFolder MailItemRootFolder { get; }

        public bool IsOutlookContact { get; }

        /// <summary>
        /// Gets the Outlook contact's details; null for a mail
        /// </summary>
        public Contact ContactDetails { get; }

        /// <summary>
        /// Gets the file the message is saved to as an Outlook message (.msg)
        /// </summary>
        public string MSGFileName
        {
            get
            {
                if (_msgFileName == null && _mailItem != null)
                {
                    var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".msg");
                    _mailItem.SaveAs(fileName, OlSaveAsType.olMSG);
                    _msgFileName = fileName;
                }

                return _msgFileName;
            }
        }

        /// <summary>
        /// A new contact from the Outlook contact, or from the mail's sender (the display name split at its last space)
        /// </summary>
        public Contact CreateContactFromData()
        {
            if (IsOutlookContact)
                return ContactDetails;

            var name = Originator.DisplayName ?? string.Empty;
            var space = name.Trim().LastIndexOf(' ');
            return new Contact
            {
                FullName = name,
                FirstName = space < 0 ? name : name.Substring(0, space),
                LastName = space < 0 ? string.Empty : name.Substring(space + 1),
                EmailAddress = Originator.EmailAddress,
            };
        }

        /// <summary>
        /// Outlook gives some times in UTC: those are turned to local time, others are kept
        /// </summary>
        public static DateTime GetDateValue(DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? value.ToLocalTime() : value;
        }

        public void Dispose()
        {
            if (_msgFileName != null && File.Exists(_msgFileName))
                File.Delete(_msgFileName);
            _msgFileName = null;
        }
    }
}
