// Stand-in for DevExpress.XtraDataLayout.FieldRetrievingEventArgs and its handler: a data layout control is about to make a field's editor; a handler that sets Handled chooses its type.
using System;
namespace DevExpress.XtraDataLayout {
	public delegate void FieldRetrievingEventHandler(object sender, FieldRetrievingEventArgs e);
	public class FieldRetrievingEventArgs : EventArgs {
		public FieldRetrievingEventArgs(string fieldName, Type dataType) {
			FieldName = fieldName;
			DataType = dataType;
		}
		public string FieldName { get; private set; }
		public Type DataType { get; private set; }
		public Type EditorType { get; set; }
		public bool Handled { get; set; }
	}
}
