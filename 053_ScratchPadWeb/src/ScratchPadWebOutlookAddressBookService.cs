/*
 * Keeps a single web database entry for the scratch pad, loaded lazily from per-user registry
 * values and written back when the configuration dialog saves one. AddressBooks and
 * FirstAddressBook share the cached entry. SaveAddressBook replaces that entry first, so later
 * reads see the new values without rereading the registry.
 */
using System;
using System.Collections.Generic;
using Act.Outlook.Service.Web;
using Act.Outlook.Service.Interfaces;
using Microsoft.Win32;
using Act.Outlook.Service;

namespace ScratchPadWeb
{
    class ScratchPadWebOutlookAddressBookService : IWebOutlookAddressBookService
    {
        internal const string LITTLEBUDDY_REGKEY = @"HKEY_CURRENT_USER\Software\ACT\APFWScratchpad";
        private IDatabaseInfo database = null;

        internal ScratchPadWebOutlookAddressBookService() { }

        /// <summary>
        /// The first read builds the entry from six registry values, using a value's default when
        /// that value is absent. If the whole key is absent, Registry.GetValue returns null and
        /// Convert.ToString turns that into an empty string, so VirtualName becomes empty rather
        /// than APFW.
        /// </summary>
        private IDatabaseInfo MyDatabase
        {
            get
            {
                if (database == null)
                {
                    string virtualFolderName = Convert.ToString(Registry.GetValue(LITTLEBUDDY_REGKEY, "VirtualName", "APFW"));
                    string webServiceURL = Convert.ToString(Registry.GetValue(LITTLEBUDDY_REGKEY, "WebServiceURL", ""));
                    string dbHost = Convert.ToString(Registry.GetValue(LITTLEBUDDY_REGKEY, "DBHost", ""));
                    string dbName = Convert.ToString(Registry.GetValue(LITTLEBUDDY_REGKEY, "Database", ""));
                    string dbUserName = Convert.ToString(Registry.GetValue(LITTLEBUDDY_REGKEY, "Username", ""));
                    string dbPassword = Convert.ToString(Registry.GetValue(LITTLEBUDDY_REGKEY, "Password", ""));
                    database = new WebDatabaseInfo(dbHost, dbName, dbUserName, dbPassword, false, webServiceURL, virtualFolderName);
                }

                return database;
            }
            set { database = value; }
        }
        #region IWebOutlookAddressBookService Members

        /// <summary>
        /// Registry.SetValue creates the key if it does not exist yet, so the first save needs no
        /// setup.
        /// </summary>
        public void SaveAddressBook(int abPosition, WebDatabaseInfo addressBookEntry)
        {
            MyDatabase = addressBookEntry;
            Registry.SetValue(LITTLEBUDDY_REGKEY, "VirtualName", addressBookEntry.VirtualFolderName);
            Registry.SetValue(LITTLEBUDDY_REGKEY, "WebServiceURL", addressBookEntry.Url);
            Registry.SetValue(LITTLEBUDDY_REGKEY, "DBHost", addressBookEntry.Host);
            Registry.SetValue(LITTLEBUDDY_REGKEY, "Database", addressBookEntry.Database);
            Registry.SetValue(LITTLEBUDDY_REGKEY, "Username", addressBookEntry.UserName);
            Registry.SetValue(LITTLEBUDDY_REGKEY, "Password", addressBookEntry.Password);
        }

        public List<IDatabaseInfo> AddressBooks
        {
            get
            {
                // A new one-element list is built on each call, so callers can change it without
                // touching the cached entry.
                List<IDatabaseInfo> addressBooks = new List<IDatabaseInfo>();
                addressBooks.Add(MyDatabase);
                return addressBooks;
            }
        }

        public IDatabaseInfo FirstAddressBook
        {
            get {
                return MyDatabase;
            }
        }

        #endregion

        public void Dispose() { }


    }
}
