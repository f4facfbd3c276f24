// Stand-in for DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs and its handler: the text shown for a value,
// which a handler may change.
using System;
namespace DevExpress.XtraEditors.Controls {
	public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
	public class CustomDisplayTextEventArgs : EventArgs {
		public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
		public object Value { get; private set; }
		public string DisplayText { get; set; }
	}
}
