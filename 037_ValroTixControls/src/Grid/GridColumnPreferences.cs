using System.Collections.Generic;
using ValroTix.Core;

namespace ValroTix.Controls
{
    /// <summary>
    /// The columns a user chose for a table's grid (each a field of the table or of a linked record) and whether its
    /// rows grow to show their whole text; kept as JSON by ColumnSettingsManager.
    /// </summary>
    public class GridColumnPreferences
    {
        public GridColumnPreferences()
        {
            Columns = new List<CustomizeColumnsObject>();
            RowAutoHeight = true;
        }

        public List<CustomizeColumnsObject> Columns { get; set; }

        public bool RowAutoHeight { get; set; }
    }
}
