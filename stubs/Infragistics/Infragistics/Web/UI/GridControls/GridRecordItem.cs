// Stand-in for the Infragistics ASP.NET data grid's cell: its column, value and the text (HTML) the grid shows.
using System;
using System.Web;

namespace Infragistics.Web.UI.GridControls
{
    public class GridRecordItem
    {
        internal GridRecordItem(GridField column, object value)
        {
            Column = column;
            Value = value;
            Text = HttpUtility.HtmlEncode(Convert.ToString(value));
        }

        public GridField Column { get; }
        public object Value { get; set; }
        /// <summary>The cell's HTML; the value's text, encoded, until set.</summary>
        public string Text { get; set; }
    }
}
