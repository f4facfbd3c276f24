/*
 * Records history entries for a set of contacts from an XML description, optionally with file
 * attachments carried in one shared byte buffer. WriteHistory parses the XML, converts the details
 * from HTML to RTF, and calls GetAttachments to turn Attachment elements into temp file paths
 * before it creates any history. GetAttachments slices the buffer in element order and caches each
 * written path in the web session under its file name, so a later call with the same name reuses
 * that path. Errors come back as a message string instead of being thrown; an empty string means
 * success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Act.Web.Framework;
using Act.Web.Controls;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using System.Diagnostics;
using Act.Framework.SupplementalFiles;
using System.IO;
using Act.Shared;
using System.Web;
using System.Web.SessionState;
using Act.Framework.Global;
using System.Runtime.InteropServices;
using Act.Shared.Collections;

namespace Act.Web.Classes.WP
{
    public class ServiceHelper
    {
        /// <summary>
        /// Expects an ID element with Contact children holding GUID text, plus optional Regarding,
        /// Details and HistoryType elements, where HistoryType is a SystemHistoryType member name.
        /// </summary>
        public static string WriteHistory(ActFramework framework, string historyInfo, byte[] attachments)
        {
            string msg = string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(historyInfo);
                XmlElement root = doc.DocumentElement;

                string regarding = string.Empty;
                string details = string.Empty;
                // Note stays in effect when HistoryType is absent or empty.
                SystemHistoryType historyType = SystemHistoryType.Note;

                XmlNode xnode = root.SelectSingleNode("ID");
                if (xnode != null)
                {
                    List<Guid> idList = new List<Guid>();
                    // GUID text that cannot be parsed throws, and the catch below returns that
                    // exception's message.
                    foreach (XmlNode item in xnode.SelectNodes("Contact"))
                        idList.Add(new Guid(item.InnerText));

                    if (idList.Count > 0)
                    {
                        xnode = root.SelectSingleNode("Regarding");
                        if (xnode != null) regarding = xnode.InnerText;

                        xnode = root.SelectSingleNode("Details");
                        if (xnode != null)
                        {
                            details = xnode.InnerText;
                            details = WebTextEditor.HTML2RTF(details);
                        }

                        xnode = root.SelectSingleNode("HistoryType");
                        if (xnode != null && xnode.InnerText.Length > 0)
                            historyType = (SystemHistoryType)Enum.Parse(typeof(SystemHistoryType), xnode.InnerText);

                        string[] files = GetAttachments(root, attachments);
                        ContactList contacts = framework.Contacts.GetContactsByID(null, idList.ToArray());
                        if (contacts != null && contacts.Count > 0)
                        {
                            foreach (Contact contact in contacts)
                            {
                                // With attachments there is one history per file per contact, so 2
                                // contacts and 3 files give 6 histories, each with one attachment.
                                // Without attachments, each contact gets one history.
                                if (files.Length > 0)
                                {
                                    foreach (string file in files)
                                    {
                                        Attachment attachment = framework.SupplementalFileManager.CreateAttachment(AttachmentMate.Db, file, Path.GetFileName(file), false);
                                        framework.Histories.CreateHistory(contact, Guid.Empty, new HistoryType(historyType), false, DateTime.UtcNow, DateTime.UtcNow, regarding, details, attachment);
                                    }
                                }
                                else
                                    framework.Histories.CreateHistory(contact, Guid.Empty, new HistoryType(historyType), false, DateTime.UtcNow, DateTime.UtcNow, regarding, details);
                            }
                        }
                        else
                            msg = "Contact missing from database.";
                    }
                    else
                        msg = "Missing contact data.";
                }
                else
                    msg = "Missing contact data.";
            }
            catch (Exception ex)
            {
                // Histories created before the exception are not undone.
                msg = ex.Message;
            }
            return msg;
        }

        /// <summary>
        /// The buffer holds each attachment's bytes back to back, in the order of the Attachment
        /// elements. Each element's first attribute gives that attachment's byte length.
        /// </summary>
        public static string[] GetAttachments(XmlElement historyNode, byte[] files)
        {
            List<string> attachments = new List<string>();
            XmlNodeList xfiles = historyNode.SelectNodes("Attachments/Attachment");
            if (xfiles != null)
            {
                HttpSessionState session = HttpContext.Current.Session;
                int position = 0;
                foreach (XmlNode item in xfiles)
                {
                    string fileName = item.InnerText;
                    if (fileName.Length > 0)
                    {
                        // A cached path is reused and no bytes are read, so position does not move
                        // for this element.
                        if (session[fileName] != null)
                            attachments.Add((string)session[fileName]);
                        else
                        {
                            XmlAttribute attr = item.Attributes[0];
                            int len = 0;
                            string val = attr.Value;
                            // With lengths 10 and 5 and a 15-byte buffer, the first file takes
                            // bytes 0 to 9 and the second takes bytes 10 to 14. A third element of
                            // length 1 is skipped because 1 + 15 > 15.
                            if (int.TryParse(val, out len) && len + position <= files.Length)
                            {
                                // GetFileName keeps only the name part, so the file always lands
                                // directly in the temp folder. WriteAllBytes replaces any file
                                // already there with that name.
                                string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName));
                                try
                                {
                                    byte[] bytes = new byte[len];
                                    Array.Copy(files, position, bytes, 0, len);
                                    position += len;
                                    File.WriteAllBytes(file, bytes);
                                    attachments.Add(file);
                                    session.Add(fileName, file);
                                }
                                catch (Exception ex)
                                {
                                    // The file is left out of the result, and the loop goes on
                                    // with the next element.
                                    EventWriter.WriteEvent("ServiceHelper error: " + ex, EventLogEntryType.Error, 0, "ServiceHelper");
                                }
                            }
                        }
                    }
                }
            }
            return attachments.ToArray();
        }
    }
}
