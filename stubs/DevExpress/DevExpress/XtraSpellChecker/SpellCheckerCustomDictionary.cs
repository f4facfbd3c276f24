// Stand-in for DevExpress.XtraSpellChecker.SpellCheckerCustomDictionary: the user's own word list, which grows as words are added and is written back to its file.
using System;
using System.Globalization;
using System.IO;
namespace DevExpress.XtraSpellChecker {
	public class SpellCheckerCustomDictionary : SpellCheckerDictionaryBase {
		public SpellCheckerCustomDictionary(string dictionaryPath, CultureInfo culture) : base(dictionaryPath, culture) { }
		public void AddWord(string word) {
			if (!words.Add(word) || string.IsNullOrEmpty(DictionaryPath)) return;
			File.AppendAllText(DictionaryPath, word + Environment.NewLine);
		}
	}
}
