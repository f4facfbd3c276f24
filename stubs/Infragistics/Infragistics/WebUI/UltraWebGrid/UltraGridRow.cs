// Stand-in for the Infragistics ASP.NET UltraWebGrid's row.
namespace Infragistics.WebUI.UltraWebGrid
{
    public class UltraGridRow
    {
        public CellsCollection Cells { get; } = new CellsCollection();
    }
}
