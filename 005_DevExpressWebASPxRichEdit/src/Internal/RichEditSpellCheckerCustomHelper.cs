/*
 * Keeps one loaded custom dictionary per session and cache key, and maps it to a process-wide guid
 * so spell-check requests can find it by guid alone. GetCustomDictionaryGuid picks the custom
 * dictionary that fits the settings' culture. It reuses the guid in session when both the session
 * copy and the registry entry exist. Otherwise it loads a new dictionary, stores it in session,
 * registers it and stores the new guid. AddWordToCustomDictionary adds a word to the registered
 * dictionary and refreshes the session copy when that copy differs. The registry is a static map,
 * locked on every access and shared by all requests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using DevExpress.Utils;
using DevExpress.Web.ASPxSpellChecker;
using DevExpress.Web.ASPxSpellChecker.Native;
using DevExpress.Web.Office.Internal;
using DevExpress.XtraSpellChecker;

namespace DevExpress.Web.ASPxRichEdit.Internal {
	public static class RichEditSpellCheckerCustomDictionaryHelper {


		#region Static Members
		/// <summary>
		/// Reads HttpContext.Current, so every method here needs a current request with session
		/// state.
		/// </summary>
		static HttpSessionState Session { get { return HttpContext.Current.Session; } }
		#endregion

		#region Methods
		
		public static void AddWordToCustomDictionary(string word, Guid customDictionaryGuid, ASPxRichEditSpellCheckerSettings settings) {
			SpellCheckerCustomDictionary dictionary = RichEditSpellCheckerCustomDictionaries.Get(customDictionaryGuid);
			if (dictionary != null) {
				dictionary.AddWord(word);
				string cacheKey = GetCustomDictionary(settings).GetCacheKey();
				// The registry's dictionary is written under the cache key when the session holds
				// none or one that does not equal it.
				if (!dictionary.Equals(GetDictionaryInSession(cacheKey)))
					StoreDictionaryInSession(dictionary, cacheKey);
			}
		}
		public static Guid GetCustomDictionaryGuid(ASPxRichEditSpellCheckerSettings settings) {
			WebDictionary webDictionary = GetCustomDictionary(settings);
			if (webDictionary != null) {
				string cacheKey = webDictionary.GetCacheKey();
				SpellCheckerCustomDictionary dictionaryInSession = GetDictionaryInSession(cacheKey);
				Guid guidInSession = GetGuidInSession(cacheKey);
				SpellCheckerCustomDictionary dictionaryInCollection = RichEditSpellCheckerCustomDictionaries.Get(guidInSession);
				// If either the session copy or the registry entry is missing, a new dictionary is
				// built and registered under a new guid, and the session entries are overwritten.
				if (dictionaryInSession == null || dictionaryInCollection == null) {
					SpellCheckerCustomDictionary dictionary = new RichEditSpellCheckerCustomDictionaryProvider(webDictionary).Dictionary;
					StoreDictionaryInSession(dictionary, cacheKey);
					Guid dictionaryGuid = RichEditSpellCheckerCustomDictionaries.Add(dictionary);
					StoreGuidInSession(dictionaryGuid, cacheKey);
					return dictionaryGuid;
				}
				else 
					return guidInSession;
			}
			// Guid.Empty means no custom dictionary fits; the controller's registry lookup for it
			// yields null.
			return Guid.Empty;
		}
		static WebDictionary GetCustomDictionary(ASPxRichEditSpellCheckerSettings settings) {
			foreach (WebDictionary dictionary in settings.Dictionaries)
				if (dictionary.IsCustomDictionary) {
					// A match is a culture equal to the settings' culture (invariant when null) or
					// an invariant one, and the first in list order wins. Example: settings en-US
					// with custom dictionaries [fr-FR, invariant] selects the invariant one.
					if (object.Equals(GetCulture(settings), dictionary.GetCulture()) || CultureInfo.InvariantCulture.Equals(dictionary.GetCulture()))
						return dictionary;
				}
			return null;
		}
		static SpellCheckerCustomDictionary GetDictionaryInSession(string cacheKey) {
			return Session[cacheKey] as SpellCheckerCustomDictionary;
		}
		/// <summary>
		/// The guid is kept next to the dictionary under the cache key plus this suffix, for
		/// example "K" becomes "KGuid".
		/// </summary>
		static string guidKeyPostfix = "Guid";
		static Guid GetGuidInSession(string cacheKey) {
			object result = Session[cacheKey + guidKeyPostfix];
			return result == null ? Guid.Empty : (Guid)result;
		}
		static CultureInfo GetCulture(ASPxRichEditSpellCheckerSettings settings) {
			return settings.Culture == null ? CultureInfo.InvariantCulture : settings.Culture;
		}
		/// <summary>
		/// Load is tried once. If the dictionary still is not loaded, nothing is stored, so the
		/// next GetCustomDictionaryGuid finds no session copy and builds again.
		/// </summary>
		static void StoreDictionaryInSession(SpellCheckerCustomDictionary dictionary, string cacheKey) {
			if (!dictionary.Loaded)
				dictionary.Load();
			if (dictionary.Loaded)
				Session[cacheKey] = dictionary;
		}
		static void StoreGuidInSession(Guid guid, string cacheKey) {
			Session[cacheKey + guidKeyPostfix] = guid;
		}
		#endregion
	}
	public static class RichEditSpellCheckerCustomDictionaries {
		/// <summary>
		/// Process-wide map from guid to dictionary; every access locks on the map itself.
		/// </summary>
		static Dictionary<Guid, SpellCheckerCustomDictionary> dictionaryOfCustomDictionaries = new Dictionary<Guid, SpellCheckerCustomDictionary>();
		public static SpellCheckerCustomDictionary Get(Guid guid) {
			lock (dictionaryOfCustomDictionaries)
				return dictionaryOfCustomDictionaries.ContainsKey(guid) ? dictionaryOfCustomDictionaries[guid] : null;
		}
		public static Guid Add(SpellCheckerCustomDictionary dictionary) {
			lock (dictionaryOfCustomDictionaries) {
				Guid result = GenerateNewGuid();
				dictionaryOfCustomDictionaries.Add(result, dictionary);
				return result;
			}
		}
		/// <summary>
		/// Called only inside Add's lock; it draws guids until one is not already a key.
		/// </summary>
		static Guid GenerateNewGuid() {
			Guid result;
			do {
				result = Guid.NewGuid();
			} while (dictionaryOfCustomDictionaries.ContainsKey(result));
			return result;
		}
	}
	public class RichEditSpellCheckerCustomDictionaryProvider : SpellCheckerDictionaryProvider {
		public RichEditSpellCheckerCustomDictionaryProvider(WebDictionary dictionary) : base(dictionary) {
		}
		/// <summary>
		/// Hides the base property and gives null when the base dictionary is not a
		/// SpellCheckerCustomDictionary.
		/// </summary>
		public new SpellCheckerCustomDictionary Dictionary { get { return base.Dictionary as SpellCheckerCustomDictionary; } }
	}
}
