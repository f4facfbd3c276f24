// Stand-in for DevExpress.XtraSpellChecker.SpellCheckerDictionaryBase: a word list read from a file, one word a line, for a culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
namespace DevExpress.XtraSpellChecker {
	public class SpellCheckerDictionaryBase {
		protected readonly HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public SpellCheckerDictionaryBase(string dictionaryPath, CultureInfo culture) { DictionaryPath = dictionaryPath; Culture = culture; }
		public string DictionaryPath { get; private set; }
		public CultureInfo Culture { get; private set; }
		public bool Loaded { get; private set; }
		public IEnumerable<string> Words { get { return words; } }
		public void Load() {
			words.Clear();
			if (!string.IsNullOrEmpty(DictionaryPath) && File.Exists(DictionaryPath))
				foreach (string line in File.ReadAllLines(DictionaryPath))
					if (line.Trim().Length > 0) words.Add(line.Trim());
			Loaded = true;
		}
		public bool Contains(string word) { return words.Contains(word); }
	}
}
