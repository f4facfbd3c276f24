using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Web.Services2.Dime;

using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Web;
using Act.Security.Cryptography;

using APFWOutlookServiceClient.Dialogs;
using APFWOutlookServiceClient.OutlookHistoryService;

namespace APFWOutlookServiceClient
{
    /// <summary>
    /// The Outlook add-in's calls to the history service (APFWHistoryService.asmx at a database's Url), and the dialogs
    /// that go with them. Each call sends the database's log-on as the encrypted info string the service reads
    /// (host|database|user|encrypted password|default); one session (cookie) is kept per server.
    /// </summary>
    public class OutlookHelper
    {
        public const string ServicePage = "APFWHistoryService.asmx";

        /// <summary>The size of the DIME records a message file is sent in; each is encrypted on its own, as the service decrypts it.</summary>
        private const int ChunkSize = 8192;

        private static readonly CookieContainer Cookies = new CookieContainer();

        /// <summary>Raised (on the thread that asked, when it has a message loop) when GetPreferencesAsync's answer comes.</summary>
        public event Action<GetPreferencesCompletedEventArgs> GetPreferencesCompleted;

        /// <summary>Asks the service whether this client's version is still served.</summary>
        public VersionCheckResult CheckForUpdate(string url)
        {
            switch (Service(url).CheckVersion(typeof(OutlookHelper).Assembly.GetName().Version.ToString()))
            {
                case ServiceVersionCheckResult.InvalidUpdateRequired:
                    return VersionCheckResult.updateRequired;
                case ServiceVersionCheckResult.ValidUpdateExists:
                    return VersionCheckResult.updateOptional;
                default:
                    return VersionCheckResult.upToDate;
            }
        }

        /// <summary>
        /// Lets the user pick the contacts to attach an e-mail to, starting from those the senders match in the chosen
        /// database (the address book given, else the configured one). Null when the user cancels.
        /// </summary>
        public OutlookContact[] GetContacts(IWin32Window parent, WebDatabaseInfo database, OutlookContact[] senders, ref WebABDatabaseItem addressBook, ref bool isPrivate)
        {
            using (var dialog = new AttachContactsDialog(this, (WebDatabaseInfo)addressBook ?? database, senders, isPrivate))
            {
                if (dialog.ShowDialog(parent) != DialogResult.OK)
                {
                    return null;
                }
                addressBook = dialog.AddressBook;
                isPrivate = dialog.IsPrivate;
                return dialog.SelectedContacts;
            }
        }

        /// <summary>The contacts with that e-mail address; with none and useMyRecord, the user's own record.</summary>
        public OutlookContact[] GetContactsByEmail(string emailAddress, IDatabaseInfo database, bool useMyRecord)
        {
            return Service(database).GetContactsByEmail(emailAddress, useMyRecord, DatabaseInfoString(database));
        }

        /// <summary>Lets the user schedule an activity from an e-mail for the contacts, and schedules it.</summary>
        public void CreateActivity(IWin32Window parent, RecipientInfo address, IDatabaseInfo database, Guid[] contacts, string creationTime, string subject, string body)
        {
            using (var dialog = new CreateActivityDialog(this, address, database, contacts, DateTime.Parse(creationTime), subject, body))
            {
                dialog.ShowDialog(parent);
            }
        }

        public void GetPreferencesAsync(string[] ids, WebDatabaseInfo database)
        {
            APFWHistoryService service = Service(database);
            service.GetPreferencesCompleted += (sender, e) => GetPreferencesCompleted?.Invoke(e);
            service.GetPreferencesAsync(ids, DatabaseInfoString(database));
        }

