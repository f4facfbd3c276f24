using System;
using System.IO;
using System.Xml;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Web
{
    /// <summary>
    /// Writes how an e-mail is to be recorded as the history service's XML: an outlookhistory element with the options as
    /// attributes, the chosen contacts (contacts/contact id) and the database log-on (database/data name value).
    /// </summary>
    public class HistoryXMLReaderWriterService : IHistoryXMLWriterService
    {
        private readonly IServiceProvider serviceProvider;

        public HistoryXMLReaderWriterService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public string WriteHistoryXml(IEmailHistoryInfo history, IDatabaseInfo database)
        {
            var text = new StringWriter();
            using (XmlWriter xml = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                xml.WriteStartElement("outlookhistory");
                xml.WriteAttributeString("encoded", "false");
                xml.WriteAttributeString("type", ((int)history.HistoryType).ToString());
                xml.WriteAttributeString("formatoptions", ((int)history.HistoryFormatOptions).ToString());
                xml.WriteAttributeString("recordtosender", history.RecordToSenderAddress.ToString());
                xml.WriteAttributeString("excludemyrecordqa", history.ExcludeMyRecord_QuickAttach.ToString());
                xml.WriteAttributeString("excludemyrecordaa", history.ExcludeMyRecord_AutoAttach.ToString());
                xml.WriteAttributeString("createmissingcontacts", history.CreateMissingContacts.ToString());
                xml.WriteAttributeString("historyprivateoption", history.HistoryPrivateOption.ToString());
                xml.WriteAttributeString("recordtoemailcontacts", history.RecordToEmailAddresses.ToString());
                xml.WriteAttributeString("quickattachcontacttype", history.QuickAttachContactType.ToString());
                xml.WriteStartElement("contacts");
                foreach (Guid id in history.Contacts ?? new System.Collections.Generic.List<Guid>())
                {
                    xml.WriteStartElement("contact");
                    xml.WriteAttributeString("id", id.ToString());
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
                xml.WriteStartElement("database");
                Data(xml, "host", database.Host);
                Data(xml, "database", database.Database);
                Data(xml, "username", database.UserName);
                Data(xml, "password", database.Password);
                xml.WriteEndElement();
                xml.WriteEndElement();
            }
            return text.ToString();
        }

        private static void Data(XmlWriter xml, string name, string value)
        {
            xml.WriteStartElement("data");
            xml.WriteAttributeString("name", name);
            xml.WriteAttributeString("value", value ?? "");
            xml.WriteEndElement();
        }
    }
}
