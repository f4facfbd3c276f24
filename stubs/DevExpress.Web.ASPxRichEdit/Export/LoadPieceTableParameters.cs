// Stand-in for the web rich edit's LoadPieceTableParameters: a piece table (or part of one) still to be sent to the client, in chunks of a given size.
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class LoadPieceTableParameters {
		public LoadPieceTableParameters(object owner, PieceTable pieceTable, int maxChunkLength) : this(owner, pieceTable, 0, int.MaxValue, maxChunkLength) { }
		public LoadPieceTableParameters(object owner, PieceTable pieceTable, int startPosition, int length, int maxChunkLength) {
			Owner = owner; PieceTable = pieceTable; StartPosition = startPosition; Length = length; MaxChunkLength = maxChunkLength;
		}
		public object Owner { get; private set; }
		public PieceTable PieceTable { get; private set; }
		public int StartPosition { get; private set; }
		public int Length { get; private set; }
		public int MaxChunkLength { get; private set; }
	}
}
