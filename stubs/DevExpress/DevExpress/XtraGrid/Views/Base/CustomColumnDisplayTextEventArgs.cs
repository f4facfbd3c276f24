// Stand-in for DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs and its handler: the text a cell shows (its row's index in the data source, its value), which a handler may change.
using System;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Base {
	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
	public class CustomColumnDisplayTextEventArgs : EventArgs {
		public CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText) {
			Column = column;
			ListSourceRowIndex = listSourceRowIndex;
			Value = value;
			DisplayText = displayText;
		}
		public GridColumn Column { get; private set; }
		public int ListSourceRowIndex { get; private set; }
		public object Value { get; private set; }
		public string DisplayText { get; set; }
	}
}
