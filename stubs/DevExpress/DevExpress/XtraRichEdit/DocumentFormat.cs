// Stand-in for DevExpress.XtraRichEdit.DocumentFormat: the document file formats.
namespace DevExpress.XtraRichEdit {
	public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, ePub, Doc }
}
