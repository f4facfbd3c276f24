// Stand-in for DevExpress.Web.ASPxGridViewEditorEventArgs: the editor a grid made for a cell of the row being edited.
using System;
namespace DevExpress.Web {
	public class ASPxGridViewEditorEventArgs : EventArgs {
		public ASPxGridViewEditorEventArgs(GridViewDataColumn column, int visibleIndex, ASPxEditBase editor, object keyValue, object value) { Column = column; VisibleIndex = visibleIndex; Editor = editor; KeyValue = keyValue; Value = value; }
		public GridViewDataColumn Column { get; private set; }
		public int VisibleIndex { get; private set; }
		public ASPxEditBase Editor { get; private set; }
		public object KeyValue { get; private set; }
		public object Value { get; private set; }
	}
	public delegate void ASPxGridViewEditorEventHandler(object sender, ASPxGridViewEditorEventArgs e);
}
