/*
 * Type initialization runs the startup call exactly once per application domain, before any member
 * of the class is first used.
 */
namespace App.Bootstrap
{
    static class Bootstrapper
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Bootstrapper()
        {
            // Runs in the static constructor, so the startup call cannot be skipped or repeated by
            // callers.
            RunStartup();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunStartup()
        {
            e.Runtime2.kLjw4iIsCLsZtxc4lksN0j();
        }
    }
}
