// Stand-in for the web rich edit's ParagraphFormattingInfoExporter: a paragraph's alignment, indents, spacing and shading as a hashtable.
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class ParagraphFormattingInfoExporter {
		public static Hashtable ToHashtable(ParagraphFormattingInfo info) {
			return new Hashtable {
				{ "alignment", info.Alignment }, { "leftIndent", info.LeftIndent }, { "rightIndent", info.RightIndent }, { "firstLineIndent", info.FirstLineIndent },
				{ "spacingBefore", info.SpacingBefore }, { "spacingAfter", info.SpacingAfter }, { "backColor", info.BackColor.ToArgb() } };
		}
	}
}
