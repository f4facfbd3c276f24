// Stand-in for the rich-edit model's ColorHelper: the colours a painter uses for text, cells and borders.
using System.Drawing;
using DevExpress.Office.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public static class ColorHelper {
		public static Color GetForeColor(IColorProvider colorProvider, CharacterFormattingInfo info) { return info.ForeColor; }
		public static Color GetBackColor(IColorProvider colorProvider, CharacterFormattingInfo info, bool useHighlight) { return info.BackColor; }
		public static Color GetBackgroundColor(TableCell cell) { return cell.Properties.BackgroundColor.IsEmpty ? Color.White : cell.Properties.BackgroundColor; }
		public static Color GetBorderColor(BorderBase border) { return border.Color; }
	}
}
