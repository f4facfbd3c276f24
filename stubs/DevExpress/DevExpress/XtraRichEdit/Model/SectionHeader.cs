// Stand-in for the rich-edit model's SectionHeader: a page header.
namespace DevExpress.XtraRichEdit.Model {
	public class SectionHeader : SectionHeaderFooterBase {
		public SectionHeader(DocumentModel documentModel, HeaderFooterType type) : base(documentModel, type) { }
	}
}
