// Stand-in for DevExpress.Web.ASPxGridViewExportRenderingEventArgs: a cell being exported: its column, kind of row, value
// and the text written (a handler may change the text).
using System;
namespace DevExpress.Web {
	public class ASPxGridViewExportRenderingEventArgs : EventArgs {
		public ASPxGridViewExportRenderingEventArgs(GridViewDataColumn column, GridViewRowType rowType, int visibleIndex, object value, string text) { Column = column; RowType = rowType; VisibleIndex = visibleIndex; Value = value; Text = text; }
		public GridViewDataColumn Column { get; private set; }
		public GridViewRowType RowType { get; private set; }
		public int VisibleIndex { get; private set; }
		public object Value { get; private set; }
		public string Text { get; set; }
	}
	public delegate void ASPxGridViewExportRenderingEventHandler(object sender, ASPxGridViewExportRenderingEventArgs e);
}
