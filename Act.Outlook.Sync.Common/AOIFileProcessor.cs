using System;
using System.IO;
using System.Linq;

namespace Act.Outlook.Sync.Common
{
    /// <summary>Reads an .aoi file: its first line that is not blank names the command to carry out.</summary>
    public static class AOIFileProcessor
    {
        public static SyncCommand Process(string fileName)
        {
            string line = File.ReadAllLines(fileName).Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
            SyncCommand command;
            return Enum.TryParse(line, true, out command) && Enum.IsDefined(typeof(SyncCommand), command) ? command : SyncCommand.Do_Nothing;
        }
    }
}
