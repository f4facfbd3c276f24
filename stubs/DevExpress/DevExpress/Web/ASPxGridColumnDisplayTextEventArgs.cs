// Stand-in for DevExpress.Web.ASPxGridColumnDisplayTextEventArgs: a cell's value and the text a grid shows for it (a
// handler may change the text).
using System;
namespace DevExpress.Web {
	public class ASPxGridColumnDisplayTextEventArgs : EventArgs {
		public ASPxGridColumnDisplayTextEventArgs(int visibleIndex, object value, string displayText) { VisibleIndex = visibleIndex; Value = value; DisplayText = displayText; }
		public int VisibleIndex { get; private set; }
		public object Value { get; private set; }
		public string DisplayText { get; set; }
	}
}
