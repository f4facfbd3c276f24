// Stand-in for DevExpress.Web.FileManagerFileOpenedEventArgs: the file a file manager opened.
using System;
namespace DevExpress.Web {
	public class FileManagerFileOpenedEventArgs : EventArgs {
		public FileManagerFileOpenedEventArgs(FileManagerFile file) { File = file; }
		public FileManagerFile File { get; private set; }
	}
	public delegate void FileManagerFileOpenedEventHandler(object source, FileManagerFileOpenedEventArgs e);
}
