// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace j
{
    internal static class ResourceLookup
    {
        internal static string aut(int index)
        {
            return "#" + index;
        }
    }
}
