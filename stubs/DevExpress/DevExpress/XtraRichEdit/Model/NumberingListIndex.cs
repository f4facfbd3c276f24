// Stand-in for the rich-edit model's NumberingListIndex: the number of a list, or one of the two "no list" marks.
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public struct NumberingListIndex : IConvertToInt<NumberingListIndex> {
		public static readonly NumberingListIndex ListIndexNotSetted = new NumberingListIndex(-1);
		public static readonly NumberingListIndex NoNumberingList = new NumberingListIndex(-2);
		readonly int value;
		public NumberingListIndex(int value) { this.value = value; }
		public int ToInt() { return value; }
		public static bool operator ==(NumberingListIndex a, NumberingListIndex b) { return a.value == b.value; }
		public static bool operator !=(NumberingListIndex a, NumberingListIndex b) { return a.value != b.value; }
		public override bool Equals(object obj) { return obj is NumberingListIndex && ((NumberingListIndex)obj).value == value; }
		public override int GetHashCode() { return value; }
	}
}
