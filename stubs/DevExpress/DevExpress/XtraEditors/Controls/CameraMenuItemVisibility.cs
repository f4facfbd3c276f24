// Stand-in for DevExpress.XtraEditors.Controls.CameraMenuItemVisibility: whether a picture editor offers its camera item.
namespace DevExpress.XtraEditors.Controls {
	public enum CameraMenuItemVisibility { Auto, Always, Never }
}
