// Stand-in for the rich-edit model's TextBoxContentType: the content of a text box: its own piece table.
namespace DevExpress.XtraRichEdit.Model {
	public class TextBoxContentType {
		public TextBoxContentType(DocumentModel documentModel) { PieceTable = new PieceTable(documentModel); }
		public PieceTable PieceTable { get; private set; }
	}
}
