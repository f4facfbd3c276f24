// Stand-in for DevExpress.XtraSpellChecker.NotInDictionaryWordFoundEventArgs: a word that no dictionary holds, where it is, and the suggestions for it.
using System;
using DevExpress.XtraSpellChecker.Parser;
namespace DevExpress.XtraSpellChecker {
	public class NotInDictionaryWordFoundEventArgs : EventArgs {
		public NotInDictionaryWordFoundEventArgs(string word, Position startPosition, Position length, SuggestionCollection suggestions) { Word = word; StartPosition = startPosition; Length = length; Suggestions = suggestions; }
		public string Word { get; private set; }
		public Position StartPosition { get; private set; }
		public Position Length { get; private set; }
		public SuggestionCollection Suggestions { get; private set; }
	}
	public delegate void NotInDictionaryWordFoundEventHandler(object sender, NotInDictionaryWordFoundEventArgs e);
}
