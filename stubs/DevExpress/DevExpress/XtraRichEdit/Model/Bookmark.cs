// Stand-in for the rich-edit model's Bookmark: a named range of a piece table.
namespace DevExpress.XtraRichEdit.Model {
	public class Bookmark {
		public Bookmark(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end, string name) { PieceTable = pieceTable; Start = start; End = end; Name = name; }
		public PieceTable PieceTable { get; private set; }
		public DocumentLogPosition Start { get; set; }
		public DocumentLogPosition End { get; set; }
		public int Length { get { return End - Start; } }
		public string Name { get; set; }
	}
}
