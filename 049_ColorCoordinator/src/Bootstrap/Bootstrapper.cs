// Stand-in for the obfuscator's start-up hook: the hidden string table stand-in needs nothing set up, so it does nothing.
namespace Bootstrap
{
    internal static class Bootstrapper
    {
        internal static void Initialize()
        {
        }
    }
}
