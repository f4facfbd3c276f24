// Stand-in for the Infragistics ASP.NET UltraWebGrid's band (one level of rows) and its columns.
namespace Infragistics.WebUI.UltraWebGrid
{
    public class UltraGridBand
    {
        public ColumnsCollection Columns { get; } = new ColumnsCollection();
    }
}
