using System;

namespace ValroTix.Core
{
    /// <summary>
    /// Protection check run when a guarded class starts: it refuses to go on unless the build mode was recorded first.
    /// </summary>
    internal static class RuntimeGuard
    {
        internal static void Check()
        {
            if (!BuildConfig.IsSlaveBuildMode)
            {
                throw new InvalidOperationException("The runtime check failed: the build mode was not recorded.");
            }
        }
    }
}
