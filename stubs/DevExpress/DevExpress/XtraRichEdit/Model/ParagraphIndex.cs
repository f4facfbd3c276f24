// Stand-in for the rich-edit model's ParagraphIndex: the number of a paragraph in its piece table.
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public struct ParagraphIndex : IConvertToInt<ParagraphIndex> {
		readonly int value;
		public ParagraphIndex(int value) { this.value = value; }
		public int ToInt() { return value; }
		public static ParagraphIndex operator ++(ParagraphIndex index) { return new ParagraphIndex(index.value + 1); }
	}
}
