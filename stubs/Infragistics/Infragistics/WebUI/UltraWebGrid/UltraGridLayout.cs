// Stand-in for the Infragistics ASP.NET UltraWebGrid's layout: its bands.
using System.Collections.Generic;

namespace Infragistics.WebUI.UltraWebGrid
{
    public class UltraGridLayout
    {
        public List<UltraGridBand> Bands { get; } = new List<UltraGridBand>();
    }
}
