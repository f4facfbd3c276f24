// Stand-in for the rich-edit model's FooterIndex: the number of a footer in the document's footers.
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public struct FooterIndex : IConvertToInt<FooterIndex> {
		readonly int value;
		public FooterIndex(int value) { this.value = value; }
		public int ToInt() { return value; }
	}
}
