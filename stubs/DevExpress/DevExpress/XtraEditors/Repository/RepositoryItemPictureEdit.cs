// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit: a picture editor's settings.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemPictureEdit : RepositoryItem {
		PictureSizeMode sizeMode;
		public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnPropertiesChanged(); } }
		public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
	}
}
