// Stand-in for the rich-edit model's Section: a run of pages with one page set-up, from a start position, and its headers and footers.
namespace DevExpress.XtraRichEdit.Model {
	public class Section {
		public Section(DocumentModel documentModel) {
			DocumentModel = documentModel;
			Headers = new SectionHeadersFooters<SectionHeader, HeaderIndex>();
			Footers = new SectionHeadersFooters<SectionFooter, FooterIndex>();
			PageWidth = 12240;
			PageHeight = 15840;
			Margin = 1440;
		}
		public DocumentModel DocumentModel { get; private set; }
		public DocumentLogPosition Start { get; set; }
		public int PageWidth { get; set; }
		public int PageHeight { get; set; }
		public int Margin { get; set; }
		public bool Landscape { get; set; }
		public SectionHeadersFooters<SectionHeader, HeaderIndex> Headers { get; private set; }
		public SectionHeadersFooters<SectionFooter, FooterIndex> Footers { get; private set; }
	}
}
