using System;
using System.IO;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// Path for app
    /// </summary>
    public static class PathProvider
    {
        /// <summary>
        /// This will be Outlook files
        /// </summary>
        private const string AppSubFolder = "DalviDor";

        /// <summary>
        /// This will be appdata/roaming
        /// </summary>
        /// <returns></returns>
        public static string RootFolder()
        {
            var roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Every call checks for the folder and creates it, so callers can write straight into
            // the returned path. The path is under roaming AppData, so files follow the user
            // profile.
            var path = Path.Combine(roaming, AppSubFolder);

            // make sure the directory exists.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }
    }
}
