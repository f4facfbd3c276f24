// Stand-in for DevExpress.XtraSpellChecker.SpellingOptions: which words a check skips.
using DevExpress.Utils;
namespace DevExpress.XtraSpellChecker {
	public class SpellingOptions {
		public DefaultBoolean IgnoreEmails { get; set; }
		public DefaultBoolean IgnoreMixedCaseWords { get; set; }
		public DefaultBoolean IgnoreRepeatedWords { get; set; }
		public DefaultBoolean IgnoreUpperCaseWords { get; set; }
		public DefaultBoolean IgnoreUri { get; set; }
		public DefaultBoolean IgnoreWordsWithNumbers { get; set; }
	}
}
