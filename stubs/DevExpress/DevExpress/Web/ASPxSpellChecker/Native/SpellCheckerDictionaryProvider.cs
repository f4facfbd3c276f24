// Stand-in for DevExpress.Web.ASPxSpellChecker.Native.SpellCheckerDictionaryProvider: makes the word list a page's dictionary names.
using DevExpress.XtraSpellChecker;
namespace DevExpress.Web.ASPxSpellChecker.Native {
	public class SpellCheckerDictionaryProvider {
		public SpellCheckerDictionaryProvider(WebDictionary dictionary) {
			Dictionary = dictionary.IsCustomDictionary
				? new SpellCheckerCustomDictionary(dictionary.GetFullPath(), dictionary.GetCulture())
				: new SpellCheckerDictionaryBase(dictionary.GetFullPath(), dictionary.GetCulture());
		}
		public SpellCheckerDictionaryBase Dictionary { get; private set; }
		public SpellCheckerDictionaryBase GetDictionary() {
			if (!Dictionary.Loaded) Dictionary.Load();
			return Dictionary;
		}
	}
}
