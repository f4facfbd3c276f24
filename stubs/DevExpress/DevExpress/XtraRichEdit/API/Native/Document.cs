// Stand-in for DevExpress.XtraRichEdit.API.Native.Document: the document as the programming interface shows it.
namespace DevExpress.XtraRichEdit.API.Native {
	public interface Document {
		DocumentRange Range { get; }
		FieldCollection Fields { get; }
		TableCollection Tables { get; }
		DocumentPosition CreatePosition(int start);
		string GetText(DocumentRange range);
		string GetRtfText(DocumentRange range);
		void InsertText(DocumentPosition position, string text);
		void InsertRtfText(DocumentPosition position, string rtfText);
		void AppendText(string text);
		void AppendDocumentContent(DocumentRange range);
	}
}
