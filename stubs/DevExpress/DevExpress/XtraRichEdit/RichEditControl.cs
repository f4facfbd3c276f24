// Stand-in for DevExpress.XtraRichEdit.RichEditControl: the rich-text editor control; it holds its document as a document server does and shows its text.
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;
namespace DevExpress.XtraRichEdit {
	public class RichEditControl : Control {
		readonly RichEditDocumentServer server = new RichEditDocumentServer();
		public Document Document { get { return server.Document; } }
		public void LoadDocument(string fileName, DocumentFormat format) {
			server.LoadDocument(fileName, format);
			Text = server.Text;
		}
	}
}
