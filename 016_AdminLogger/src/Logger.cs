/*
 * Builds a log as an XML tree in memory and writes it to disk, but only when a machine-wide
 * registry flag is on; the flag is read once, when the logger is constructed. When the flag is
 * off, the document is never created and the entry and close methods do nothing. StartEntry and
 * EndEntry move a cursor node down and back up the tree. AddLog and InsertLogFile attach children
 * at that cursor, so entries nest under the most recently started section. CloseLogger saves the
 * whole tree to the file under the install path's logs folder, replacing any earlier file there.
 */
using System;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using Microsoft.Win32.Security;
using System.Runtime.InteropServices;

namespace AdminLogger
{
    public class Logger
    {
        /// <summary>
        /// Set once by the constructor; the fields below are assigned only when this is true.
        /// </summary>
        bool enabled;
        string path;
        string filename;
        XmlDocument doc;
        XmlNode rootNode;
        /// <summary>
        /// Cursor: new entries and sections are appended here, and it starts at the root.
        /// </summary>
        XmlNode currentNode;
        static string _windowsUsers;

        /// <summary>
        /// Uses the fixed file name AFWAdminLog.log; the other constructor takes the name from the
        /// caller.
        /// </summary>
        public Logger(String installPath)
        {
            enabled = GetRegistryKey();

            if (enabled)
            {
                path = installPath;
                filename = "AFWAdminLog.log";
                doc = new XmlDocument();
                rootNode = doc.CreateNode(XmlNodeType.Element, "AFWAdminLog", "");
                doc.AppendChild(rootNode);
                currentNode = rootNode;
            }
        }

        public Logger(String installPath, String logFilename)
        {
            enabled = GetRegistryKey();

            if (enabled)
            {
                path = installPath;
                filename = logFilename;
                doc = new XmlDocument();
                rootNode = doc.CreateNode(XmlNodeType.Element, "AFWAdminLog", "");
                doc.AppendChild(rootNode);
                currentNode = rootNode;
            }
        }

        internal static String WINDOWS_USERS
        {
            get
            {
                // Loaded from the embedded string resources on first use, then cached for later
                // calls.
                if (_windowsUsers == null)
                {
                    ResourceManager resMan = new ResourceManager("AdminLogger.strings", Assembly.GetExecutingAssembly());
                    _windowsUsers = resMan.GetString("WindowsUsers");
                }
                return _windowsUsers;
            }
        }

        public void CloseLogger()
        {
            if (enabled)
            {
                try
                {
                    // For example, installPath C:\App gives C:\App\logs\AFWAdminLog.log. If the
                    // logs folder does not exist, File.Create throws, the catch below swallows it
                    // and the log is lost.
                    string logPath = Path.Combine(path, "logs");
                    logPath = Path.Combine(logPath, filename);

                    // The tree holds the whole session, so the old file is replaced rather than
                    // appended to.
                    if (File.Exists(logPath))
                        File.Delete(logPath);

                    Stream file = File.Create(logPath);

                    doc.Save(file);

                    file.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        public void StartEntry(String name)
        {
            if (enabled)
            {
                // The name becomes an element name, so it must be a valid XML name; otherwise
                // CreateNode throws, and nothing here catches it.
                XmlNode node = doc.CreateNode(XmlNodeType.Element, name, "");

                currentNode.AppendChild(node);
                currentNode = node;
            }
        }

        public void EndEntry()
        {
            // Extra EndEntry calls stop at the root instead of climbing above it.
            if (enabled && currentNode != rootNode)
            {
                currentNode = currentNode.ParentNode;
            }
        }

        public void AddLog(String logText)
        {
            if (enabled)
            {
                XmlNode node = doc.CreateNode(XmlNodeType.Element, "Entry", "");
                // InnerText escapes markup characters, so the log text is stored as plain text.
                node.InnerText = logText;
                currentNode.AppendChild(node);
            }
        }

        public void AddLog(String logText, String attribute)
        {
            if (enabled)
            {
                XmlNode node = doc.CreateNode(XmlNodeType.Element, "Entry", "");
                node.InnerText = logText;
                XmlAttribute attr = doc.CreateAttribute("Type");
                attr.Value = attribute;

                node.Attributes.Append(attr);
                currentNode.AppendChild(node);
            }
        }

        public void InsertLogFile(String filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    XmlDocument logDoc = new XmlDocument();
                    logDoc.Load(filename);
                    // Only a file whose root is AFWAdminLog, the layout CloseLogger writes, is
                    // copied in, wrapped in a new Log element.
                    XmlNode node = logDoc.SelectSingleNode("AFWAdminLog");
                    if (node != null)
                    {
                        XmlNode dup = doc.CreateNode(XmlNodeType.Element, "Log", "");
                        dup.InnerXml = node.InnerXml;
                        currentNode.AppendChild(dup);
                    }
                    // The source file is deleted even when its root did not match; if loading
                    // throws, the catch skips this and the file stays.
                    File.Delete(filename);
                }
            }
            catch (Exception)
            {
            }
        }

        bool GetRegistryKey()
        {
            bool logEnabled = false;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ACT\\AdminLog", false);
                if (key == null)
                {
                    // On first run, creates the key and adds an ACE that allows GenericAll access
                    // for the account named by WINDOWS_USERS.
                    key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\ACT\\AdminLog");

                    IntPtr keyHandle = GetRegistryHandle(key);
                    SecurityDescriptor descriptor = SecurityDescriptor.GetRegistryKeySecurity(keyHandle, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);

                    Dacl dacl = descriptor.Dacl;
                    dacl.AddAce(new AceAccessAllowed(
                        new Sid(WINDOWS_USERS),
                        AccessType.GenericAll));
                    descriptor.SetDacl(dacl);
                    try
                    {
                        descriptor.SetRegistryKeySecurity(keyHandle, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
                    }
                    catch (System.Runtime.InteropServices.COMException) { } // ignore change if user logged on over RDP
                }

                if (key != null)
                {
                    // Special one off code to enable logging on new installs
                    if ((int)key.GetValue("AdminLogging", 420) == 420)
                    {
                        key.Close();
                        key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ACT\\AdminLog", true);
                        key.SetValue("AdminLogging", 1);
                    }

                    // Only exactly 1 enables logging; for example, 0 or 2 leaves it off.
                    logEnabled = ((int)key.GetValue("AdminLogging", 1) == 1);
                }
            }
            catch (Exception)
            {
            }

            // Any exception in the lookup leaves this false.
            return logEnabled;
        }


        // Gets the private handle of a RegistryKey
        private IntPtr GetRegistryHandle(RegistryKey registryKey)
        {
            // Reads the private hkey field by reflection; it may be a SafeHandle or a raw IntPtr,
            // and both are handled. A missing field throws, which GetRegistryKey catches, and
            // logging stays off.
            var hkey = registryKey.GetType()
            .GetField("hkey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(registryKey);
            SafeHandle safeHkey = hkey as SafeHandle;
            return safeHkey != null ? safeHkey.DangerousGetHandle() : (IntPtr)hkey;
        }
    }
}
