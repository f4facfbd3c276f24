// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentRange: a stretch of a document, from Start up to End; a field's code range also knows its field.
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.API.Native {
	public class DocumentRange {
		internal DocumentRange(DocumentModel documentModel, int start, int end, Model.Field codeOf = null) {
			DocumentModel = documentModel;
			Start = new DocumentPosition(start);
			End = new DocumentPosition(end);
			CodeOf = codeOf;
		}
		internal DocumentModel DocumentModel { get; private set; }
		internal Model.Field CodeOf { get; private set; }
		public DocumentPosition Start { get; private set; }
		public DocumentPosition End { get; private set; }
		public int Length { get { return End.ToInt() - Start.ToInt(); } }
	}
}
