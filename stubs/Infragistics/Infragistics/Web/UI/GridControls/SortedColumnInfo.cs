// Stand-in for the Infragistics ASP.NET data grid's sorted column: its key and direction.
namespace Infragistics.Web.UI.GridControls
{
    public class SortedColumnInfo
    {
        internal SortedColumnInfo(string columnKey, SortDirection sortDirection)
        {
            ColumnKey = columnKey;
            SortDirection = sortDirection;
        }

        public string ColumnKey { get; }
        public SortDirection SortDirection { get; }
    }
}
