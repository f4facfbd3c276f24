// Stand-in for the web rich edit's CharacterFormattingInfoExporter: a run's font and colours as a hashtable.
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class CharacterFormattingInfoExporter {
		public static Hashtable ToHashtable(CharacterFormattingInfo info, WebFontInfoCache fontInfoCache) {
			return new Hashtable {
				{ "fontName", fontInfoCache.GetIndex(info.FontName) }, { "fontSize", info.DoubleFontSize }, { "bold", info.FontBold },
				{ "italic", info.FontItalic }, { "underline", info.FontUnderline }, { "foreColor", info.ForeColor.ToArgb() }, { "backColor", info.BackColor.ToArgb() } };
		}
	}
}
