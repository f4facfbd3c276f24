using Act.Framework;
using Act.UI;
using ValroTix.Core;

namespace ValroTix.Common
{
    /// <summary>
    /// What the add-on's desktop plug-in hands its controls: the host program, its framework, the table manager of
    /// the logged-on database and the user's working folder of that database.
    /// </summary>
    public static class Launcher
    {
        /// <summary>The table manager the grids and forms read (the add-on's single one unless the plug-in sets another).</summary>
        public static TableManager tableManager = TableManager.GetInstance;

        /// <summary>The host program (its one main window).</summary>
        public static ActApplication ActApplication { get { return ActApplication.Instance; } }

        public static ActFramework ActFramework { get { return ActApplication.ActFramework; } }

        /// <summary>The folder name of the user's settings of the logged-on database: the database's name.</summary>
        public static string GetWorkingDirectory(ActFramework framework)
        {
            return framework.CurrentDatabase;
        }
    }
}
