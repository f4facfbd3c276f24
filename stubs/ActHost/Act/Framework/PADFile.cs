// Stand-in for the CRM SDK's .pad file: the small XML file that names a database, its host and its data file.
using System;
using System.IO;
using System.Xml.Linq;

namespace Act.Framework
{
    /// <summary>
    /// A .pad file is one element, e.g. <c>&lt;ACTDatabase name="Demo" host="localhost" location="Demo.xml" type="SQL"/&gt;</c>;
    /// <c>location</c> is the in-memory database's data file, relative to the .pad's folder.
    /// </summary>
    public class PADFile
    {
        public string DatabaseName { get; set; }
        public string Host { get; set; }
        public string Location { get; set; }
        public string Type { get; set; }
        public string FileName { get; private set; }

        public void OpenPAD(string fileName)
        {
            XElement root = XDocument.Load(fileName).Root;
            FileName = Path.GetFullPath(fileName);
            DatabaseName = (string)root.Attribute("name");
            Host = (string)root.Attribute("host");
            Location = (string)root.Attribute("location");
            Type = (string)root.Attribute("type");
            DataStore.Register(this);
        }

        /// <summary>The full path of the data file that <see cref="Location"/> names.</summary>
        internal string DataFile
        {
            get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(FileName), Location ?? DatabaseName + ".xml")); }
        }
    }
}
