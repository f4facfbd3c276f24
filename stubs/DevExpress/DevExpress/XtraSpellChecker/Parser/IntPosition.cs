// Stand-in for DevExpress.XtraSpellChecker.Parser.IntPosition: a character offset in plain checked text.
namespace DevExpress.XtraSpellChecker.Parser {
	public class IntPosition : Position {
		public IntPosition(int position) { ActualIntPosition = position; }
		public int ActualIntPosition { get; private set; }
	}
}
