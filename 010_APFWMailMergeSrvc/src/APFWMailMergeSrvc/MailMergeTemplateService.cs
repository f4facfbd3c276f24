/*
 * Receives files from clients and writes them into the server's temp directory, and writes history
 * entries through an ACT! framework object held in the ASP.NET session. SaveTemplate3 takes the
 * name and bytes as separate arguments, while SaveTemplate and SaveAttachment unpack both from one
 * length-prefixed byte array. Only the base name a client sends is kept, so each file lands
 * directly in the temp folder. WriteHistory reuses the session's "framework" entry, creating it
 * through Login on first use and removing it when the client sends "logout".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Caching;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Text;
using System.IO;
using Act.Web.Framework;
using Act.Shared;
using Act.Framework;
using Act.Security.Cryptography;
using Act.Framework.Contacts;
using Act.Web.Classes.WP;

namespace APFWMailMergeSrvc
{
    [WebService(Namespace = "http://mailmerge.example/webservices/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class MailMergeTemplateService : System.Web.Services.WebService
    {
        #region Web Methods

        /// <summary>
        /// Writes the bytes to the temp folder under the caller's base name, forcing a ".adt"
        /// extension.
        /// </summary>
        [WebMethod]
        public void SaveTemplate3(string filename, byte[] fileBytes, bool overwrite)
        {
            // A null or empty name or null content makes the call a silent no-op rather than a
            // fault.
            if (filename != null && filename != string.Empty && fileBytes != null)
            {
                // Path.GetFileName drops any directories the caller sent, so "x\\y\\t.adt" becomes
                // "<temp>\\t.adt".
                filename = Path.Combine(Path.GetTempPath(), Path.GetFileName(filename));
                // The comparison is case-sensitive, so "t.ADT" becomes "t.ADT.adt".
                if (Path.GetExtension(filename) != ".adt")
                    filename += ".adt";

                // Without overwrite, an existing file is reported to the client as a SOAP server
                // fault and left unchanged.
                if (!overwrite && File.Exists(filename))
                    throw new SoapException("File Exists Exception", SoapException.ServerFaultCode, "0x80070050");

                File.WriteAllBytes(filename, fileBytes);
            }
        }
        
        /// <summary>
        /// Unpacks a packed buffer: 4-byte name length, 4-byte content length, name bytes, then
        /// content bytes. Example: name "a.adt" (5 bytes) and 100 content bytes give a 113-byte
        /// buffer, with the name at offsets 8 to 12 and the content from offset 13.
        /// </summary>
        [WebMethod]
        public void SaveTemplate(byte[] file)
        {
            try
            {
                // Buffers of 8 bytes or fewer hold no name or content and are ignored.
                if (file.Length > 8)
                {
                    byte[] bytes = new byte[4];

                    Array.Copy(file, 0, bytes, 0, 4);
                    // Lengths are read in the machine's byte order, so the client must pack them
                    // the same way.
                    Int32 filenameLen = BitConverter.ToInt32(bytes, 0);

                    bytes = new byte[4];
                    Array.Copy(file, 4, bytes, 0, 4);
                    Int32 fileLen = BitConverter.ToInt32(bytes, 0);

                    int totalLen = 8 + filenameLen + fileLen;
                    // Any buffer whose size does not match both declared lengths exactly is
                    // ignored without an error.
                    if (file.Length == totalLen)
                    {
                        bytes = new byte[filenameLen];
                        Array.Copy(file, 8, bytes, 0, filenameLen);
                        // The name bytes are decoded with the system default encoding, then
                        // reduced to a base name inside the temp folder.
                        string filename = Path.Combine(Path.GetTempPath(), Path.GetFileName(System.Text.Encoding.Default.GetString(bytes)));
                        if (Path.GetExtension(filename) != ".adt")
                            filename += ".adt";

                        bytes = new byte[fileLen];
                        Array.Copy(file, 8 + filenameLen, bytes, 0, fileLen);
                        // Unlike SaveTemplate3, an existing file is always overwritten.
                        File.WriteAllBytes(filename, bytes);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same packed layout as SaveTemplate but keeps the sent extension unchanged.
        /// </summary>
        [WebMethod]
        public void SaveAttachment(byte[] file)
        {
            try
            {
                if (file.Length > 8)
                {
                    byte[] bytes = new byte[4];

                    Array.Copy(file, 0, bytes, 0, 4);
                    Int32 filenameLen = BitConverter.ToInt32(bytes, 0);

                    bytes = new byte[4];
                    Array.Copy(file, 4, bytes, 0, 4);
                    Int32 fileLen = BitConverter.ToInt32(bytes, 0);

                    int totalLen = 8 + filenameLen + fileLen;
                    if (file.Length == totalLen)
                    {
                        bytes = new byte[filenameLen];
                        Array.Copy(file, 8, bytes, 0, filenameLen);
                        string filename = Path.Combine(Path.GetTempPath(), Path.GetFileName(System.Text.Encoding.Default.GetString(bytes)));

                        bytes = new byte[fileLen];
                        Array.Copy(file, 8 + filenameLen, bytes, 0, fileLen);
                        File.WriteAllBytes(filename, bytes);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string on success, or an error message instead of raising a SOAP fault.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public string WriteHistory(string database, string historyInfo, byte[] attachments)
        {
            string msg = string.Empty;
            try
            {
                // The session caches a logged-on framework, so only the first call per session
                // needs the database credentials.
                ActFramework framework = HttpContext.Current.Session["framework"] as ActFramework;
                if (framework == null)
                    framework = Login(database);                        
                if (framework != null)
                {
                    // The literal "logout" ends the session's logon and removes it from the
                    // session, so the next call logs on again.
                    if (historyInfo == "logout")
                    {
                        framework.LogOff();
                        framework.Dispose();
                        framework = null;
                        HttpContext.Current.Session.Remove("framework");
                    }
                    else
                        msg = ServiceHelper.WriteHistory(framework, historyInfo, attachments);
                }
                else
                    msg = "Logon to ACT! database failed.";
            }
            catch (Exception ex)
            {
                // Exceptions are turned into the returned message, so callers must check the
                // string for failures.
                msg = ex.Message;
            }
            return msg;
        }

        /// <summary>
        /// Parses the database argument as XML whose root holds Host, Name, Username and Password
        /// children, and returns null if any is missing, the XML is invalid or the logon fails.
        /// </summary>
        private ActFramework Login(string database)
        {
            ActFramework framework = null;
            if (database != null && database.Length > 0)
            {
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml(database);
                    XmlNode xhost = xdoc.DocumentElement.SelectSingleNode("Host");
                    if (xhost != null)
                    {
                        string host = xhost.InnerText;
                        XmlNode xname = xdoc.DocumentElement.SelectSingleNode("Name");
                        if (xname != null)
                        {
                            string name = xname.InnerText;
                            XmlNode xuname = xdoc.DocumentElement.SelectSingleNode("Username");
                            if (xuname != null)
                            {
                                string username = xuname.InnerText;
                                XmlNode xpswd = xdoc.DocumentElement.SelectSingleNode("Password");
                                if (xpswd != null)
                                {
                                    Security security = new Security();
                                    DebugHelper.InitDebugSession(ref security);
                                    // The Password element holds encrypted text that is decrypted
                                    // here before logon.
                                    string password = security.Decrypt(xpswd.InnerText);
                                    framework = new ActFramework();
                                    try
                                    {
                                        framework.LogOn(username, password, host, name);
                                        // Only a successful logon is stored in the session; a
                                        // framework that failed to log on is discarded.
                                        if (framework.IsLoggedOn)
                                            HttpContext.Current.Session["framework"] = framework;
                                        else
                                            framework = null;
                                    }
                                    catch (Exception)
                                    {
                                        framework = null;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    framework = null;
                }
            }
            return framework;

        }
        #endregion
    }
}
