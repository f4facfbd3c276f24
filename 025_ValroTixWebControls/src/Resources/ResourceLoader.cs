// Stand-in for the obfuscator's resource loader hook (its static constructors call it): nothing to do here.
namespace Resources
{
    internal static class ResourceLoader
    {
        internal static void EnsureLoaded()
        {
        }
    }
}
