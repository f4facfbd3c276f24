using Act.Outlook.API.Services.Activities;
using Act.Outlook.API.Services.Integration;

using DalviDor;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// List of recipient info
    /// </summary>
    public class RecipientInfoList : IEnumerable<RecipientInfo>
    {
        #region Private member variables

        /// <summary>
        /// String list of contacts
        /// </summary>
        private readonly List<RecipientInfo> _recipientInfos;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RecipientInfoList()
        {
            _recipientInfos = new List<RecipientInfo>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Add email(s) to the target list
        /// </summary>
        /// <param name="mailItemData"></param>
        /// <param name="contactsToBeAttachedType"></param>
        /// <param name="excludeMe"></param>
        public void AddEmailTargets(MailItemData mailItemData, HistoryContactsOption contactsToBeAttachedType, bool excludeMe)
        {
            // Only the four options below add targets. Any other value leaves the list unchanged.
            switch (contactsToBeAttachedType)
            {
                case HistoryContactsOption.From:

                    // A message in Sent was sent by the user, so with excludeMe the sender is
                    // skipped and a notice is shown instead.
                    if (excludeMe && mailItemData.MailItemRootFolder == MailItemRootFolder.Sent)
                    {
                        ServiceContainer.Notifications.ShowNotification("Attach to Contact", Properties.Resources.ActRibbon_SenderExcluded,
                            Corner.BottomRight, ToastType.Info);
                        break;
                    }

                    AddEmail(mailItemData.Originator);
                    break;
                case HistoryContactsOption.To:
                    AddEmails(mailItemData.To);
                    break;
                case HistoryContactsOption.CarbonCopy:
                    AddEmails(mailItemData.CC);
                    break;
                case HistoryContactsOption.All:
                    // Recipients first, then the originator. AddEmail drops duplicates, so an
                    // address in both appears once.
                    AddEmails(mailItemData.All);
                    AddEmail(mailItemData.Originator);
                    break;
            }
        }

        /// <summary>
        /// Remove a target
        /// </summary>
        /// <param name="emailAddress"></param>
        public void RemoveTarget(string emailAddress)
        {
            // Drops every entry with this address, ignoring case.
            this._recipientInfos.RemoveAll(ri => string.Compare(ri.EmailAddress, emailAddress, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Returns boolean indicating if there are any contacts
        /// </summary>
        public bool HasContacts => _recipientInfos.Count > 0;

        /// <summary>
        /// Add a list of recipients
        /// </summary>
        /// <param name="recipients"></param>
        public void AddEmails(IEnumerable<RecipientInfo> recipients)
        {
            foreach (var recipient in recipients)
                AddEmail(recipient);
        }

        /// <summary>
        /// Add a single email as a dictionary name value pair.
        /// </summary>
        /// <param name="recipient"></param>
        public void AddEmail(RecipientInfo recipient)
        {
            // An address already present, ignoring case, is not added again. The first recipient
            // with that address wins and keeps its display name. Each add scans the whole list.
            if (!this.Any(ri => string.Compare(ri.EmailAddress, recipient.EmailAddress, StringComparison.InvariantCultureIgnoreCase) == 0))
                _recipientInfos.Add(recipient);
        }

        #endregion

        #region IEnumerable

        /// <summary>
        /// IEnumerable
        /// </summary>
        /// <returns></returns>
        public IEnumerator<RecipientInfo> GetEnumerator()
        {
            // Enumerates the live list, so adding or removing while a foreach runs throws
            // InvalidOperationException.
            return _recipientInfos.GetEnumerator();
        }

        /// <summary>
        /// IEnumerator base
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _recipientInfos.GetEnumerator();
        }

        #endregion
    }
}
