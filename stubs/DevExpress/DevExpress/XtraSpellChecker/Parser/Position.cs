// Stand-in for DevExpress.XtraSpellChecker.Parser.Position: a place or length in checked text.
namespace DevExpress.XtraSpellChecker.Parser {
	public abstract class Position { }
}
