// Stand-in for DevExpress.Web.FileManagerSettingsFileList: how a file manager lists its files.
namespace DevExpress.Web {
	public class FileManagerSettingsFileList {
		public FileListView View { get; set; }
	}
}
