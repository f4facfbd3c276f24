using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

using Act.Framework.Preferences.Enums;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;
using APFWOutlookServiceClient;

using Exception = System.Exception;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>
    /// The Outlook add-in as Office starts it (IDTExtensibility2), shared by the add-in's flavours: a flavour gives its
    /// services (IACTAddinActionHandler, IACTAddinResources, the configuration, the history XML writer, logging). It
    /// checks the add-in's version at start-up, and its ribbon tab records the selected e-mails as history (attached to
    /// contacts the user picks, or quick-attached to the contacts their addresses match), creates contacts for their
    /// senders, creates an activity from one, syncs Outlook with the database, and opens the options page and the
    /// default-database dialog. It records sent and received mail on its own as the history options say. A web flavour
    /// records each e-mail through the history service; another raises InjectHistory to record it itself.
    /// </summary>
    [ComVisible(true)]
    public class Connect : IDTExtensibility2, IRibbonExtensibility
    {
        private const string OptionsId = "Options";
        private const string DatabaseId = "DefaultDatabase";

        private readonly IServiceProvider serviceProvider;
        private readonly string progId;
        private readonly bool recordThroughWebService;
        private Microsoft.Office.Interop.Outlook.Application application;
        private Items sentItems;
        private Type connectorType;
        private IRibbonUI ribbon;
        private bool upToDate = true;
        private int selectedEmailsLeft = -1;

        public Connect(IServiceProvider serviceProvider, string progId, bool recordThroughWebService)
        {
            this.serviceProvider = serviceProvider;
            this.progId = progId;
            this.recordThroughWebService = recordThroughWebService;
        }

        /// <summary>Raised for each e-mail to record when the add-in does not record through the history service.</summary>
        public event InjectHistoryEventHandler InjectHistory;

        #region COM registration

        /// <summary>Registers the add-in with Outlook for the current user, loaded at start-up.</summary>
        protected static void COMHelper_Register(Type type, string progId, string name, string description)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Outlook\Addins\" + progId))
            {
                key.SetValue("FriendlyName", name ?? progId);
                key.SetValue("Description", description ?? string.Empty);
                key.SetValue("LoadBehavior", 3);
            }
        }

        protected static void COMHelper_Unregister(Type type, string progId)
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\Outlook\Addins\" + progId, false);
        }

        #endregion

        #region IDTExtensibility2

        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            application = (Microsoft.Office.Interop.Outlook.Application)Application;
            AppTraceLogger.LogMessage("OnConnection " + progId);
            Handler.SetLocalizedCulture();
            // The default-database dialog is the connector's of the add-in that loaded the core: a VSTO add-in hands
            // itself on; a COM add-in is this flavour.
            connectorType = ConnectorType((AddInInst as Microsoft.Office.Tools.Outlook.OutlookAddInBase)?.GetType().Assembly ?? GetType().Assembly);
            // Automatic history, where Outlook reports the mail (as 026 hooks it): moved to Sent Items once sent, and arrived.
            sentItems = application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items;
            sentItems.ItemAdd += item => RecordAutomatically(item as MailItem, false);
            application.NewMailEx += ids => Array.ForEach(ids.Split(','), id => RecordAutomatically(application.Session.GetItemFromID(id) as MailItem, true));
        }

        public void OnStartupComplete(ref Array custom)
        {
            try
            {
                upToDate = Handler.IsAddinUpToDate(null);
            }
            catch (Exception e)
            {
                Logger.LogException(e, false);
            }
            AppTraceLogger.LogMessage(upToDate ? "The add-in's version is served." : "The add-in must be updated: its buttons are off.", upToDate ? LogLevel.INFO : LogLevel.ERROR);
            ribbon?.Invalidate();
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            Handler.AddinCleanup();
            application = null;
            AppTraceLogger.LogMessage("OnDisconnection " + progId);
        }

        #endregion

        #region Ribbon

        public string GetCustomUI(string RibbonID)
        {
            if (RibbonID != "Microsoft.Outlook.Explorer")
            {
                return null;
            }
            IACTAddinResources r = Resources;
            XNamespace ui = "http://schemas.microsoft.com/office/2009/07/customui";
            Func<string, string, string, XElement> button = (id, label, tip) => new XElement(ui + "button",
                new XAttribute("id", id), new XAttribute("label", label ?? id), new XAttribute("screentip", tip ?? label ?? id),
                new XAttribute("onAction", "OnButton"), new XAttribute("getEnabled", "GetEnabled"));
            return new XElement(ui + "customUI", new XAttribute("onLoad", "OnRibbonLoad"),
                new XElement(ui + "ribbon", new XElement(ui + "tabs", new XElement(ui + "tab", new XAttribute("id", "ActTab"), new XAttribute("label", r.ACT ?? progId),
                    new XElement(ui + "group", new XAttribute("id", "ActHistory"), new XAttribute("label", r.ACT ?? progId),
                        button(r.AttachToContactTag, r.AttachToContactButtonCaption, r.AttachToContactButtonToolTip),
                        button(r.QuickAttachTag, r.QuickAttachButtonCaption, r.QuickAttachButtonToolTip),
                        button(r.CreateContactTag, r.CreateContactButtonCaption, r.CreateContactButtonToolTip),
                        button(r.CreateActivityTag, r.CreateActivityButtonCaption, r.CreateActivityButtonToolTip),
                        button(OptionsId, r.OptionsPageTitle, r.OptionsPageTitle),
                        connectorType == null ? null : button(DatabaseId, "Default Database", "Default Database"),
                        r.SyncContactsTag == null ? null : button(r.SyncContactsTag, r.SyncContactsButtonCaption, r.SyncContactsButtonToolTip),
                        r.SyncCalendarTag == null ? null : button(r.SyncCalendarTag, r.SyncCalendarButtonCaption, r.SyncCalendarButtonToolTip)))))).ToString();
        }

        public void OnRibbonLoad(IRibbonUI ribbonUI)
        {
            ribbon = ribbonUI;
        }

        /// <summary>The buttons are off when the add-in must be updated.</summary>
        public bool GetEnabled(IRibbonControl control)
        {
            return upToDate;
        }

        public void OnButton(IRibbonControl control)
        {
            IACTAddinResources r = Resources;
            try
            {
                if (control.Id == r.AttachToContactTag) AttachToContacts();
                else if (control.Id == r.QuickAttachTag) QuickAttach();
                else if (control.Id == r.CreateContactTag) CreateContacts();
                else if (control.Id == r.CreateActivityTag) CreateActivity();
                else if (control.Id == OptionsId) ShowOptions();
                else if (control.Id == DatabaseId) ShowDefaultDatabase();
                else if (control.Id == r.SyncContactsTag) Handler.SyncContacts();
                else if (control.Id == r.SyncCalendarTag) Handler.SyncCalendar();
            }
            catch (Exception e)
            {
                Logger.LogException(e, true);
            }
        }

        #endregion

        #region Buttons

        /// <summary>Records the selected e-mails as history for the contacts the user picks for their senders.</summary>
        private void AttachToContacts()
        {
            List<MailItem> mails = SelectedMails();
            if (mails.Count == 0)
            {
                return;
            }
            bool isPrivate = false;
            IDatabaseInfo database = Handler.DefaultDatabase;
            IContact[] contacts = Handler.GetAttachContacts(serviceProvider, null, Senders(mails), ref isPrivate, ref database);
            if (contacts == null)
            {
                AppTraceLogger.LogMessage(Resources.NoContactsNotification);
                return;
            }
            foreach (MailItem mail in mails)
            {
                AddItemToQueue(mail, OutlookHistoryType.Attach, contacts, isPrivate, AttachFormat, database ?? Handler.DefaultDatabase, true, false, false);
            }
        }

        /// <summary>Records the selected e-mails as history for the contacts their addresses match (as the options say).</summary>
        private void QuickAttach()
        {
            var storage = new ApplicationStorage(Logger);
            bool createContacts;
            bool.TryParse(storage.GetValue(ApplicationStorage.AttachCreateContacts), out createContacts);
            List<MailItem> mails = SelectedMails();
            try
            {
                for (int i = 0; i < mails.Count; i++)
                {
                    // How many selected e-mails follow this one (0: the last), so a flavour that records them can sum them up.
                    selectedEmailsLeft = mails.Count - 1 - i;
                    AddItemToQueue(mails[i], OutlookHistoryType.QuickAttach, null, false, AttachFormat, Handler.DefaultDatabase, true, true, createContacts);
                }
            }
            finally
            {
                selectedEmailsLeft = -1;
            }
        }

        /// <summary>Creates contacts for the senders of the selected e-mails: one in the new-contact dialog, several at once.</summary>
        private void CreateContacts()
        {
            List<RecipientInfo> senders = Senders(SelectedMails());
            if (senders.Count == 1)
            {
                Handler.DisplayNewContactDialog(null, senders[0]);
            }
            else if (senders.Count > 1)
            {
                IDatabaseInfo database = Handler.DefaultDatabase;
                var chosen = new List<RecipientInfo>();
                if (Handler.SelectContactsToCreate(null, senders, ref database, ref chosen))
                {
                    Handler.CreateMultipleContacts(null, chosen, database);
                }
            }
        }

        /// <summary>Creates an activity from the first selected e-mail, with its sender's contacts.</summary>
        private void CreateActivity()
        {
            MailItem mail = SelectedMails().FirstOrDefault();
            if (mail != null)
            {
                Handler.CreateActivity(serviceProvider, null, false, mail.SenderName, mail.SenderEmailAddress, Date(mail), mail.Subject, mail.Body,
                    mail.HTMLBody, !string.IsNullOrEmpty(mail.HTMLBody));
            }
        }

        /// <summary>Opens the flavour's options page (the form class its resources name, made with the add-in's services).</summary>
        private void ShowOptions()
        {
            Type page = GetType().Assembly.GetType(Resources.OptionsPageClassName, true);
            using (var form = (Form)Activator.CreateInstance(page, serviceProvider))
            {
                form.Text = Resources.OptionsPageTitle;
                AppTraceLogger.LogMessage("Options: " + form.ShowDialog());
            }
        }

        /// <summary>Opens the default-database dialog of the add-in's connector.</summary>
        private void ShowDefaultDatabase()
        {
            var connector = (IConnector)Activator.CreateInstance(connectorType);
            AppTraceLogger.LogMessage("Default database: " + (connector.ShowAddressBook(null) ? "changed" : "kept") + " (" + connectorType.FullName + ")");
        }

        /// <summary>The IConnector class of the add-in's assembly, or null (types the runtime cannot load are passed over).</summary>
        private static Type ConnectorType(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            return types.FirstOrDefault(t => t != null && typeof(IConnector).IsAssignableFrom(t) && !t.IsAbstract);
        }

        /// <summary>
        /// Records a mail sent (not to the sender only) or received (to the sender only, unless another received contact
        /// choice is saved) as the history options say: what its history holds, or None. Not saved: sent mail with its
        /// message, received mail not at all.
        /// </summary>
        private void RecordAutomatically(MailItem mail, bool received)
        {
            var storage = new ApplicationStorage(Logger);
            EmailHistoryFormatOptions option;
            Enum.TryParse(storage.GetValue(received ? ApplicationStorage.ReceivedHistoryOption : ApplicationStorage.SentHistoryOption) ?? (received ? "None" : "SubjectAndMessage"), out option);
            if (mail == null || option == EmailHistoryFormatOptions.None)
            {
                return;
            }
            bool toSender = received && (storage.GetValue(ApplicationStorage.ReceivedContactType) ?? "From") == "From";
            try
            {
                AddItemToQueue(mail, OutlookHistoryType.Attach, null, false, Format(option), Handler.DefaultDatabase, toSender, false, false);
            }
            catch (Exception e)
            {
                Logger.LogException(e, false);
            }
        }

        #endregion

        /// <summary>
        /// Records one e-mail as history in the database: for the contacts given, or (quick attach) for those its
        /// addresses match, creating missing ones when asked. A web flavour sends it to the history service now;
        /// another gets it through InjectHistory.
        /// </summary>
        public void AddItemToQueue(MailItem mailItem, OutlookHistoryType historyType, IContact[] attachContacts, bool bHistoryPrivate,
            HistoryFormatOptions nFormatOption, IDatabaseInfo dbItem, bool bRecordToSender, bool bIsQuickAttach, bool createMissingContacts)
        {
            var configuration = serviceProvider.GetService(typeof(IConfigurationService)) as IConfigurationService;
            var storage = new ApplicationStorage(Logger);
            var history = new EmailHistoryInfo
            {
                HistoryType = historyType,
                HistoryFormatOptions = nFormatOption,
                RecordToSenderAddress = bRecordToSender,
                ExcludeMyRecord_QuickAttach = configuration != null && configuration.ExcludeMyRecordOption_QuickAttach,
                ExcludeMyRecord_AutoAttach = configuration != null && configuration.ExcludeMyRecordOption_AutoAttach,
                CreateMissingContacts = createMissingContacts,
                HistoryPrivateOption = bHistoryPrivate,
                RecordToEmailAddresses = attachContacts == null && !bIsQuickAttach,
                QuickAttachContactType = bIsQuickAttach ? QuickAttachType(storage.GetValue(ApplicationStorage.AttachContactType)) : QuickAttachContactType.NoQuickAttach,
                Contacts = (attachContacts ?? new IContact[0]).Select(c => c.ID).ToList()
            };
            if (history.HistoryFormatOptions == HistoryFormatOptions.EmailAsAttachment && !Handler.AllowEmailAttachments)
            {
                history.HistoryFormatOptions = HistoryFormatOptions.DateTimeSubjectMessage;
            }
            if (history.HistoryFormatOptions == HistoryFormatOptions.EmailAsAttachment)
            {
                history.MessageFileLocation = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".msg");
                mailItem.SaveAs(history.MessageFileLocation, OlSaveAsType.olMSG);
            }
            using (history)
            {
                RecipientInfo sender = new RecipientInfo(mailItem.SenderEmailAddress, mailItem.SenderName);
                List<RecipientInfo> to = Recipients(mailItem, OlMailRecipientType.olTo), cc = Recipients(mailItem, OlMailRecipientType.olCC);
                if (recordThroughWebService)
                {
                    var writer = (IHistoryXMLWriterService)serviceProvider.GetService(typeof(IHistoryXMLWriterService));
                    string result = new OutlookHelper().RecordHistory(dbItem, writer.WriteHistoryXml(history, dbItem),
                        (bRecordToSender ? new[] { sender } : new[] { sender }.Concat(to).Concat(cc)).Select(r => r.EmailAddress).ToArray(), Date(mailItem), mailItem.Subject,
                        history.HistoryFormatOptions == HistoryFormatOptions.DateTimeSubjectMessage ? mailItem.Body : string.Empty,
                        new[] { sender }, to.ToArray(), cc.ToArray(), history.MessageFileLocation);
                    Guid id;
                    if (!Guid.TryParse(result, out id))
                    {
                        throw new InvalidOperationException(result);
                    }
                    AppTraceLogger.LogMessage("History " + id + " recorded for '" + mailItem.Subject + "'");
                    return;
                }
                var args = new InjectHistoryEventArgs();
                args.HistoryBag["MessageFile"] = history.MessageFileLocation ?? string.Empty;
                args.HistoryBag["DatabaseHost"] = dbItem.Host;
                args.HistoryBag["DatabaseName"] = dbItem.Database;
                args.HistoryBag["User"] = dbItem.UserName;
                args.HistoryBag["Password"] = dbItem.Password;
                args.HistoryBag["HistoryFormatOption"] = (int)history.HistoryFormatOptions;
                args.HistoryBag["HistoryType"] = historyType;
                args.HistoryBag["HistoryPrivate"] = bHistoryPrivate;
                args.HistoryBag["Regarding"] = mailItem.Subject;
                args.HistoryBag["Details"] = mailItem.Body;
                args.HistoryBag["RecordToSender"] = bRecordToSender;
                args.HistoryBag["ExcludeMyRecordAA"] = history.ExcludeMyRecord_AutoAttach;
                args.HistoryBag["ExcludeMyRecordQA"] = history.ExcludeMyRecord_QuickAttach;
                args.HistoryBag["CreateMissingContacts"] = createMissingContacts;
                args.HistoryBag["QuickAttach"] = bIsQuickAttach ? (object)(int)AttachContactType(storage) : null;
                args.HistoryBag["SelectedEmailCount"] = selectedEmailsLeft;
                args.HistoryBag["DisplayDate"] = Date(mailItem);
                args.HistoryBag["EndDate"] = Date(mailItem);
                args.HistoryBag["Sender"] = sender.EmailAddress;
                args.HistoryBag["RecipientEmailAddresses"] = to.Concat(cc).Select(r => r.EmailAddress).ToList();
                args.HistoryBag["AttachContacts"] = history.Contacts;
                args.HistoryBag["NotifyOfUnmatched"] = configuration != null && configuration.HistoryNotifyOfUnmatchedContacts;
                InjectHistory?.Invoke(args);
            }
        }

        #region Helpers

        private IACTAddinActionHandler Handler => (IACTAddinActionHandler)serviceProvider.GetService(typeof(IACTAddinActionHandler));

        private IACTAddinResources Resources => (IACTAddinResources)serviceProvider.GetService(typeof(IACTAddinResources));

        private IACTExceptionLogger Logger => new ACTExceptionLogger(serviceProvider);

        /// <summary>The attach options' history format (subject and message unless the user chose otherwise).</summary>
        private HistoryFormatOptions AttachFormat
        {
            get
            {
                EmailHistoryFormatOptions option;
                Enum.TryParse(new ApplicationStorage(Logger).GetValue(ApplicationStorage.AttachHistoryOption), out option);
                return Format(option);
            }
        }

        private static HistoryFormatOptions Format(EmailHistoryFormatOptions option)
        {
            return option == EmailHistoryFormatOptions.SubjectOnly ? HistoryFormatOptions.DateTimeSubject
                : option == EmailHistoryFormatOptions.AttachEmail ? HistoryFormatOptions.EmailAsAttachment
                : HistoryFormatOptions.DateTimeSubjectMessage;
        }

        /// <summary>The attach options' contact choice (the sender unless chosen otherwise).</summary>
        private static EmailHistoryContactType AttachContactType(ApplicationStorage storage)
        {
            EmailHistoryContactType type;
            Enum.TryParse(storage.GetValue(ApplicationStorage.AttachContactType), out type);
            return type;
        }

        /// <summary>The addresses a quick attach records to, from the attach options' contact choice (the sender unless chosen otherwise).</summary>
        private static QuickAttachContactType QuickAttachType(string option)
        {
            EmailHistoryContactType type;
            Enum.TryParse(option, out type);
            switch (type)
            {
                case EmailHistoryContactType.FromTo: return QuickAttachContactType.ToAndSender;
                case EmailHistoryContactType.FromCC: return QuickAttachContactType.CcAndSender;
                case EmailHistoryContactType.AllContacts:
                case EmailHistoryContactType.SenderAndRecipients:
                case EmailHistoryContactType.RecipientsOnly: return QuickAttachContactType.ToAndCcAndSender;
                default: return QuickAttachContactType.SenderOnly;
            }
        }

        private List<MailItem> SelectedMails()
        {
            Explorer explorer = application?.ActiveExplorer();
            return explorer == null ? new List<MailItem>() : explorer.Selection.OfType<MailItem>().ToList();
        }

        private static List<RecipientInfo> Senders(List<MailItem> mails)
        {
            return mails.GroupBy(m => m.SenderEmailAddress, StringComparer.OrdinalIgnoreCase)
                .Select(g => new RecipientInfo(g.Key, g.First().SenderName)).ToList();
        }

        private static List<RecipientInfo> Recipients(MailItem mail, OlMailRecipientType type)
        {
            return mail.Recipients.Cast<Recipient>().Where(r => r.Type == (int)type).Select(r => new RecipientInfo(r.Address, r.Name)).ToList();
        }

        /// <summary>When the e-mail was sent (received mail) or made (mail not sent yet).</summary>
        private static DateTime Date(MailItem mail)
        {
            return mail.Sent ? mail.SentOn : mail.CreationTime;
        }

        #endregion
    }
}
