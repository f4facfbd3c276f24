// Stand-in for the rich-edit model's ParagraphFormattingChangeType: the kinds of paragraph formatting change.
namespace DevExpress.XtraRichEdit.Model {
	public enum ParagraphFormattingChangeType { ParagraphFormatting, Alignment, Indent, Spacing }
}
