/*
 * Queues Outlook mail items as history by forwarding each request to an add-in Connect object that
 * every CustomAction creates for itself. It also exposes a static address book that callers may
 * set, with the configured database used as the fallback.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using APFWOutlookServiceClient;
using Microsoft.Office.Interop.Outlook;

using Act.Outlook.Service;
using Act.Outlook.Service.Web;
using Act.Outlook.Service.Shared;
using Act.Outlook.Service.Interfaces;

namespace DalviDorAPFW
{
    public class CustomAction
    {
        /// <summary>
        /// Static override shared by all instances; null means the configured database is used.
        /// </summary>
        static Act.Outlook.Service.Web.WebABDatabaseItem m_ABDatabaseItem = null;
        


		#region IOutlookAddinAction Members

        /// <summary>
        /// Created with each CustomAction, which runs the Connect constructor and its
        /// service-provider lookup each time.
        /// </summary>
        Connect addActionConnection = new Connect( );

        /*
         * history item pushing
         */
        public void AddItemToQueue(IntPtr namespacePtr,
            MailItem mailItem,
			OutlookHistoryType historyType,
			IContact[] attachContacts,
			bool bHistoryPrivate,
			HistoryFormatOptions nFormatOption,
			IDatabaseInfo dbItem,
			bool bRecordToSender,
            bool bIsQuickAttach,
			bool createMissingContacts)
		{
            // Passes every argument except namespacePtr, in the same order.
            addActionConnection.AddItemToQueue(mailItem, historyType,
            attachContacts,
            bHistoryPrivate,
            nFormatOption,
            dbItem,
            bRecordToSender,
            bIsQuickAttach,
            createMissingContacts);
		}//AddItemToQueue
		#endregion//IOutlookAddinAction Members

        /// <summary>
        /// Returns the value that was set if there is one, and otherwise the configured database
        /// with a direct cast, which throws if that is not a WebABDatabaseItem. Assigning null
        /// restores the fallback.
        /// </summary>
        public static WebABDatabaseItem DatabaseItem
        {
            get
            {
                if (m_ABDatabaseItem != null)
                    return m_ABDatabaseItem;

                return (WebABDatabaseItem)DatabaseControlHelper.ConfiguredDatabase;
            }
            set
            {
                m_ABDatabaseItem = value;
            }
        }

    }
}
