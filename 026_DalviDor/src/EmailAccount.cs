using System;
using System.Runtime.InteropServices;
using Act.Outlook.API;
using Microsoft.Office.Interop.Outlook;

namespace DalviDor
{
    /// <summary>
    /// One of the user's Outlook mail accounts: its address, its store and outbox, and whether it is an Exchange account.
    /// </summary>
    internal class EmailAccount
    {
        public EmailAccount(Account account)
        {
            Account = account;
            ActiveEmail = account.SmtpAddress;
            StoreId = account.DeliveryStore.StoreID;
            OutboxFolderId = account.DeliveryStore.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).EntryID;
            IsExchange = account.AccountType == OlAccountType.olExchange;
        }

        public Account Account { get; private set; }

        public string ActiveEmail { get; }

        public string StoreId { get; }

        public string OutboxFolderId { get; }

        public bool IsExchange { get; }

        /// <summary>
        /// Whether an e-mail domain is the account's own (case ignored)
        /// </summary>
        public bool DoesDomainMatch(string domain)
        {
            return !string.IsNullOrEmpty(domain) && string.Equals(Utility.GetDomainFromEmail(ActiveEmail), domain, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Releases the account's COM object
        /// </summary>
        public void Release()
        {
            if (Account != null)
                Marshal.ReleaseComObject(Account);
            Account = null;
        }
    }
}
