// Stand-in for DevExpress.XtraEditors.LabelAutoSizeMode: how a label control sizes itself.
namespace DevExpress.XtraEditors {
	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
}
