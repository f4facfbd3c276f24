// Stand-in for DevExpress.XtraEditors.FilterEditorViewMode: how a filter editor shows a filter.
namespace DevExpress.XtraEditors {
	public enum FilterEditorViewMode { Visual, Text, VisualAndText, TextAndVisual }
}
