// Stand-in for the rich-edit model's CharacterFormattingInfo: a run's font and colours (an empty font name or zero size means "as the default").
using System.Drawing;
namespace DevExpress.XtraRichEdit.Model {
	public class CharacterFormattingInfo {
		public string FontName { get; set; }
		public int DoubleFontSize { get; set; }
		public bool FontBold { get; set; }
		public bool FontItalic { get; set; }
		public bool FontUnderline { get; set; }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public CharacterFormattingInfo Clone() { return (CharacterFormattingInfo)MemberwiseClone(); }
		public CharacterFormattingInfo MergeWith(CharacterFormattingInfo defaults) {
			CharacterFormattingInfo result = Clone();
			if (string.IsNullOrEmpty(result.FontName)) result.FontName = defaults.FontName;
			if (result.DoubleFontSize == 0) result.DoubleFontSize = defaults.DoubleFontSize;
			if (result.ForeColor.IsEmpty) result.ForeColor = defaults.ForeColor;
			if (result.BackColor.IsEmpty) result.BackColor = defaults.BackColor;
			return result;
		}
	}
}
