// Stand-in for DevExpress.Web.UploadedFile: a file posted to an ASPxUploadControl.
using System.Web;
namespace DevExpress.Web {
	public class UploadedFile {
		readonly HttpPostedFile file;
		public UploadedFile(HttpPostedFile file) { this.file = file; }
		public string FileName { get { return file.FileName; } }
		public System.IO.Stream FileContent { get { return file.InputStream; } }
		public void SaveAs(string fileName) { file.SaveAs(fileName); }
	}
}
