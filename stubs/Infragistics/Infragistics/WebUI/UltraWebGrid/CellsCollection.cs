// Stand-in for the Infragistics ASP.NET UltraWebGrid's cells of a row, found by column key.
using System.Collections.Generic;

namespace Infragistics.WebUI.UltraWebGrid
{
    public class CellsCollection : List<UltraGridCell>
    {
        /// <summary>The cell of that column, or null.</summary>
        public UltraGridCell FromKey(string key) => Find(c => c.Key == key);
    }
}
