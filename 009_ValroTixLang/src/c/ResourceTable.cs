// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace c
{
    internal static class ResourceTable
    {
        internal static string dn(int index)
        {
            return "#" + index;
        }
    }
}
