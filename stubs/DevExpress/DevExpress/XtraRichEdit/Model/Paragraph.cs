// Stand-in for the rich-edit model's Paragraph: a paragraph: its runs, its place, its style and its list.
using System.Collections.Generic;
using System.Text;
namespace DevExpress.XtraRichEdit.Model {
	public class Paragraph {
		readonly List<TextRunBase> runs = new List<TextRunBase>();
		public Paragraph(PieceTable pieceTable) {
			PieceTable = pieceTable;
			NumberingListIndex = NumberingListIndex.NoNumberingList;
			ParagraphProperties = new ParagraphProperties();
		}
		public PieceTable PieceTable { get; private set; }
		public IList<TextRunBase> Runs { get { return runs.AsReadOnly(); } }
		public ParagraphProperties ParagraphProperties { get; private set; }
		public int ParagraphStyleIndex { get; set; }
		public NumberingListIndex NumberingListIndex { get; set; }
		public int ListLevelIndex { get; set; }
		public DocumentLogPosition LogPosition { get; internal set; }
		// The runs and the paragraph mark.
		public int Length { get { int length = 1; foreach (TextRunBase run in runs) length += run.Length; return length; } }
		public string Text { get { StringBuilder text = new StringBuilder(); foreach (TextRunBase run in runs) text.Append(run.Text); return text.ToString(); } }
		public bool IsInList() { return NumberingListIndex.ToInt() >= 0; }
		public void AddRun(TextRunBase run) {
			run.Paragraph = this;
			runs.Add(run);
			TextRun textRun = run as TextRun;
			if (textRun != null && textRun.Field != null) PieceTable.Fields.Add(textRun.Field);
			PieceTable.UpdatePositions();
		}
		// Inserts a run before the run at index (at the end when index is the count); the piece table's fields stay in document order.
		public void InsertRun(int index, TextRunBase run) {
			run.Paragraph = this;
			runs.Insert(index, run);
			PieceTable.UpdatePositions();
			TextRun textRun = run as TextRun;
			if (textRun != null && textRun.Field != null) {
				PieceTable.Fields.Add(textRun.Field);
				PieceTable.Fields.Sort((a, b) => a.Code.Start.CompareTo(b.Code.Start));
			}
		}
		public void RemoveRun(TextRunBase run) {
			runs.Remove(run);
			TextRun textRun = run as TextRun;
			if (textRun != null && textRun.Field != null) PieceTable.Fields.Remove(textRun.Field);
			PieceTable.UpdatePositions();
		}
	}
}
