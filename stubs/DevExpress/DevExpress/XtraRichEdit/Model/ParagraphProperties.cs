// Stand-in for the rich-edit model's ParagraphProperties: the paragraph formatting of a paragraph, style or list level.
using System.Drawing;
namespace DevExpress.XtraRichEdit.Model {
	public class ParagraphProperties {
		public ParagraphProperties() { Info = new ParagraphFormattingInfo(); }
		public ParagraphFormattingInfo Info { get; private set; }
		public Color BackColor { get { return Info.BackColor; } set { Info.BackColor = value; } }
		public ParagraphFormattingBase GetInfoForModification() { return new ParagraphFormattingBase(Info.Clone()); }
		public void ReplaceInfo(ParagraphFormattingBase newInfo, DocumentModelChangeActions changeActions) { Info = newInfo.Info; }
	}
}
