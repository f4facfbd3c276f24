// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace e
{
    internal static class ResourceTable
    {
        internal static string no(int index)
        {
            return "#" + index;
        }
    }
}
