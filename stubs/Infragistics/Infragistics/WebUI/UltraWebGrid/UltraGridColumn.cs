// Stand-in for the Infragistics ASP.NET UltraWebGrid's column: its key and whether it is shown.
namespace Infragistics.WebUI.UltraWebGrid
{
    public class UltraGridColumn
    {
        public string Key { get; set; }
        public bool Hidden { get; set; }
    }
}
