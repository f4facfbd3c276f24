using System;
using System.IO;
using System.Xml.Linq;
using Act.Framework;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;

namespace Act.Outlook.Service.Desktop
{
    /// <summary>
    /// The desktop add-in's settings, %APPDATA%/ACT/Outlook/Desktop.xml: the options as attributes of the root and the
    /// CRM database it records to (host, database, user, password (encrypted)) as its Database element.
    /// </summary>
    public class DesktopConfigurationService : IConfigurationService
    {
        public static string FileName => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ACT", "Outlook", "Desktop.xml");

        public event EventHandler DefaultDatabaseChanged;

        /// <summary>The database set up; with none it throws ConfigurationServiceNoAddressBooksException.</summary>
        public IDatabaseInfo Database
        {
            get
            {
                XElement e = Load().Element("Database");
                if (e == null) throw new ConfigurationServiceNoAddressBooksException();
                return new DatabaseInfo((string)e.Attribute("host") ?? "", (string)e.Attribute("database") ?? "", (string)e.Attribute("user") ?? "",
                    (string)e.Attribute("password") ?? "", true);
            }
            set
            {
                XElement settings = Load();
                settings.SetElementValue("Database", null);
                settings.Add(new XElement("Database", new XAttribute("host", value.Host), new XAttribute("database", value.Database),
                    new XAttribute("user", value.UserName), new XAttribute("password", value.Password ?? "")));
                Save(settings);
                DefaultDatabaseChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool HistoryNotifyOfUnmatchedContacts
        {
            get { return GetFlag("notifyUnmatched"); }
            set { SetFlag("notifyUnmatched", value); }
        }

        public bool ExcludeMyRecordOption_AutoAttach
        {
            get { return GetFlag("excludeMyRecordAutoAttach"); }
            set { SetFlag("excludeMyRecordAutoAttach", value); }
        }

        public bool ExcludeMyRecordOption_QuickAttach
        {
            get { return GetFlag("excludeMyRecordQuickAttach"); }
            set { SetFlag("excludeMyRecordQuickAttach", value); }
        }

        /// <summary>Logs on to the database as its user, with the password decrypted.</summary>
        public static ActFramework LogOn(IDatabaseInfo database)
        {
            var framework = new ActFramework();
            framework.LogOn(database.UserName, new EmailInfoHistoryHelper().Decrypt(database.Password), database.Host, database.Database);
            return framework;
        }

        private static XElement Load() => File.Exists(FileName) ? XElement.Load(FileName) : new XElement("OutlookDesktop");

        private static void Save(XElement settings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            settings.Save(FileName);
        }

        private static bool GetFlag(string name) => (bool?)Load().Attribute(name) ?? false;

        private static void SetFlag(string name, bool value)
        {
            XElement settings = Load();
            settings.SetAttributeValue(name, value);
            Save(settings);
        }

        public void Dispose()
        {
        }
    }
}
