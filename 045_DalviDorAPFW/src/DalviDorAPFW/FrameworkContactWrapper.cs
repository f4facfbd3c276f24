/*
 * Adapts a service-side OutlookContact to IContact so that the add-in interfaces can use contacts
 * returned by the web service, exposing only the contact ID.
 */
using System;

using APFWOutlookServiceClient.OutlookHistoryService;

using Act.Outlook.Service.Interfaces;

namespace DalviDorAPFW
{
    internal class FrameworkContactWrapper : IContact
    { 
        private OutlookContact contact;

        internal FrameworkContactWrapper(OutlookContact contact)
        {
            this.contact = contact;
        }

        #region IContact Members

        public Guid ID
        {
            get { return contact.ID; }
        }

        #endregion

        /// <summary>
        /// Returns null rather than an empty array for null or empty input, and GetAttachContacts
        /// passes that null straight on. Otherwise it wraps the elements one to one, in order.
        /// </summary>
        public static IContact[] CreateWrappedContactArray(OutlookContact[] sourceContacts)
        {
            if (sourceContacts == null || sourceContacts.Length.Equals(0))
                return null;
            IContact[] wrappedContactsArray = new IContact[sourceContacts.Length];
            for (int i = 0; i < sourceContacts.Length; i++)
            {
                wrappedContactsArray[i] = new FrameworkContactWrapper(sourceContacts[i]);
            }
            return wrappedContactsArray;
        }
    }
}
