// Stand-in for the CRM host's log settings: the host writes its XML application log to this folder and file name.
using System;
using System.IO;

namespace Act.Shared.Diagnostics
{
    public static class LoggerInformation
    {
        /// <summary>The log folder, with a closing separator: "ActHost" under the user's application data.</summary>
        public static string LogDirectoryPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ActHost") + Path.DirectorySeparatorChar; }
        }

        public static string FileName
        {
            get { return "ApplicationLog.xml"; }
        }
    }
}
