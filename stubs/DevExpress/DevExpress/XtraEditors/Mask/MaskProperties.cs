// Stand-in for DevExpress.XtraEditors.Mask.MaskProperties: an editor's input mask (kept; typing is not restricted here).
namespace DevExpress.XtraEditors.Mask {
	public class MaskProperties {
		public string EditMask { get; set; } = "";
		public MaskType MaskType { get; set; }
		public bool UseMaskAsDisplayFormat { get; set; }
	}
}
