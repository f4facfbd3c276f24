// Stand-in for the rich-edit model's SectionIndex: the number of a section.
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public struct SectionIndex : IConvertToInt<SectionIndex> {
		readonly int value;
		public SectionIndex(int value) { this.value = value; }
		public int ToInt() { return value; }
	}
}
