// Stand-in for DevExpress.Web.ASPxSpellChecker.Native.WebSpellChecker: checks text against its dictionaries, reporting unknown words (with the nearest known words) and words written twice.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.Parser;
namespace DevExpress.Web.ASPxSpellChecker.Native {
	public class WebSpellChecker : IDisposable {
		public WebSpellChecker() {
			OptionsSpelling = new SpellingOptions();
			Dictionaries = new List<SpellCheckerDictionaryBase>();
			LevenshteinDistance = 4;
			SuggestionCount = 5;
			Culture = CultureInfo.InvariantCulture;
		}
		public int LevenshteinDistance { get; set; }
		public int SuggestionCount { get; set; }
		public CultureInfo Culture { get; set; }
		public SpellingOptions OptionsSpelling { get; private set; }
		public List<SpellCheckerDictionaryBase> Dictionaries { get; private set; }
		public event NotInDictionaryWordFoundEventHandler NotInDictionaryWordFound;
		public event RepeatedWordFoundEventHandler RepeatedWordFound;
		public void Check(string text) {
			string previous = null;
			foreach (Match match in Regex.Matches(text ?? string.Empty, @"[\w@.:/'-]*\w")) {
				string word = match.Value;
				if (!IsSkipped(word)) {
					if (previous != null && string.Equals(previous, word, StringComparison.OrdinalIgnoreCase)) {
						if (OptionsSpelling.IgnoreRepeatedWords != DefaultBoolean.True && RepeatedWordFound != null)
							RepeatedWordFound(this, new RepeatedWordFoundEventArgs(word, new IntPosition(match.Index), new IntPosition(word.Length)));
					}
					else if (!Dictionaries.Any(d => d.Contains(word)) && NotInDictionaryWordFound != null)
						NotInDictionaryWordFound(this, new NotInDictionaryWordFoundEventArgs(word, new IntPosition(match.Index), new IntPosition(word.Length), Suggest(word)));
				}
				previous = word;
			}
		}
		bool IsSkipped(string word) {
			if (OptionsSpelling.IgnoreEmails == DefaultBoolean.True && word.Contains("@")) return true;
			if (OptionsSpelling.IgnoreUri == DefaultBoolean.True && (word.Contains("://") || word.StartsWith("www.", StringComparison.OrdinalIgnoreCase))) return true;
			if (OptionsSpelling.IgnoreWordsWithNumbers == DefaultBoolean.True && word.Any(char.IsDigit)) return true;
			if (OptionsSpelling.IgnoreUpperCaseWords == DefaultBoolean.True && word.Length > 1 && word.All(c => !char.IsLetter(c) || char.IsUpper(c))) return true;
			if (OptionsSpelling.IgnoreMixedCaseWords == DefaultBoolean.True && word.Skip(1).Any(char.IsUpper) && word.Skip(1).Any(char.IsLower)) return true;
			return false;
		}
		SuggestionCollection Suggest(string word) {
			SuggestionCollection result = new SuggestionCollection();
			result.AddRange(Dictionaries.SelectMany(d => d.Words).Distinct()
				.Select(w => new { Word = w, Distance = Distance(word.ToLowerInvariant(), w.ToLowerInvariant()) })
				.Where(s => s.Distance <= LevenshteinDistance).OrderBy(s => s.Distance).Take(SuggestionCount).Select(s => s.Word));
			return result;
		}
		static int Distance(string a, string b) {
			int[,] d = new int[a.Length + 1, b.Length + 1];
			for (int i = 0; i <= a.Length; i++) d[i, 0] = i;
			for (int j = 0; j <= b.Length; j++) d[0, j] = j;
			for (int i = 1; i <= a.Length; i++)
				for (int j = 1; j <= b.Length; j++)
					d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
			return d[a.Length, b.Length];
		}
		public void Dispose() { NotInDictionaryWordFound = null; RepeatedWordFound = null; }
	}
}
