// Stand-in for the web rich edit's CharacterFormattingExporter: the character formats of a document by number; applies a client's character format to the model.
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class CharacterFormattingExporter : CacheByIndex<CharacterFormattingInfo> {
		readonly WebFontInfoCache fontInfoCache;
		public CharacterFormattingExporter(WebFontInfoCache fontInfoCache) { this.fontInfoCache = fontInfoCache; }
		protected override Hashtable getHashtable(CharacterFormattingInfo item) { return CharacterFormattingInfoExporter.ToHashtable(item, fontInfoCache); }
		public static void ApplyHashtableToCharacterProperties(CharacterProperties properties, Hashtable ht, WebFontInfoCache fontInfoCache, DocumentModel documentModel) {
			if (ht == null) return;
			CharacterFormattingBase info = properties.GetInfoForModification();
			RestoreInfo(ht, info, fontInfoCache, documentModel);
			properties.ReplaceInfo(info, DocumentModelChangeActions.Redraw);
		}
		public static void RestoreInfo(Hashtable ht, CharacterFormattingBase target, WebFontInfoCache fontInfoCache, DocumentModel documentModel) {
			if (ht == null) return;
			CharacterFormattingInfo info = target.Info;
			if (ht["fontName"] != null) info.FontName = fontInfoCache.GetName(Convert.ToInt32(ht["fontName"]));
			if (ht["fontSize"] != null) info.DoubleFontSize = Convert.ToInt32(ht["fontSize"]);
			if (ht["bold"] != null) info.FontBold = Convert.ToBoolean(ht["bold"]);
			if (ht["italic"] != null) info.FontItalic = Convert.ToBoolean(ht["italic"]);
			if (ht["underline"] != null) info.FontUnderline = Convert.ToBoolean(ht["underline"]);
			if (ht["foreColor"] != null) info.ForeColor = Color.FromArgb(Convert.ToInt32(ht["foreColor"]));
			if (ht["backColor"] != null) info.BackColor = Color.FromArgb(Convert.ToInt32(ht["backColor"]));
		}
	}
}
