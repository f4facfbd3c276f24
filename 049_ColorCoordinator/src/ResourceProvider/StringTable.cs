// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace ResourceProvider
{
    internal static class StringTable
    {
        internal static string XTaM86g4HX(int index) => "#" + index;
    }
}
