// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace c
{
    internal static class LabelStore
    {
        internal static string GetString(int index)
        {
            return "#" + index;
        }
    }
}
