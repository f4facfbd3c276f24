/*
 * Lays out child controls in an HTML table inside a user control that also shows a caption label.
 * BuildTable adds a new table with one empty row to the placeholder. AddControl then wraps each
 * control in a new cell at the end of that table's last row, so BuildTable must run before any
 * AddControl. Cell and table style keys and values come from the resource lookup by numeric id.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    public class ASPxGroupControl : UserControl
    {
        private List<LayoutHelperObject> _objectsList;
        private int _lastAddedY;
        protected Label Label1;
        protected PlaceHolder PlaceHolder1;

        public string Text
        {
            get { return Label1.Text; }
            set { Label1.Text = value; }
        }

        public ControlCollection LayoutItems
        {
            get { return PlaceHolder1.Controls; }
        }

        public int LastAddedY
        {
            get { return _lastAddedY; }
            private set { _lastAddedY = value; }
        }

        public ASPxGroupControl()
        {
            PlaceHolder1 = new PlaceHolder();
            Label1 = new Label();
            _objectsList = new List<LayoutHelperObject>();
        }

        public void AddControl(Control control, int x, int y)
        {
            var lho = new LayoutHelperObject();
            lho.LayoutItem = control;
            lho.PositionX = y;
            lho.PositionY = x;

            Table table = null;
            TableRow lastRow = null;
            // Cells always go into the last row of the newest table, so with two tables built, new
            // cells land only in the second one. The cast throws if that last control is not a
            // Table, and the index is -1 when the placeholder is empty.
            table = (Table)LayoutItems[LayoutItems.Count - 1];
            lastRow = (TableRow)table.Rows[table.Rows.Count - 1];
            AddCell(lastRow, lho);
        }

        private void AddCell(TableRow row, LayoutHelperObject obj)
        {
            var cell = new TableCell();
            cell.Style[LookupResource(7978)] = LookupResource(8010);
            cell.Controls.Add(obj.LayoutItem);
            row.Cells.Add(cell);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        internal void BuildTable()
        {
            Table table = null;
            TableRow row = null;
            table = new Table();
            table.CssClass = LookupResource(8020);
            table.Style[LookupResource(670)] = LookupResource(8050);
            PlaceHolder1.Controls.Add(table);
            row = new TableRow();
            table.Rows.Add(row);
            row.Cells.Clear();
        }

        /// <summary>
        /// Resolves a style key or value string by its id through the shared resource lookup.
        /// </summary>
        private static string LookupResource(int id)
        {
            return (string)ResourceLookup.ResourceStrings.idw(id);
        }
    }
}
