// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace StringTableHost
{
    internal static class ResourceStrings
    {
        internal static string zD4NR4LCqN(int index) => "#" + index;

        internal static string GetString(int index) => zD4NR4LCqN(index);
    }
}
