// Stand-in for DevExpress.Web.FileManagerSettingsUpload: whether a file manager offers an upload.
namespace DevExpress.Web {
	public class FileManagerSettingsUpload {
		public bool Enabled { get; set; } = true;
	}
}
