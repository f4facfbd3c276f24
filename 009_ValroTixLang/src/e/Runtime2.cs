// Stand-in for the obfuscator's runtime start-up: there is nothing to set up here, so it does nothing.
namespace e
{
    internal static class Runtime2
    {
        internal static void kLjw4iIsCLsZtxc4lksN0j()
        {
        }
    }
}
