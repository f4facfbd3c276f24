// Stand-in for the Infragistics ASP.NET data grid's row: its cells in column order.
using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
    public class GridRecord
    {
        public List<GridRecordItem> Items { get; } = new List<GridRecordItem>();
    }
}
