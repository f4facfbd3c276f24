// Stand-in for DevExpress.Web.ColumnResizeMode: whether a grid's columns can be resized.
namespace DevExpress.Web {
	public enum ColumnResizeMode { Disabled, Control, NextColumn }
}
