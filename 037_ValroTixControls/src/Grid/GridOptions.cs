namespace ValroTix.Controls
{
    /// <summary>A grid column's layout as the user left it: its field, width, place, grouping and sorting.</summary>
    public class GridOptions
    {
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string FieldNameSortGroup { get; set; }
        public string ColumnEditName { get; set; }
        public int GroupIndex { get; set; }
        public int SortIndex { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
    }
}
