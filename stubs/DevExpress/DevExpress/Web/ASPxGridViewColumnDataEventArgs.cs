// Stand-in for DevExpress.Web.ASPxGridViewColumnDataEventArgs: an unbound cell the handler fills (Value), with the other
// fields of the same source row to work from.
using System;
namespace DevExpress.Web {
	public class ASPxGridViewColumnDataEventArgs : EventArgs {
		readonly Func<string, object> fieldValue;
		public ASPxGridViewColumnDataEventArgs(GridViewDataColumn column, int listSourceRowIndex, Func<string, object> fieldValue) { Column = column; ListSourceRowIndex = listSourceRowIndex; this.fieldValue = fieldValue; }
		public GridViewDataColumn Column { get; private set; }
		public int ListSourceRowIndex { get; private set; }
		public bool IsGetData { get { return true; } }
		public object Value { get; set; }
		public object GetListSourceFieldValue(string fieldName) { return fieldValue(fieldName); }
	}
	public delegate void ASPxGridViewColumnDataEventHandler(object sender, ASPxGridViewColumnDataEventArgs e);
}
