using DevExpress.Data;

namespace ValroTix.Controls
{
    /// <summary>A grid column's summary as the user left it: its field, kind and format.</summary>
    public class GridSummaryOptions
    {
        public string Name { get; set; }
        public string DisplayFormat { get; set; }
        public SummaryItemType SummaryType { get; set; }
    }
}
