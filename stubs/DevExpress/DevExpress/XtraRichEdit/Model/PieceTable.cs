// Stand-in for the rich-edit model's PieceTable: the content of the main text, a header, a footer or a text box: paragraphs of runs, fields, bookmarks, tables and editable ranges.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class PieceTable {
		static int nextId;
		public PieceTable(DocumentModel documentModel) {
			DocumentModel = documentModel;
			Id = nextId++;
			Paragraphs = new ParagraphCollection();
			Fields = new List<Field>();
			Bookmarks = new List<Bookmark>();
			Tables = new List<Table>();
			RangePermissions = new List<RangePermission>();
		}
		public DocumentModel DocumentModel { get; private set; }
		public int Id { get; private set; }
		public ParagraphCollection Paragraphs { get; private set; }
		public List<Field> Fields { get; private set; }
		public List<Bookmark> Bookmarks { get; private set; }
		public List<Table> Tables { get; private set; }
		public List<RangePermission> RangePermissions { get; private set; }
		public TextRunCollection Runs {
			get {
				TextRunCollection runs = new TextRunCollection();
				foreach (Paragraph paragraph in Paragraphs) runs.AddRange(paragraph.Runs);
				return runs;
			}
		}
		public DocumentLogPosition DocumentStartLogPosition { get { return DocumentLogPosition.Zero; } }
		// The position of the last paragraph mark.
		public DocumentLogPosition DocumentEndLogPosition {
			get {
				if (Paragraphs.Count == 0) return DocumentLogPosition.Zero;
				Paragraph last = Paragraphs[Paragraphs.Count - 1];
				return last.LogPosition + (last.Length - 1);
			}
		}
		public Paragraph AddParagraph() {
			Paragraph paragraph = new Paragraph(this);
			Paragraphs.Add(paragraph);
			UpdatePositions();
			return paragraph;
		}
		public void UpdatePositions() {
			DocumentLogPosition position = DocumentLogPosition.Zero;
			foreach (Paragraph paragraph in Paragraphs) {
				paragraph.LogPosition = position;
				foreach (TextRunBase run in paragraph.Runs) {
					run.Start = position;
					TextRun textRun = run as TextRun;
					if (textRun != null && textRun.Field != null) {
						textRun.Field.Code.Start = position;
						textRun.Field.Code.End = position + run.Length;
					}
					position = position + run.Length;
				}
				position = position + 1;
			}
		}
		public ParagraphIndex FindParagraphIndex(DocumentLogPosition position) {
			for (int i = 0; i < Paragraphs.Count; i++)
				if (position < Paragraphs[i].LogPosition + Paragraphs[i].Length) return new ParagraphIndex(i);
			return new ParagraphIndex(Paragraphs.Count - 1);
		}
		public Table InsertTable(DocumentLogPosition position, int rowCount, int cellCount) {
			Table table = new Table(this, rowCount, cellCount) { StartLogPosition = position };
			Tables.Add(table);
			return table;
		}
		public void ApplyCharacterStyle(DocumentLogPosition position, int length, int styleIndex, bool resetProperties) {
			DocumentLogPosition end = position + length;
			foreach (TextRunBase run in Runs)
				if (run.Start < end && run.Start + run.Length > position) run.CharacterStyleIndex = styleIndex;
		}
		// A range may be edited unless the document enforces protection and no permitted range holds it.
		public bool CanEditRange(DocumentLogPosition position, int length) {
			if (!DocumentModel.ProtectionProperties.EnforceProtection) return true;
			foreach (RangePermission permission in RangePermissions)
				if (permission.Start <= position && position + length <= permission.End) return true;
			return false;
		}
		public void RemoveNumberingFromParagraph(Paragraph paragraph) {
			paragraph.NumberingListIndex = NumberingListIndex.NoNumberingList;
			paragraph.ListLevelIndex = 0;
		}
		public void AddNumberingListToParagraph(Paragraph paragraph, NumberingListIndex numberingListIndex, int listLevelIndex) {
			paragraph.NumberingListIndex = numberingListIndex;
			paragraph.ListLevelIndex = listLevelIndex;
		}
	}
}
