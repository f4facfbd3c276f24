// Stand-in for DevExpress.Spreadsheet.CellValue: the value of a worksheet cell, as text.
namespace DevExpress.Spreadsheet {
	public class CellValue {
		public static readonly CellValue Empty = new CellValue("");
		public CellValue(string text) { TextValue = text ?? ""; }
		public string TextValue { get; private set; }
		public bool IsEmpty { get { return TextValue.Length == 0; } }
		public override string ToString() { return TextValue; }
	}
}
