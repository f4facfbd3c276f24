namespace ValroTix.Core
{
    /// <summary>
    /// The build mode that a class records from its static constructor before RuntimeGuard checks the runtime.
    /// </summary>
    internal static class BuildConfig
    {
        internal static bool IsSlaveBuildMode { get; private set; }

        internal static void SetThisIsInSlaveBuildMode()
        {
            IsSlaveBuildMode = true;
        }
    }
}
