// Stand-in for the obfuscator's start-up hook: there is nothing to prime here, so it does nothing.
namespace App.Bootstrap2
{
    internal static class Bootstrapper
    {
        internal static void Prime()
        {
        }
    }
}
