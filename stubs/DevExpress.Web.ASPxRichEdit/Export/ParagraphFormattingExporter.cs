// Stand-in for the web rich edit's ParagraphFormattingExporter: the paragraph formats of a document by number; applies a client's paragraph format to the model.
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class ParagraphFormattingExporter : CacheByIndex<ParagraphFormattingInfo> {
		protected override Hashtable getHashtable(ParagraphFormattingInfo item) { return ParagraphFormattingInfoExporter.ToHashtable(item); }
		public static void ApplyHashtableToParagraphProperties(ParagraphProperties properties, Hashtable ht) {
			if (ht == null) return;
			ParagraphFormattingBase info = properties.GetInfoForModification();
			RestoreInfo(ht, info);
			properties.ReplaceInfo(info, DocumentModelChangeActions.Redraw);
		}
		public static void RestoreInfo(Hashtable ht, ParagraphFormattingBase target) {
			if (ht == null) return;
			ParagraphFormattingInfo info = target.Info;
			if (ht["alignment"] != null) info.Alignment = Convert.ToInt32(ht["alignment"]);
			if (ht["leftIndent"] != null) info.LeftIndent = Convert.ToInt32(ht["leftIndent"]);
			if (ht["rightIndent"] != null) info.RightIndent = Convert.ToInt32(ht["rightIndent"]);
			if (ht["firstLineIndent"] != null) info.FirstLineIndent = Convert.ToInt32(ht["firstLineIndent"]);
			if (ht["spacingBefore"] != null) info.SpacingBefore = Convert.ToInt32(ht["spacingBefore"]);
			if (ht["spacingAfter"] != null) info.SpacingAfter = Convert.ToInt32(ht["spacingAfter"]);
			if (ht["backColor"] != null) info.BackColor = Color.FromArgb(Convert.ToInt32(ht["backColor"]));
		}
	}
}
