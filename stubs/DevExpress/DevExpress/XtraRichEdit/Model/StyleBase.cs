// Stand-in for the rich-edit model's StyleBase: a named style of a document.
namespace DevExpress.XtraRichEdit.Model {
	public abstract class StyleBase {
		protected StyleBase(DocumentModel documentModel, string styleName) { DocumentModel = documentModel; StyleName = styleName; }
		public DocumentModel DocumentModel { get; private set; }
		public string StyleName { get; set; }
	}
}
