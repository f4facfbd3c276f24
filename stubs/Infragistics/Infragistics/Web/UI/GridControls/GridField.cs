// Stand-in for the Infragistics ASP.NET data grid's column: its key (the data column's name) and whether it is shown.
namespace Infragistics.Web.UI.GridControls
{
    public class GridField
    {
        internal GridField(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public bool Hidden { get; set; }
    }
}
