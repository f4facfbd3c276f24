using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

using ValroTix.Core;

using DevExpress.Web;

namespace ValroTix.Web.Controls.Controls
{
    public class BRADEVIOLayoutGroup : UserControl
    {
        protected PlaceHolder phControls;
        protected ASPxButton btnAddRow;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds one full-width row with two cells, matching the layout group's two columns.
        /// </summary>
        protected void btnAddRow_Click(object _sender, EventArgs _e)
        {
            Table table = new Table();
            table.Width = new Unit("100%");
            TableRow tableRow = new TableRow();
            table.Rows.Add(tableRow); // a layout group has only 2 columns; so 1 row is enough
            for (int index = 0; index < 2; ++index)
            {
                TableCell cell = new TableCell();

                // Cells get a solid blue border so the new row stays visible while empty.
                cell.BorderStyle = BorderStyle.Solid;
                cell.BorderColor = Color.Blue;
                tableRow.Cells.Add(cell);
            }
        }
    }
}
