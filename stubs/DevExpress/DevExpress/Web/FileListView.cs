// Stand-in for DevExpress.Web.FileListView: how a file manager lists its files.
namespace DevExpress.Web {
	public enum FileListView { Thumbnails, Details }
}
