// Stand-in for the rich-edit model's SectionHeaderFooterBase: a header or footer: its own piece table and the pages it is for.
namespace DevExpress.XtraRichEdit.Model {
	public abstract class SectionHeaderFooterBase {
		protected SectionHeaderFooterBase(DocumentModel documentModel, HeaderFooterType type) {
			DocumentModel = documentModel;
			Type = type;
			PieceTable = new PieceTable(documentModel);
		}
		public DocumentModel DocumentModel { get; private set; }
		public PieceTable PieceTable { get; private set; }
		public HeaderFooterType Type { get; private set; }
		public void OverrideType(HeaderFooterType type) { Type = type; }
	}
}
