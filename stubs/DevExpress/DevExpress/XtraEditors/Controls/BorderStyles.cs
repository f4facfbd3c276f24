// Stand-in for DevExpress.XtraEditors.Controls.BorderStyles: the border an editor or item is drawn with.
namespace DevExpress.XtraEditors.Controls {
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}
