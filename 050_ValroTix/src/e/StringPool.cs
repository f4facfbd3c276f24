// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace e
{
    internal static class StringPool
    {
        internal static string mz(int index)
        {
            return "#" + index;
        }
    }
}
