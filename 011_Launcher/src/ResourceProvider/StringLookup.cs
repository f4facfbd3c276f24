// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace ResourceProvider
{
    static class StringLookup
    {
        internal static string GetString(int index)
        {
            return "#" + index;
        }
    }
}
