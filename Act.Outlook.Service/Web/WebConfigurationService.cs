using System;
using System.Collections.Generic;
using System.Linq;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;

namespace Act.Outlook.Service.Web
{
    /// <summary>The web add-in's settings: the default database among the address book's entries, and the history options.</summary>
    public class WebConfigurationService : IConfigurationService, IConfigDebug
    {
        private readonly IServiceProvider serviceProvider;

        public WebConfigurationService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler DefaultDatabaseChanged;

        private IWebOutlookAddressBookService AddressBook =>
            serviceProvider?.GetService(typeof(IOutlookAddressBookService)) as IWebOutlookAddressBookService ?? new WebOutlookAddressBookService(serviceProvider);

        /// <summary>The entry marked default, else the first; with no entries it throws ConfigurationServiceNoAddressBooksException.</summary>
        public IDatabaseInfo Database
        {
            get
            {
                List<IDatabaseInfo> entries = AddressBook.AddressBooks;
                if (entries.Count == 0) throw new ConfigurationServiceNoAddressBooksException();
                return entries.FirstOrDefault(e => e.DefaultDatabase) ?? entries[0];
            }
            set
            {
                IWebOutlookAddressBookService addressBook = AddressBook;
                List<IDatabaseInfo> entries = addressBook.AddressBooks;
                var chosen = value as WebDatabaseInfo;
                for (int i = 0; i < entries.Count; i++)
                {
                    var entry = (WebDatabaseInfo)entries[i];
                    bool isDefault = entry.Equals(chosen);
                    if (isDefault && chosen.Password != entry.Password) entry.Password = chosen.Password;
                    if (entry.DefaultDatabase == isDefault && !isDefault) continue;
                    entry.DefaultDatabase = isDefault;
                    addressBook.SaveAddressBook(i, entry);
                }
                DefaultDatabaseChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool HistoryNotifyOfUnmatchedContacts
        {
            get { return WebSettings.GetFlag("notifyUnmatched"); }
            set { WebSettings.SetFlag("notifyUnmatched", value); }
        }

        public bool ExcludeMyRecordOption_AutoAttach
        {
            get { return WebSettings.GetFlag("excludeMyRecordAutoAttach"); }
            set { WebSettings.SetFlag("excludeMyRecordAutoAttach", value); }
        }

        public bool ExcludeMyRecordOption_QuickAttach
        {
            get { return WebSettings.GetFlag("excludeMyRecordQuickAttach"); }
            set { WebSettings.SetFlag("excludeMyRecordQuickAttach", value); }
        }

        public bool IsDebug => WebSettings.GetFlag("debug");

        public void Dispose()
        {
        }
    }
}
