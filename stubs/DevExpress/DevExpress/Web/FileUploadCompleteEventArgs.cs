// Stand-in for DevExpress.Web.FileUploadCompleteEventArgs: the file an upload brought.
using System;
namespace DevExpress.Web {
	public class FileUploadCompleteEventArgs : EventArgs {
		public FileUploadCompleteEventArgs(UploadedFile uploadedFile) { UploadedFile = uploadedFile; }
		public UploadedFile UploadedFile { get; private set; }
	}
	public delegate void FileUploadCompleteEventHandler(object sender, FileUploadCompleteEventArgs e);
}
