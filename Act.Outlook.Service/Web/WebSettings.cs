using System;
using System.IO;
using System.Xml.Linq;

namespace Act.Outlook.Service.Web
{
    /// <summary>
    /// The web add-in's settings file, %APPDATA%/ACT/Outlook/Web.xml: the options as attributes of the root and one
    /// AddressBook element per database (url, virtualFolder, host, database, user, password (encrypted), padFile, default).
    /// </summary>
    internal static class WebSettings
    {
        internal static string FileName => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ACT", "Outlook", "Web.xml");

        internal static XElement Load()
        {
            return File.Exists(FileName) ? XElement.Load(FileName) : new XElement("OutlookWeb");
        }

        internal static void Save(XElement settings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            settings.Save(FileName);
        }

        internal static bool GetFlag(string name) => (bool?)Load().Attribute(name) ?? false;

        internal static void SetFlag(string name, bool value)
        {
            XElement settings = Load();
            settings.SetAttributeValue(name, value);
            Save(settings);
        }
    }
}
