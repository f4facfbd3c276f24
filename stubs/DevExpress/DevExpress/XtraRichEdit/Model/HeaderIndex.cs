// Stand-in for the rich-edit model's HeaderIndex: the number of a header in the document's headers.
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public struct HeaderIndex : IConvertToInt<HeaderIndex> {
		readonly int value;
		public HeaderIndex(int value) { this.value = value; }
		public int ToInt() { return value; }
	}
}
