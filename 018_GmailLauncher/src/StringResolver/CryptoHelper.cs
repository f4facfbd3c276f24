// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace StringResolver
{
    internal static class CryptoHelper
    {
        internal static object DecryptStringResource(int index) => "#" + index;
    }
}
