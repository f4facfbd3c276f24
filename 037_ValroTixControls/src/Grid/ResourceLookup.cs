namespace ValroTix.Controls
{
    /// <summary>
    /// Stand-in for the grid's hidden string table (obfuscator lookup): returns the number it is given as text
    /// ("#4912"), decodes nothing.
    /// </summary>
    internal static class ResourceLookup
    {
        internal static string hpn(int index)
        {
            return "#" + index;
        }
    }
}
