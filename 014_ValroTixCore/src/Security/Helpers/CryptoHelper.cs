// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace Security.Helpers
{
    internal static class CryptoHelper
    {
        internal static string DecryptString(int index)
        {
            return "#" + index;
        }
    }
}
