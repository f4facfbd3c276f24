// Stand-in for the hidden product name (obfuscator lookup): no number is given, so it returns "#" alone; decodes nothing.
namespace ProductInfo
{
    internal static class StringResolver
    {
        internal static string ResolveText() => "#";
    }
}
