// Stand-in for the obfuscator's warm-up hook: there is nothing to warm up here, so it does nothing.
namespace App.Bootstrap2
{
    internal static class Bootstrapper
    {
        internal static void Warmup()
        {
        }
    }
}
