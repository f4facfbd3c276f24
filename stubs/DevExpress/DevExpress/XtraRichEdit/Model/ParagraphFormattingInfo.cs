// Stand-in for the rich-edit model's ParagraphFormattingInfo: a paragraph's alignment, indents, spacing and shading (twips).
using System.Drawing;
namespace DevExpress.XtraRichEdit.Model {
	public class ParagraphFormattingInfo {
		public int Alignment { get; set; }
		public int LeftIndent { get; set; }
		public int RightIndent { get; set; }
		public int FirstLineIndent { get; set; }
		public int SpacingBefore { get; set; }
		public int SpacingAfter { get; set; }
		public Color BackColor { get; set; }
		public ParagraphFormattingInfo Clone() { return (ParagraphFormattingInfo)MemberwiseClone(); }
	}
}
