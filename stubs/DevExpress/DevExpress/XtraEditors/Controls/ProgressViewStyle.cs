// Stand-in for DevExpress.XtraEditors.Controls.ProgressViewStyle: a progress bar drawn in one colour (Solid) or as a blend of its two.
namespace DevExpress.XtraEditors.Controls {
	public enum ProgressViewStyle { Broken, Solid }
}
