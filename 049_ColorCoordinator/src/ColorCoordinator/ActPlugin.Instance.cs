namespace ColorCoordinator
{
    public partial class ActPlugin
    {
        /// <summary>
        /// Starts a new plug-in signed out: no path, no access, no menu button until a user logs on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeInstance(ActPlugin plugin)
        {
            plugin._filePath = null;
            plugin._isPluginExecutionEnabled = false;
            plugin._mainMenuButton = null;
        }

        /// <summary>The caption of the plug-in's messages.</summary>
        internal string Name => ProductName;

        /// <summary>Redraws the host's loaded views, so changed activities show.</summary>
        internal void RefreshViews()
        {
            Application?.RefreshLoadedViews();
        }

        /// <summary>
        /// Each activity is saved by its own Update as it is changed; what is left after a run is to show them.
        /// </summary>
        internal void SaveActivities()
        {
            RefreshViews();
        }
    }
}
