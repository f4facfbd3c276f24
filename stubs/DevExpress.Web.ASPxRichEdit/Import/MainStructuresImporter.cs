// Stand-in for the web rich edit's MainStructuresImporter: rebuilds a piece table's paragraphs and text from the client's paragraphs and chunks (and the main text's sections).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.Web.ASPxRichEdit.Export;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Import {
	public class MainStructuresImporter {
		readonly Dictionary<int, PieceTable> allPieceTables;
		readonly PieceTable pieceTable;
		readonly WebCaches webCaches;
		public MainStructuresImporter(Dictionary<int, PieceTable> allPieceTables, PieceTable pieceTable, WebCaches webCaches) {
			this.allPieceTables = allPieceTables;
			this.pieceTable = pieceTable;
			this.webCaches = webCaches;
		}
		public void Import(ArrayList jsonSections, ArrayList jsonParagraphs, ArrayList jsonChunks) {
			StringBuilder text = new StringBuilder();
			foreach (Hashtable chunk in jsonChunks.Cast<Hashtable>().OrderBy(c => Convert.ToInt32(c["start"]))) {
				int start = Convert.ToInt32(chunk["start"]);
				if (text.Length < start) text.Append(' ', start - text.Length);
				text.Append((string)chunk["text"]);
			}
			pieceTable.Paragraphs.Clear();
			foreach (Hashtable json in jsonParagraphs) {
				Paragraph paragraph = pieceTable.AddParagraph();
				int start = Math.Min(Convert.ToInt32(json["logPosition"]), text.Length);
				int length = Math.Min(Convert.ToInt32(json["length"]) - 1, text.Length - start);
				if (length > 0) paragraph.AddRun(new TextRun(text.ToString(start, length)));
			}
			if (pieceTable.Paragraphs.Count == 0) pieceTable.AddParagraph();
			if (pieceTable != pieceTable.DocumentModel.MainPieceTable || jsonSections == null) return;
			SectionCollection sections = pieceTable.DocumentModel.Sections;
			for (int i = sections.Count; i < jsonSections.Count; i++)
				sections.Add(new Section(pieceTable.DocumentModel) { Start = new DocumentLogPosition(JSONImportHelper.HtValue<int>((Hashtable)jsonSections[i], JSONSection.StartPos)) });
		}
	}
}
