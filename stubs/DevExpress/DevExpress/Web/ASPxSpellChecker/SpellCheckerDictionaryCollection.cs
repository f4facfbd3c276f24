// Stand-in for DevExpress.Web.ASPxSpellChecker.SpellCheckerDictionaryCollection: the dictionaries a page names.
using DevExpress.Web;
namespace DevExpress.Web.ASPxSpellChecker {
	public class SpellCheckerDictionaryCollection : Collection<WebDictionary> { }
}
