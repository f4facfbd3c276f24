// Stand-in for DevExpress.Web.Office.Internal.ResponseFileInfo: a file sent in an answer: its name, bytes, and whether it is an attachment.
namespace DevExpress.Web.Office.Internal {
	public class ResponseFileInfo {
		public ResponseFileInfo(string fileName, byte[] content) { FileName = fileName; Content = content; }
		public string FileName { get; private set; }
		public byte[] Content { get; private set; }
		public bool AsAttachment { get; set; }
	}
}
