// Stand-in for the Infragistics ASP.NET UltraWebGrid's columns of a band, found by key.
using System.Collections.Generic;

namespace Infragistics.WebUI.UltraWebGrid
{
    public class ColumnsCollection : List<UltraGridColumn>
    {
        /// <summary>The column with that key, or null.</summary>
        public UltraGridColumn FromKey(string key) => Find(c => c.Key == key);
    }
}
