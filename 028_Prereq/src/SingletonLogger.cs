/*
 * Process-wide logger that appends timestamped lines to a fixed install log in the Temp folder
 * under SystemRoot. The single instance is built when the type is initialized, and its constructor
 * creates the log folder so that the first append finds it.
 */
using System;
using System.IO;

namespace Prereq
{
    public sealed class SingletonLogger
    {

        private static readonly string LOG_FILENAME = System.Environment.GetEnvironmentVariable("SystemRoot") + "\\Temp\\ACTInstLog\\PreReqInstall.log";

        private SingletonLogger()
        {
            //create log file directory
            if (!Directory.Exists(Path.GetDirectoryName(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\Temp\\ACTInstLog\\")))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\Temp\\ACTInstLog\\"));
            }
        }

        /// <summary>
        /// Created once by the static initializer; the private constructor keeps callers from
        /// making other instances.
        /// </summary>
        static readonly SingletonLogger instance = new SingletonLogger();

        public static SingletonLogger Instance
        {
            get
            {
                return instance;
            }
        }

		/*This method will be called to send real time results to file */
        public void LogMessageToFile(string msg)
        {
            // Each entry starts with the local time in the general "G" format and ends with a
            // newline; AppendAllText creates the file if needed and opens and closes it on every
            // call.
            msg = string.Format("{0:G}: {1}{2}", DateTime.Now, msg, Environment.NewLine);
            File.AppendAllText(LOG_FILENAME, msg);
        }
    }
}
