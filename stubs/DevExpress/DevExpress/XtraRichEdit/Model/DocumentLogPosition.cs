// Stand-in for the rich-edit model's DocumentLogPosition: a character position in a piece table.
using System;
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public struct DocumentLogPosition : IComparable<DocumentLogPosition>, IConvertToInt<DocumentLogPosition> {
		public static readonly DocumentLogPosition Zero = new DocumentLogPosition(0);
		readonly int value;
		public DocumentLogPosition(int value) { this.value = value; }
		public int ToInt() { return value; }
		public int CompareTo(DocumentLogPosition other) { return value.CompareTo(other.value); }
		public static DocumentLogPosition operator +(DocumentLogPosition position, int offset) { return new DocumentLogPosition(position.value + offset); }
		public static int operator -(DocumentLogPosition a, DocumentLogPosition b) { return a.value - b.value; }
		public static bool operator <(DocumentLogPosition a, DocumentLogPosition b) { return a.value < b.value; }
		public static bool operator >(DocumentLogPosition a, DocumentLogPosition b) { return a.value > b.value; }
		public static bool operator <=(DocumentLogPosition a, DocumentLogPosition b) { return a.value <= b.value; }
		public static bool operator >=(DocumentLogPosition a, DocumentLogPosition b) { return a.value >= b.value; }
		public override string ToString() { return value.ToString(); }
	}
}
