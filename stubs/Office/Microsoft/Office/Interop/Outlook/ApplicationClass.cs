// Stand-in for Outlook itself: an in-memory application with one store and one main window; the host calls the public methods below to deliver, queue and select mail and to quit.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public class ApplicationClass : Application
    {
        private readonly NameSpaceObject session;
        private readonly ExplorersObject explorers = new ExplorersObject();
        private readonly InspectorsObject inspectors = new InspectorsObject();

        public ApplicationClass()
            : this("user@example.com")
        {
        }

        public ApplicationClass(string userAddress)
        {
            StoreObject = new StoreObject(this, userAddress);
            session = new NameSpaceObject(this, StoreObject, userAddress);
            explorers.Add(new ExplorerObject(this, DefaultFolder(OlDefaultFolders.olFolderInbox)), false);
        }

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        public event ApplicationEvents_11_NewMailEventHandler NewMail;

        public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;

        public event ApplicationEvents_11_StartupEventHandler Startup;

        public event ApplicationEvents_11_QuitEventHandler Quit;

        public event ApplicationEvents_11_MAPILogonCompleteEventHandler MAPILogonComplete;

        public string Name => "Outlook";

        public string Version => "16.0.0.0";

        public NameSpace Session => session;

        public Explorers Explorers => explorers;

        public Inspectors Inspectors => inspectors;

        internal StoreObject StoreObject { get; }

        public NameSpace GetNamespace(string Type)
        {
            if (Type != "MAPI") throw new COMException("Could not complete the operation. One or more parameter values are not valid.");
            return session;
        }

        public Explorer ActiveExplorer() => explorers.List.LastOrDefault();

        public Inspector ActiveInspector() => inspectors.List.LastOrDefault();

        public object CreateItem(OlItemType ItemType)
        {
            string user = session.CurrentUser.Address;
            switch (ItemType)
            {
                case OlItemType.olMailItem: return new MailItemObject(this, user, user);
                case OlItemType.olAppointmentItem: return new AppointmentItemObject(this, user);
                case OlItemType.olContactItem: return new ContactItemObject(this);
                default: throw new COMException("The item type " + ItemType + " is not kept by this store.");
            }
        }

        public object GetObjectReference(object Item, OlReferenceType ReferenceType)
        {
            return ReferenceType == OlReferenceType.olWeak ? new WeakReference(Item) : Item;
        }

        // Host: the session is up; raises Startup, then MAPILogonComplete.
        public void Start()
        {
            Startup?.Invoke();
            MAPILogonComplete?.Invoke();
        }

        // Host: a mail arrives in the Inbox (ItemAdd), then NewMail and NewMailEx.
        public MailItem ReceiveMail(string from, string to, string subject, string body)
        {
            MailItemObject mail = Compose(from, to, subject, body);
            mail.Sent = true;
            mail.UnRead = true;
            mail.SentOn = mail.ReceivedTime = DateTime.Now;
            DefaultFolder(OlDefaultFolders.olFolderInbox).Put(mail);
            NewMail?.Invoke();
            NewMailEx?.Invoke(mail.EntryID);
            return mail;
        }

        // Host: an unsent mail waits in the Outbox (ItemAdd there).
        public MailItem QueueMail(string from, string to, string subject, string body)
        {
            MailItemObject mail = Compose(from, to, subject, body);
            DefaultFolder(OlDefaultFolders.olFolderOutbox).Put(mail);
            return mail;
        }

        // Host: the user shows the items' folder in the main window and selects them.
        public void Select(params object[] items)
        {
            var explorer = (ExplorerObject)ActiveExplorer();
            if (items.Length > 0 && items[0] is OutlookItem first && first.Folder != null) explorer.CurrentFolder = first.Folder;
            explorer.Select(items);
        }

        // Host: item windows close, then main windows, then Quit is raised.
        public void Exit()
        {
            foreach (InspectorObject i in inspectors.List.ToList()) CloseInspector(i);
            foreach (ExplorerObject e in explorers.List.ToList())
            {
                explorers.List.Remove(e);
                e.Closed();
            }
            Quit?.Invoke();
        }

        public void CloseInspector(Inspector inspector)
        {
            if (inspectors.List.Remove(inspector)) ((InspectorObject)inspector).Closed();
        }

        internal static string NewId() => "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant();

        internal FolderObject DefaultFolder(OlDefaultFolders kind) => StoreObject.Folder(kind);

        internal FolderObject DefaultFolderFor(OlItemType type)
        {
            switch (type)
            {
                case OlItemType.olAppointmentItem: return DefaultFolder(OlDefaultFolders.olFolderCalendar);
                case OlItemType.olContactItem: return DefaultFolder(OlDefaultFolders.olFolderContacts);
                default: return DefaultFolder(OlDefaultFolders.olFolderDrafts);
            }
        }

        // ItemSend may cancel; otherwise the mail passes the Outbox and lands in Sent Items.
        internal void SendMail(MailItemObject mail)
        {
            bool cancel = false;
            ItemSend?.Invoke(mail, ref cancel);
            if (cancel) return;
            FolderObject outbox = DefaultFolder(OlDefaultFolders.olFolderOutbox);
            if (mail.Folder != outbox) mail.Move(outbox);
            outbox.Take(mail);
            mail.Sent = true;
            mail.SentOn = mail.ReceivedTime = DateTime.Now;
            DefaultFolder(OlDefaultFolders.olFolderSentMail).Put(mail);
        }

        internal Inspector InspectorFor(object item) => inspectors.List.FirstOrDefault(i => i.CurrentItem == item) ?? new InspectorObject(this, item);

        internal void OpenInspector(object item)
        {
            if (inspectors.List.Any(i => i.CurrentItem == item)) return;
            inspectors.Add(new InspectorObject(this, item));
        }

        private MailItemObject Compose(string from, string to, string subject, string body)
        {
            var sender = new RecipientObject(from, 0);
            var mail = new MailItemObject(this, sender.Name, sender.Address) { Subject = subject, Body = body, To = to };
            return mail;
        }
    }
}
