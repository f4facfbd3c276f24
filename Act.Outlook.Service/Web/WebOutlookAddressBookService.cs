using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Web
{
    /// <summary>The web databases set up for Outlook, kept in the web settings file.</summary>
    public class WebOutlookAddressBookService : IWebOutlookAddressBookService
    {
        private readonly IServiceProvider serviceProvider;

        public WebOutlookAddressBookService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>The entries as stored, read again on each call.</summary>
        public List<IDatabaseInfo> AddressBooks
        {
            get
            {
                return WebSettings.Load().Elements("AddressBook").Select(e => (IDatabaseInfo)new WebABDatabaseItem(
                    (string)e.Attribute("host") ?? "", (string)e.Attribute("database") ?? "", (string)e.Attribute("user") ?? "",
                    (string)e.Attribute("password") ?? "", (bool?)e.Attribute("default") ?? false, (string)e.Attribute("url") ?? "",
                    (string)e.Attribute("virtualFolder") ?? "", (string)e.Attribute("padFile") ?? "")).ToList();
            }
        }

        /// <summary>Stores the entry at that position (replacing the one there), or adds it when the position is past the end.</summary>
        public void SaveAddressBook(int abPosition, WebDatabaseInfo addressBookEntry)
        {
            XElement settings = WebSettings.Load();
            var entry = new XElement("AddressBook",
                new XAttribute("url", addressBookEntry.Url ?? ""), new XAttribute("virtualFolder", addressBookEntry.VirtualFolderName ?? ""),
                new XAttribute("host", addressBookEntry.Host ?? ""), new XAttribute("database", addressBookEntry.Database ?? ""),
                new XAttribute("user", addressBookEntry.UserName ?? ""), new XAttribute("password", addressBookEntry.Password ?? ""),
                new XAttribute("padFile", (addressBookEntry as WebABDatabaseItem)?.PadFile ?? ""),
                new XAttribute("default", addressBookEntry.DefaultDatabase));
            List<XElement> entries = settings.Elements("AddressBook").ToList();
            if (abPosition >= 0 && abPosition < entries.Count) entries[abPosition].ReplaceWith(entry);
            else settings.Add(entry);
            WebSettings.Save(settings);
        }

        public void Dispose()
        {
        }
    }
}
