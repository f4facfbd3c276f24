// Stand-in for the rich-edit model's SectionFooter: a page footer.
namespace DevExpress.XtraRichEdit.Model {
	public class SectionFooter : SectionHeaderFooterBase {
		public SectionFooter(DocumentModel documentModel, HeaderFooterType type) : base(documentModel, type) { }
	}
}
