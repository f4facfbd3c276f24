// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentPosition: a character position in a document.
namespace DevExpress.XtraRichEdit.API.Native {
	public class DocumentPosition {
		readonly int position;
		internal DocumentPosition(int position) { this.position = position; }
		public int ToInt() { return position; }
	}
}
