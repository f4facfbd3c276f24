using System.IO;

namespace ColorCoordinator
{
    internal static class Extra
    {
        /// <summary>
        /// The text file that holds the coordination table of a user id (in the temp folder).
        /// </summary>
        internal static string UidFile(string uid) => Path.Combine(Path.GetTempPath(), uid + ".txt");
    }
}
