// Stand-in for the rich-edit model's ParagraphFormattingBase: a copy of paragraph formatting that is being changed.
namespace DevExpress.XtraRichEdit.Model {
	public class ParagraphFormattingBase {
		public ParagraphFormattingBase(ParagraphFormattingInfo info) { Info = info; }
		public ParagraphFormattingInfo Info { get; private set; }
	}
}
