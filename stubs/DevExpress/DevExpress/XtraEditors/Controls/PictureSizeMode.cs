// Stand-in for DevExpress.XtraEditors.Controls.PictureSizeMode: how a picture fits its editor.
namespace DevExpress.XtraEditors.Controls {
	public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
}
