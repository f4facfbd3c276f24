// Stand-in for DevExpress.XtraRichEdit.API.Native.Implementation.NativeDocument: the programming view of a whole document.
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.API.Native.Implementation {
	public class NativeDocument : NativeSubDocument, Document {
		public NativeDocument(DocumentModel documentModel) : base(documentModel) { }
	}
}
