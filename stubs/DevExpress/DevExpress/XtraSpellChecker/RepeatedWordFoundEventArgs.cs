// Stand-in for DevExpress.XtraSpellChecker.RepeatedWordFoundEventArgs: a word written twice in a row, and where.
using System;
using DevExpress.XtraSpellChecker.Parser;
namespace DevExpress.XtraSpellChecker {
	public class RepeatedWordFoundEventArgs : EventArgs {
		public RepeatedWordFoundEventArgs(string word, Position startPosition, Position length) { Word = word; StartPosition = startPosition; Length = length; }
		public string Word { get; private set; }
		public Position StartPosition { get; private set; }
		public Position Length { get; private set; }
	}
	public delegate void RepeatedWordFoundEventHandler(object sender, RepeatedWordFoundEventArgs e);
}
