// Stand-in for the obfuscator's embedded-resource handler: there are no hidden resources to serve here, so registering does nothing.
namespace Embedded
{
    internal static class ResourceLoader
    {
        internal static void EnsureHandlerRegistered()
        {
        }
    }
}
