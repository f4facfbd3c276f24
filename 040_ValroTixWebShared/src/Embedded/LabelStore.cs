// Stand-in for the hidden label store (obfuscator lookup): returns the number it is given as text, decodes nothing.
namespace Embedded
{
    internal static class LabelStore
    {
        internal static string gk(int index)
        {
            return "#" + index;
        }
    }
}
