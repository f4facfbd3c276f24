// Stand-in for DevExpress.XtraSpellChecker.SuggestionCollection: the words offered for a misspelt one, nearest first.
using System.Collections.Generic;
namespace DevExpress.XtraSpellChecker {
	public class SuggestionCollection : List<string> {
		public string[] ToStringArray() { return ToArray(); }
	}
}
