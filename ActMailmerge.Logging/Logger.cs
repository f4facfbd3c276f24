using System;
using System.Diagnostics;

namespace ActMailmerge.Logging
{
    /// <summary>
    /// The add-on's log: each line goes to System.Diagnostics.Trace under the category "ActMailmerge", stamped with
    /// the time and its level, so the listeners a web.config names (a file, the console) receive it.
    /// </summary>
    public sealed class Logger
    {
        private static readonly Logger instance = new Logger();

        private Logger()
        {
        }

        public static Logger Instance
        {
            get { return instance; }
        }

        public void Log(string message, LogLevel level = LogLevel.Info)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + ": " + message, "ActMailmerge");
        }
    }
}
