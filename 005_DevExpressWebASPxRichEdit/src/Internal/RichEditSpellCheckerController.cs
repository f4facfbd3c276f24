/*
 * Runs a WebSpellChecker over a string and returns each reported problem as a Hashtable keyed by
 * small integer field codes. The constructor configures the checker once from the rich edit
 * settings. It turns each boolean ignore option into a DefaultBoolean and adds the dictionaries,
 * taking custom ones from the shared guid registry. CheckSpelling replaces the result list and
 * attaches the two event handlers for the length of one Check call. It then returns the list those
 * handlers filled. Dispose releases the checker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.ASPxSpellChecker.Native;
using DevExpress.Web.ASPxSpellChecker;
using DevExpress.Web.ASPxSpellChecker.Native;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.Parser;

namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class RichEditSpellCheckerController : IDisposable {
		/// <summary>
		/// Integer keys of every result Hashtable, 9 through 13, one key per field of a reported
		/// error.
		/// </summary>
		const int ResponseTagTypeFieldName = 9;
		const int ResponseTagTextFieldName = 10;
		const int ResponseTagWordFieldName = 11;
		const int ResponseTagStartPositionFieldName = 12;
		const int ResponseTagLengthFieldName = 13;
		/// <summary>
		/// Values stored under the type key (9): 1 marks a word missing from the dictionaries, 2
		/// marks a repeated word.
		/// </summary>
		const int NotInDictionaryWordFoundErrorType = 1;
		const int RepeatedWordFoundErrorType = 2;

		#region Fields
		WebSpellChecker spellChecker;
		/// <summary>
		/// A new list is assigned on every check, so a list returned earlier is not changed by
		/// later checks.
		/// </summary>
		List<Hashtable> spellingErrorInfoList;
		#endregion
		public RichEditSpellCheckerController(ASPxRichEditSpellCheckerSettings settings, Guid customDictionaryGuid) {
			this.spellChecker = new WebSpellChecker();
			SetSettings(settings, customDictionaryGuid);
		}
		public List<Hashtable> CheckSpelling(string textToCheck) {
			CheckText(textToCheck);
			return spellingErrorInfoList;
		}
		void SetSettings(ASPxRichEditSpellCheckerSettings settings, Guid customDictionaryGuid) {
			this.spellChecker.LevenshteinDistance = settings.LevenshteinDistance;
			this.spellChecker.SuggestionCount = settings.SuggestionCount;
			// A null culture falls back to the invariant culture.
			this.spellChecker.Culture = settings.Culture != null ? settings.Culture : CultureInfo.InvariantCulture;
			this.spellChecker.OptionsSpelling.IgnoreEmails = settings.OptionsSpelling.IgnoreEmails ? DevExpress.Utils.DefaultBoolean.True: DevExpress.Utils.DefaultBoolean.False;
			this.spellChecker.OptionsSpelling.IgnoreMixedCaseWords = settings.OptionsSpelling.IgnoreMixedCaseWords ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
			this.spellChecker.OptionsSpelling.IgnoreRepeatedWords = settings.OptionsSpelling.IgnoreRepeatedWords ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
			this.spellChecker.OptionsSpelling.IgnoreUpperCaseWords = settings.OptionsSpelling.IgnoreUpperCaseWords ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
			this.spellChecker.OptionsSpelling.IgnoreUri = settings.OptionsSpelling.IgnoreUri ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
			this.spellChecker.OptionsSpelling.IgnoreWordsWithNumbers = settings.OptionsSpelling.IgnoreWordsWithNumbers ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
			// For a custom entry, the registry returns null when the guid is not registered, and
			// the null check below skips that dictionary.
			foreach (WebDictionary dictionary in settings.Dictionaries) {
				var dx = dictionary.IsCustomDictionary 
					? RichEditSpellCheckerCustomDictionaries.Get(customDictionaryGuid)
					: new SpellCheckerDictionaryProvider(dictionary).GetDictionary();
				if (dx != null)
					this.spellChecker.Dictionaries.Add(dx);
			}
		}
		public void Dispose() {
			spellChecker.Dispose();
		}
		#region Checking
		/// <summary>
		/// The handlers are attached only around Check and removed in finally. Even if Check
		/// throws, the checker keeps no handlers, and repeated calls never stack duplicate
		/// subscriptions.
		/// </summary>
		void CheckText(string text) {
			this.spellingErrorInfoList = new List<Hashtable>();
			this.spellChecker.NotInDictionaryWordFound += OnNotInDictionaryWordFound;
			this.spellChecker.RepeatedWordFound += OnRepeatedWordFound;
			try {
				this.spellChecker.Check(text);
			}
			finally {
				this.spellChecker.NotInDictionaryWordFound -= OnNotInDictionaryWordFound;
				this.spellChecker.RepeatedWordFound -= OnRepeatedWordFound;
			}
		}
		void OnNotInDictionaryWordFound(object sender, NotInDictionaryWordFoundEventArgs e) {
			Hashtable ht = new Hashtable();
			ht[ResponseTagTypeFieldName] = NotInDictionaryWordFoundErrorType;
			// Suggestions are flattened to a string array so the entry holds plain values.
			ht[ResponseTagTextFieldName] = e.Suggestions.ToStringArray();
			ht[ResponseTagWordFieldName] = e.Word;
			// Start and length arrive as positions and are cast to IntPosition to get plain ints;
			// an explicit cast throws if another position type is reported.
			ht[ResponseTagStartPositionFieldName] = ((IntPosition)e.StartPosition).ActualIntPosition;
			ht[ResponseTagLengthFieldName] = ((IntPosition)e.Length).ActualIntPosition;
			this.spellingErrorInfoList.Add(ht);
		}
		void OnRepeatedWordFound(object sender, RepeatedWordFoundEventArgs e) {
			Hashtable ht = new Hashtable();
			ht[ResponseTagTypeFieldName] = RepeatedWordFoundErrorType;
			// A repeated word has no suggestions, so the text key is present but null.
			ht[ResponseTagTextFieldName] = null;
			ht[ResponseTagWordFieldName] = e.Word;
			ht[ResponseTagStartPositionFieldName] = ((IntPosition)e.StartPosition).ActualIntPosition;
			ht[ResponseTagLengthFieldName] = ((IntPosition)e.Length).ActualIntPosition;
			this.spellingErrorInfoList.Add(ht);
		}
		#endregion
	}
}
