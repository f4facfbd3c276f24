// Stand-in for DevExpress.Web.ASPxSpellChecker.WebDictionary: a dictionary a page names: its word-list file, culture, and whether it is the user's own.
using System.Globalization;
using System.Web;
namespace DevExpress.Web.ASPxSpellChecker {
	public class WebDictionary {
		public string DictionaryPath { get; set; }
		public string Culture { get; set; }
		public bool IsCustomDictionary { get; set; }
		public CultureInfo GetCulture() { return string.IsNullOrEmpty(Culture) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(Culture); }
		// A "~/" path is taken from the web application's folder.
		public string GetFullPath() {
			if (!string.IsNullOrEmpty(DictionaryPath) && DictionaryPath.StartsWith("~") && HttpContext.Current != null)
				return HttpContext.Current.Server.MapPath(DictionaryPath);
			return DictionaryPath;
		}
		public string GetCacheKey() { return "WebDictionary|" + (IsCustomDictionary ? "custom|" : "") + GetCulture().Name + "|" + DictionaryPath; }
	}
}
