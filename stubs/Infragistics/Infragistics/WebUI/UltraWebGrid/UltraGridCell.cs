// Stand-in for the Infragistics ASP.NET UltraWebGrid's cell: its column key and value.
namespace Infragistics.WebUI.UltraWebGrid
{
    public class UltraGridCell
    {
        public string Key { get; set; }
        public object Value { get; set; }
    }
}
