// Stand-in for the rich-edit model's RangePermission: a range that a user or group may edit in a protected document.
namespace DevExpress.XtraRichEdit.Model {
	public class RangePermission {
		public RangePermission(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end) { PieceTable = pieceTable; Start = start; End = end; }
		public PieceTable PieceTable { get; private set; }
		public DocumentLogPosition Start { get; set; }
		public DocumentLogPosition End { get; set; }
		public int Length { get { return End - Start; } }
		public string UserName { get; set; }
		public string Group { get; set; }
	}
}
