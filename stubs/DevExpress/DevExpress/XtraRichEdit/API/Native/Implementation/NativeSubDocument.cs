// Stand-in for DevExpress.XtraRichEdit.API.Native.Implementation.NativeSubDocument: the programming view of a document model.
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.API.Native.Implementation {
	public class NativeSubDocument {
		public NativeSubDocument(DocumentModel documentModel) { DocumentModel = documentModel; }
		public DocumentModel DocumentModel { get; private set; }
	}
}
