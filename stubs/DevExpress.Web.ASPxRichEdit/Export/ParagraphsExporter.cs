// Stand-in for the web rich edit's ParagraphsExporter: the paragraphs of a range: their place, length, format, style and list.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class ParagraphsExporter {
		public static ArrayList ToHashtableList(ParagraphFormattingExporter paragraphFormattingExporter, PieceTable pieceTable, DocumentLogPosition start, int length) {
			ArrayList result = new ArrayList();
			DocumentLogPosition end = length == int.MaxValue ? pieceTable.DocumentEndLogPosition + 1 : start + length;
			foreach (Paragraph paragraph in pieceTable.Paragraphs) {
				if (paragraph.LogPosition + paragraph.Length <= start || !(paragraph.LogPosition < end)) continue;
				result.Add(new Hashtable {
					{ "logPosition", paragraph.LogPosition.ToInt() }, { "length", paragraph.Length },
					{ "format", paragraphFormattingExporter.GetIndex(paragraph.ParagraphProperties.Info) }, { "style", paragraph.ParagraphStyleIndex },
					{ "list", paragraph.NumberingListIndex.ToInt() }, { "listLevel", paragraph.ListLevelIndex } });
			}
			return result;
		}
	}
}
