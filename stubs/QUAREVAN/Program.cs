// Stand-in for the external contacts/calendar sync tool QUAREVAN.EXE: logs its command line and the sync messages its window receives to QUAREVAN.log in its working folder (the folder it is started in).
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QUAREVAN
{
    static class Program
    {
        internal static void Log(string line) =>
            File.AppendAllText(Path.Combine(Environment.CurrentDirectory, "QUAREVAN.log"), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);

        /// <summary>"-icon [-user=o|g]" keeps its window open for messages; any other arguments are a command, logged, and the tool ends.</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Log("command line: " + string.Join(" ", args));
            if (args.Any(a => !a.StartsWith("-", StringComparison.Ordinal))) return;
            Application.Run(new SyncWindow());
        }
    }
}
