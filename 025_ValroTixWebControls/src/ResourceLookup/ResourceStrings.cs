// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace ResourceLookup
{
    internal static class ResourceStrings
    {
        internal static string idw(int index)
        {
            return "#" + index;
        }

        internal static string GetString(int index)
        {
            return "#" + index;
        }
    }
}
