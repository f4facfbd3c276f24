// Stand-in for DevExpress.XtraRichEdit.API.Native.Implementation.NativeSubDocument: the programming view of a document model: its text, fields and tables by position, text and RTF read and inserted, content appended.
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraRichEdit.Export.Rtf;
using DevExpress.XtraRichEdit.Import.Rtf;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.API.Native.Implementation {
	public class NativeSubDocument {
		public NativeSubDocument(DocumentModel documentModel) { DocumentModel = documentModel; }
		public DocumentModel DocumentModel { get; private set; }
		PieceTable PieceTable { get { return DocumentModel.MainPieceTable; } }

		public DocumentRange Range { get { return new DocumentRange(DocumentModel, 0, FlatText().Length); } }
		public FieldCollection Fields { get { PieceTable.UpdatePositions(); return new FieldCollection(PieceTable.Fields); } }
		public TableCollection Tables { get { return new TableCollection(PieceTable.Tables); } }
		public DocumentPosition CreatePosition(int start) { return new DocumentPosition(start); }

		// A field's code range reads as its code; any other range as its text, with "\r\n" between paragraphs.
		public string GetText(DocumentRange range) {
			if (range.CodeOf != null) return range.CodeOf.CodeText;
			string text = FlatText();
			int start = System.Math.Min(range.Start.ToInt(), text.Length), end = System.Math.Min(range.End.ToInt(), text.Length);
			return text.Substring(start, System.Math.Max(0, end - start)).Replace("\r", "\r\n");
		}
		public string GetRtfText(DocumentRange range) {
			DocumentModel part = new DocumentModel();
			bool first = true;
			foreach (Paragraph paragraph in PieceTable.Paragraphs) {
				List<TextRunBase> runs = new List<TextRunBase>();
				foreach (TextRunBase run in paragraph.Runs)
					if (run.Start.ToInt() >= range.Start.ToInt() && run.Start.ToInt() < range.End.ToInt()) runs.Add(run);
				if (runs.Count == 0) continue;
				Paragraph target = first ? part.MainPieceTable.Paragraphs[0] : part.MainPieceTable.AddParagraph();
				first = false;
				foreach (TextRunBase run in runs) target.AddRun(CopyRun(run, part.MainPieceTable, null));
			}
			return RtfExporter.Export(part);
		}
		public void InsertText(DocumentPosition position, string text) {
			InsertRuns(position.ToInt(), new List<TextRunBase> { new TextRun(text) });
		}
		// The RTF's paragraphs go in as one stretch of text, a line break between them.
		public void InsertRtfText(DocumentPosition position, string rtfText) {
			DocumentModel part = new DocumentModel();
			RtfImporter.Import(part, rtfText);
			List<TextRunBase> runs = new List<TextRunBase>();
			foreach (Paragraph paragraph in part.MainPieceTable.Paragraphs) {
				if (paragraph.Runs.Count == 0) continue;
				if (runs.Count > 0) runs.Add(new TextRun("\v"));
				foreach (TextRunBase run in paragraph.Runs) runs.Add(CopyRun(run, PieceTable, null));
			}
			InsertRuns(position.ToInt(), runs);
		}
		public void AppendText(string text) {
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				Paragraph paragraph = i == 0 ? PieceTable.Paragraphs[PieceTable.Paragraphs.Count - 1] : PieceTable.AddParagraph();
				if (lines[i].Length > 0) paragraph.AddRun(new TextRun(lines[i]));
			}
		}
		// The paragraphs the range touches are copied to the end: the first joins the last paragraph here, the others follow it.
		public void AppendDocumentContent(DocumentRange range) {
			PieceTable source = range.DocumentModel.MainPieceTable;
			source.UpdatePositions();
			bool first = true;
			foreach (Paragraph paragraph in source.Paragraphs) {
				int start = paragraph.LogPosition.ToInt();
				if (start + paragraph.Length <= range.Start.ToInt() || start >= System.Math.Max(range.End.ToInt(), range.Start.ToInt() + 1)) continue;
				Paragraph target = first ? PieceTable.Paragraphs[PieceTable.Paragraphs.Count - 1] : PieceTable.AddParagraph();
				first = false;
				foreach (TextRunBase run in paragraph.Runs) target.AddRun(CopyRun(run, PieceTable, null));
			}
		}

		// A copy of a run for another piece table: a field keeps its code and result unless a text replaces it.
		internal static TextRun CopyRun(TextRunBase run, PieceTable pieceTable, string text) {
			TextRun textRun = run as TextRun;
			TextRun copy = text == null && textRun != null && textRun.Field != null
				? new TextRun(new Model.Field(pieceTable, textRun.Field.CodeText, textRun.Field.Result))
				: new TextRun(text ?? run.Text);
			copy.CharacterProperties.ReplaceInfo(new CharacterFormattingBase(run.CharacterProperties.Info.Clone()), DocumentModelChangeActions.None);
			copy.CharacterStyleIndex = run.CharacterStyleIndex;
			return copy;
		}

		// The text by position: each run's text and one "\r" for each paragraph mark.
		string FlatText() {
			StringBuilder text = new StringBuilder();
			foreach (Paragraph paragraph in PieceTable.Paragraphs) text.Append(paragraph.Text).Append('\r');
			return text.ToString();
		}

		// Inserts the runs at a position, splitting a text run that the position falls inside.
		void InsertRuns(int position, List<TextRunBase> newRuns) {
			PieceTable.UpdatePositions();
			Paragraph paragraph = PieceTable.Paragraphs[PieceTable.FindParagraphIndex(new DocumentLogPosition(position)).ToInt()];
			int index = paragraph.Runs.Count;
			for (int i = 0; i < paragraph.Runs.Count; i++) {
				TextRunBase run = paragraph.Runs[i];
				int start = run.Start.ToInt();
				if (position <= start) { index = i; break; }
				if (position < start + run.Length) {
					TextRun textRun = run as TextRun;
					if (textRun != null && textRun.Field == null) {
						paragraph.RemoveRun(run);
						paragraph.InsertRun(i, CopyRun(run, PieceTable, run.Text.Substring(position - start)));
						paragraph.InsertRun(i, CopyRun(run, PieceTable, run.Text.Substring(0, position - start)));
						index = i + 1;
					}
					else index = i + 1;
					break;
				}
			}
			foreach (TextRunBase run in newRuns) paragraph.InsertRun(index++, run);
		}
	}
}
