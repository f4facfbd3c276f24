// Stand-in for the Infragistics ASP.NET data grid: shows the first table of its DataSet as an HTML table (a column per
// data column, a cell's Text as HTML), raises InitializeRow for each row it binds, and sorts on a click on a column's
// header (a postback that raises ColumnSorted: ascending first, then the other way on the same column).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.GridControls
{
    public class WebDataGrid : WebControl, IPostBackEventHandler
    {
        private const string SortArgument = "Sort:";
        private readonly List<GridField> columns = new List<GridField>();

        public WebDataGrid() : base(HtmlTextWriterTag.Table) { }

        public object DataSource { get; set; }
        public List<GridRecord> Rows { get; } = new List<GridRecord>();

        public event InitializeRowEventHandler InitializeRow;
        public event ColumnSortedHandler ColumnSorted;

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            columns.Clear();
            DataTable table = ((DataSet)DataSource).Tables[0];
            columns.AddRange(table.Columns.Cast<DataColumn>().Select(c => new GridField(c.ColumnName)));
            foreach (DataRow dataRow in table.Rows)
            {
                var row = new GridRecord();
                for (int i = 0; i < columns.Count; i++) row.Items.Add(new GridRecordItem(columns[i], dataRow[i] is DBNull ? null : dataRow[i]));
                Rows.Add(row);
                InitializeRow?.Invoke(this, new RowEventArgs(row));
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (GridField column in columns.Where(c => !c.Hidden))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, Page.ClientScript.GetPostBackEventReference(this, SortArgument + column.Key, true));
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(column.Key);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            foreach (GridRecord row in Rows)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (GridRecordItem item in row.Items.Where(i => !i.Column.Hidden))
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.Write(item.Text);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (!eventArgument.StartsWith(SortArgument)) return;
            string key = eventArgument.Substring(SortArgument.Length);
            SortDirection direction = key == (string)ViewState["SortKey"] && (SortDirection)ViewState["SortDirection"] == SortDirection.Ascending
                ? SortDirection.Descending : SortDirection.Ascending;
            ViewState["SortKey"] = key;
            ViewState["SortDirection"] = direction;
            ColumnSorted?.Invoke(this, new SortingEventArgs(new SortedColumnInfo(key, direction)));
        }
    }
}
