using System;
using System.IO;
using System.Xml.Linq;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>
    /// The add-in's own settings (the user's history options by preference name, and whether its notices show),
    /// kept in %APPDATA%/ACT/Outlook/ApplicationStorage.xml; Save writes them.
    /// </summary>
    public class ApplicationStorage
    {
        public const string AttachHistoryOption = "Email/ActEmail/HistoryAttachOption";
        public const string AttachContactType = "Email/ActEmail/HistoryAttachContactType";
        public const string AttachCreateContacts = "Email/ActEmail/HistoryAttachCreateContacts";
        public const string SentHistoryOption = "Email/ActEmail/HistoryOption";
        public const string ReceivedHistoryOption = "Email/ActEmail/HistoryReceiveOption";
        public const string ReceivedContactType = "Email/ActEmail/HistoryReceiveContactType";

        private readonly IACTExceptionLogger logger;
        private readonly XElement settings;

        public ApplicationStorage(IACTExceptionLogger logger)
        {
            this.logger = logger;
            try
            {
                settings = File.Exists(FileName) ? XElement.Load(FileName) : new XElement("ApplicationStorage");
            }
            catch (Exception e)
            {
                logger?.LogException(e, false);
                settings = new XElement("ApplicationStorage");
            }
        }

        private static string FileName => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ACT", "Outlook", "ApplicationStorage.xml");

        public bool ShowContactCreatedMessage
        {
            get { return GetValue("ShowContactCreatedMessage") != bool.FalseString; }
            set { SetValue("ShowContactCreatedMessage", value.ToString()); }
        }

        public bool ShowDownloadPrefsDialog
        {
            get { return GetValue("ShowDownloadPrefsDialog") != bool.FalseString; }
            set { SetValue("ShowDownloadPrefsDialog", value.ToString()); }
        }

        /// <summary>The setting of that name, or null when it was never set.</summary>
        public string GetValue(string name)
        {
            foreach (XElement e in settings.Elements("Setting"))
            {
                if ((string)e.Attribute("name") == name)
                {
                    return (string)e.Attribute("value");
                }
            }
            return null;
        }

        public void SetValue(string name, string value)
        {
            foreach (XElement e in settings.Elements("Setting"))
            {
                if ((string)e.Attribute("name") == name)
                {
                    e.SetAttributeValue("value", value);
                    return;
                }
            }
            settings.Add(new XElement("Setting", new XAttribute("name", name), new XAttribute("value", value)));
        }

        public void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                settings.Save(FileName);
            }
            catch (Exception e)
            {
                logger?.LogException(e, false);
            }
        }
    }
}
