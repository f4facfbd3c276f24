// Stand-in for the rich-edit model's AbstractNumberingListIndex: the number of a list template.
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public struct AbstractNumberingListIndex : IConvertToInt<AbstractNumberingListIndex> {
		readonly int value;
		public AbstractNumberingListIndex(int value) { this.value = value; }
		public int ToInt() { return value; }
	}
}