        /// <summary>
        /// Records an e-mail as history (the history XML says how and to whom); the message file, if any, goes as an
        /// encrypted DIME attachment. Returns the new history's ID, or the service's error.
        /// </summary>
        public string RecordHistory(IDatabaseInfo database, string historyXml, string[] addresses, DateTime sent, string subject, string body,
            RecipientInfo[] from, RecipientInfo[] to, RecipientInfo[] cc, string messageFile)
        {
            Security security = Cipher();
            APFWHistoryService service = Service(database);
            if (messageFile != null)
            {
                byte[] message = File.ReadAllBytes(messageFile);
                var encrypted = new MemoryStream();
                for (int offset = 0; offset < message.Length; offset += ChunkSize)
                {
                    byte[] chunk = security.EncryptToBytes(message.Skip(offset).Take(ChunkSize).ToArray(), false);
                    encrypted.Write(chunk, 0, chunk.Length);
                }
                encrypted.Position = 0;
                service.RequestSoapContext.Attachments.Add(new DimeAttachment("application/vnd.ms-outlook", TypeFormat.MediaType, encrypted) { ChunkSize = ChunkSize });
            }
            return service.ProcessOutlookHistory(security.Encrypt(historyXml), security.Encrypt(string.Join("|", addresses)), sent,
                security.Encrypt(subject ?? string.Empty), security.Encrypt(body ?? string.Empty), DatabaseInfoString(database),
                Recipients(from), Recipients(to), Recipients(cc));
        }

        internal Guid CreateContact(IDatabaseInfo database, ref CreateContactRequest request)
        {
            return Service(database).CreateContact(ref request, DatabaseInfoString(database));
        }

        internal bool TestLogOn(IDatabaseInfo database, out string error)
        {
            error = string.Empty;
            return Service(database).TestLogOn(ref error, DatabaseInfoString(database));
        }

        internal OutlookContact[] QueryContaining(IDatabaseInfo database, string search)
        {
            var request = new ContactsRequest { SearchString = search };
            Service(database).QueryContaining(ref request, DatabaseInfoString(database));
            return request.Contacts ?? new OutlookContact[0];
        }

        /// <summary>The contacts the given names and addresses match; the service's error is thrown.</summary>
        internal OutlookContact[] GetSelectedContacts(IDatabaseInfo database, OutlookContact[] contacts)
        {
            var request = new ContactsRequest();
            string error = Service(database).GetSelectedContacts(ref request, contacts, DatabaseInfoString(database));
            if (!string.IsNullOrEmpty(error))
            {
                throw new InvalidOperationException(error);
            }
            return request.Contacts ?? new OutlookContact[0];
        }

        internal string[] GetActivityTypes(IDatabaseInfo database)
        {
            return Service(database).GetActivityTypes(DatabaseInfoString(database));
        }

        internal string CreateActivity(IDatabaseInfo database, Guid[] contacts, string activityType, DateTime start, string regarding, string details)
        {
            return Service(database).CreateActivity(contacts, activityType, start, start, regarding, details, DatabaseInfoString(database));
        }

        private static OutlookRecipient[] Recipients(RecipientInfo[] list)
        {
            return (list ?? new RecipientInfo[0]).Select(r => new OutlookRecipient { EmailAddress = r.EmailAddress, Name = r.DisplayName }).ToArray();
        }

        private static APFWHistoryService Service(IDatabaseInfo database)
        {
            var web = database as WebDatabaseInfo;
            if (web == null)
            {
                throw new ArgumentException("The database is not a web database.", "database");
            }
            return Service(web.Url);
        }

        private static APFWHistoryService Service(string url)
        {
            return new APFWHistoryService { Url = url.TrimEnd('/') + "/" + ServicePage, CookieContainer = Cookies };
        }

        private static Security Cipher()
        {
            Security security = null;
            DebugHelper.InitDebugSession(ref security);
            return security;
        }

        private static string DatabaseInfoString(IDatabaseInfo database)
        {
            return Cipher().EncryptToString(string.Format("{0}|{1}|{2}|{3}|{4}", database.Host, database.Database, database.UserName, database.Password, database.DefaultDatabase));
        }
    }
}
