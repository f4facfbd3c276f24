// Stand-in for the hidden string table (obfuscator lookup): returns the number it is given as text, decodes nothing.
// The web bridge (025's Schema page) frames its answer with the designer's own markers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("025_ValroTixWebControls")]

namespace j
{
    internal static class ResourceLookup
    {
        internal static string aut(int index)
        {
            return "#" + index;
        }
    }
}
