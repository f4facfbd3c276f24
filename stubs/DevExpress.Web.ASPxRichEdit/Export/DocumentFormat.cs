// Stand-in for the web rich edit's DocumentFormat: the document formats the client asks for by number.
namespace DevExpress.Web.ASPxRichEdit.Export {
	public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, ePub, Doc }
}
