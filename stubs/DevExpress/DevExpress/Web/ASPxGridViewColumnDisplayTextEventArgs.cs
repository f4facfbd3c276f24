// Stand-in for DevExpress.Web.ASPxGridViewColumnDisplayTextEventArgs: a cell of an ASPxGridView column, its value and the
// text shown for it.
namespace DevExpress.Web {
	public class ASPxGridViewColumnDisplayTextEventArgs : ASPxGridColumnDisplayTextEventArgs {
		public ASPxGridViewColumnDisplayTextEventArgs(GridViewDataColumn column, int visibleIndex, object value, string displayText) : base(visibleIndex, value, displayText) { Column = column; }
		public GridViewDataColumn Column { get; private set; }
	}
	public delegate void ASPxGridViewColumnDisplayTextEventHandler(object sender, ASPxGridViewColumnDisplayTextEventArgs e);
}
