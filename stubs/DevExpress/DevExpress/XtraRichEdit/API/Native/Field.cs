// Stand-in for DevExpress.XtraRichEdit.API.Native.Field: a field of a document, with the range of its code.
namespace DevExpress.XtraRichEdit.API.Native {
	public class Field {
		internal Field(Model.Field field) {
			CodeRange = new DocumentRange(field.PieceTable.DocumentModel, field.Code.Start.ToInt(), field.Code.End.ToInt(), field);
		}
		public DocumentRange CodeRange { get; private set; }
	}
}
