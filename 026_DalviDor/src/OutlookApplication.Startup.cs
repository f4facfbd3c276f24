using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Act.Outlook.API;
using Act.Outlook.API.Services.Integration;

namespace DalviDor
{
    /// <summary>
    /// Where OutlookApplication joins Outlook: the windows and application events it follows from the start, and the
    /// folders it watches once the user has logged on to MAPI.
    /// </summary>
    public partial class OutlookApplication
    {
        /// <summary>
        /// The Items collections whose events are hooked; kept so that they stay alive while hooked.
        /// </summary>
        private readonly List<Items> _watchedItems = new List<Items>();

        public OutlookApplication(Microsoft.Office.Interop.Outlook.Application application)
        {
            m_Application = application;
            m_Session = application.Session;
            m_Explorers = application.Explorers;
            m_Inspectors = application.Inspectors;
            m_ExplorerWindows = new List<OutlookExplorer>();
            m_InspectorWindows = new List<OutlookInspector>();

            m_Explorers.NewExplorer += OutlookApplication_NewExplorer;
            m_Inspectors.NewInspector += OutlookApplication_NewInspector;
            var events = (ApplicationEvents_11_Event)application;
            events.MAPILogonComplete += OutlookApplication_MAPILogonComplete;
            events.NewMailEx += OutlookApplication_NewMailEx;
            events.Quit += OutlookApplication_Quit;

            var eventService = ServiceContainer.Current.Get<IOutLookEventService>();
            eventService.RefreshCurrentView += OutLookEventService_RefreshCurrentView;
            eventService.OnToggleSidebar += OutLookEventService_OnToggleSidebar;
            eventService.OnEmailCreate += OutlookApplication_OnEmailCreate;
            eventService.OnGetEmailTemplateCreate += OutlookApplication_OnGetEmailTemplateCreate;

            // Outlook raises NewExplorer only for windows opened later; the main window is open already.
            foreach (Explorer explorer in m_Explorers)
                OutlookApplication_NewExplorer(explorer);
        }

        /// <summary>
        /// The user's mail accounts, read when the folders are hooked
        /// </summary>
        internal List<EmailAccount> EmailAccounts { get; private set; } = new List<EmailAccount>();

        /// <summary>
        /// Hooks each account's Sent Items (automatic history of sent mail), Inbox and Calendar (received mail,
        /// appointments that may become activities), and the main window's selection (the sidebar's item).
        /// </summary>
        private void HookEvents()
        {
            EmailAccounts = m_Session.Accounts.Cast<Account>().Select(a => new EmailAccount(a)).ToList();
            foreach (var account in EmailAccounts)
            {
                Store store = account.Account.DeliveryStore;
                Watch(store.GetDefaultFolder(OlDefaultFolders.olFolderSentMail)).ItemAdd += SentItems_Add;
                Watch(store.GetDefaultFolder(OlDefaultFolders.olFolderInbox)).ItemAdd += OutlookItems_ItemAdd;
                Watch(store.GetDefaultFolder(OlDefaultFolders.olFolderCalendar)).ItemAdd += OutlookItems_ItemAdd;
            }

            if (ActiveExplorer != null)
                ActiveExplorer.SelectionChange += ActiveExplorer_selectionChange;
        }

        private Items Watch(MAPIFolder folder)
        {
            var items = folder.Items;
            _watchedItems.Add(items);
            return items;
        }
    }
}
