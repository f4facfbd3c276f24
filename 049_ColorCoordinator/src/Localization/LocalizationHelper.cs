/*
 * Translates the visible text of a Windows Forms control tree using two string tables and the
 * current culture. LocalizeControl walks the tree depth-first. It passes each control's Text, and
 * each DataGridView column header, through TranslateKey. TranslateKey normalizes the text into a
 * key and picks a table by the language code from DetermineLanguageCode. On a hit it turns the
 * marker in the stored value back into real line breaks. With no hit, the text comes back
 * unchanged unless the UI or current culture name matches one specific name; then four fixed
 * substring replacements are applied. The static constructor runs the loader before building the
 * tables, and every literal comes from the shared string table by integer index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Localization
{
	internal static class LocalizationHelper
	{
		/// <summary>
		/// Used by TranslateKey only when the language code equals the string at index 6092. Keys
		/// are ordinal and case-sensitive and are stored in NormalizeKey form. It is assigned once,
		/// in the static constructor.
		/// </summary>
		private static readonly Dictionary<string, string> PrimaryTranslations;

		/// <summary>
		/// Counterpart table, used only when the language code equals the string at index 6100. It
		/// has the same 51 keys as the primary table, in the same order, with different values.
		/// </summary>
		private static readonly Dictionary<string, string> SecondaryTranslations;

		/// <summary>
		/// It is called anew through GetLanguageCode on each TranslateKey check, so a culture
		/// change on the current thread takes effect on the next lookup without rebuilding
		/// anything.
		/// </summary>
		private static string DetermineLanguageCode()
		{
			// The UI culture is preferred, and the formatting culture is consulted only if it is
			// null.
			object culture = GetUICulture();
			if (culture == null)
			{
				culture = GetCurrentCulture();
			}
			CultureInfo cultureInfo = (CultureInfo)culture;
			if (cultureInfo == null)
			{
				// With no culture at all, the default code at index 6084 is returned, the same
				// code as the final fallback.
				return (string)LookupString(6084);
			}
			string language = (string)GetTwoLetterLanguage(cultureInfo);
			// The match ignores case, but the method returns the table's own string rather than
			// the culture's. This matters because TranslateKey compares codes with case-sensitive
			// ==, so returning the culture's spelling could miss both tables.
			if (EqualsIgnoreCase(language, LookupString(6092), StringComparison.OrdinalIgnoreCase))
			{
				return (string)LookupString(6092);
			}
			if (EqualsIgnoreCase(language, LookupString(6100), StringComparison.OrdinalIgnoreCase))
			{
				return (string)LookupString(6100);
			}
			return (string)LookupString(6084);
		}

		/// <summary>
		/// It returns true if either the UI culture or the formatting culture has the target name.
		/// The UI culture is checked first, and the second check runs only when the first fails.
		/// </summary>
		public static bool HasTargetCulture()
		{
			if (!IsNamedCulture(GetUICulture()))
			{
				return IsNamedCulture(GetCurrentCulture());
			}
			return true;
		}

		/// <summary>
		/// A null culture counts as no match rather than throwing.
		/// </summary>
		private static bool MatchesTargetCulture(object culture)
		{
			if (culture != null)
			{
				// It compares the full culture Name, which includes any region part, and not the
				// two-letter code. This test is therefore stricter than the language selection in
				// DetermineLanguageCode.
				return EqualsIgnoreCase(GetCultureName(culture), LookupString(6108), StringComparison.OrdinalIgnoreCase);
			}
			return false;
		}

		/// <summary>
		/// It returns null or empty input as given, so a null control Text stays null.
		/// </summary>
		public static string TranslateKey(object text)
		{
			if (IsNullOrEmptyString(text))
			{
				return (string)text;
			}
			// Only the normalized key is used for table lookups. The untouched original text is
			// kept for the two fallback paths below.
			string key = (string)FormatSeparators(text);
			// A language code matching neither table, including the default code, skips both
			// lookups. A key missing from the selected table also falls through rather than trying
			// the other table.
			if (StringsEqual(GetLanguageCode(), LookupString(6092)) && PrimaryTranslations.TryGetValue(key, out var value))
			{
				// Stored values carry the marker string at index 6258 where line breaks belong.
				// TranslateValue expands them to Environment.NewLine.
				return (string)TranslateValue(value);
			}
			if (StringsEqual(GetLanguageCode(), LookupString(6100)) && SecondaryTranslations.TryGetValue(key, out value))
			{
				return (string)TranslateValue(value);
			}
			// Text not found in a table is returned untouched unless the target culture name is in
			// effect.
			if (!IsCultureMatch())
			{
				return (string)text;
			}
			// The four Replace calls run innermost first on the original text, not on the key.
			// Each one sees the output of the previous one, so reordering them changes the result
			// whenever a replacement produces a later search string.
			return (string)ReplaceText(ReplaceText(ReplaceText(ReplaceText(text, LookupString(6122), LookupString(6138)), LookupString(6156), LookupString(6172)), LookupString(6190), LookupString(6204)), LookupString(6220), LookupString(6234));
		}

		/// <summary>
		/// Localizes the control itself, then its grid column headers if it is a DataGridView, then
		/// each child recursively. Recursion depth equals the nesting depth of the control tree,
		/// and a null control is ignored.
		/// </summary>
		public static void LocalizeControl(object control)
		{
			if (control == null)
			{
				return;
			}
			// A control whose text is in no table and needs no culture replacement gets its own
			// text assigned back to it.
			SetControlText(control, Localize(GetControlText(control)));
			// DataGridView columns are not child controls, so their headers would be missed by the
			// Controls walk below and need this separate pass.
			DataGridView dataGridView = control as DataGridView;
			if (dataGridView != null)
			{
				// DataGridViewColumnCollection derives from BaseCollection, which is what
				// GetCollectionEnumerator casts to.
				IEnumerator enumerator = (IEnumerator)GetCollectionEnumerator(GetColumns(dataGridView));
				try
				{
					while (AdvanceEnumerator(enumerator))
					{
						DataGridViewColumn dataGridViewColumn = (DataGridViewColumn)GetCurrentItem(enumerator);
						SetHeaderText(dataGridViewColumn, Localize(GetHeaderText(dataGridViewColumn)));
					}
				}
				finally
				{
					// Disposes the enumerator only when it implements IDisposable, the same
					// cleanup a foreach loop performs, and it runs even if translating a header
					// throws.
					if (enumerator is IDisposable disposable)
					{
						DisposeObject(disposable);
					}
				}
			}
			// Control.ControlCollection derives from ArrangedElementCollection, matching the cast
			// in GetArrangedEnumerator. Only the Text of children is changed, never the
			// collection, so the enumeration stays valid.
			IEnumerator enumerator2 = (IEnumerator)GetArrangedEnumerator(GetControls(control));
			try
			{
				while (AdvanceEnumerator(enumerator2))
				{
					LocalizeChild((Control)GetCurrentItem(enumerator2));
				}
			}
			finally
			{
				if (enumerator2 is IDisposable disposable2)
				{
					DisposeObject(disposable2);
				}
			}
		}

		/// <summary>
		/// Both search strings are mapped to the same marker at index 6258. Two texts differing
		/// only in which of them they contain therefore produce the same key. The first replacement
		/// runs before the second, so text produced by the first is also subject to the second.
		/// </summary>
		private static string NormalizeKey(object text)
		{
			return (string)ReplaceText(ReplaceText(text, LookupString(6250), LookupString(6258)), LookupString(6264), LookupString(6258));
		}

		/// <summary>
		/// This is the reverse step for table values. Every occurrence of the marker becomes the
		/// platform's newline sequence.
		/// </summary>
		private static string RestoreLineBreaks(object text)
		{
			return (string)ReplaceText(text, LookupString(6258), GetNewLine());
		}

		/// <summary>
		/// The collection initializer calls Add for each pair. If two key indices ever produced the
		/// same string, Add would throw and the static constructor would fail. Keys must already be
		/// in NormalizeKey form, or a lookup could never reach them.
		/// </summary>
		private static Dictionary<string, string> CreatePrimaryTranslations()
		{
			return new Dictionary<string, string>(StringComparer.Ordinal)
			{
				{
					ResourceProvider.StringTable.XTaM86g4HX(1308),
					ResourceProvider.StringTable.XTaM86g4HX(6270)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1432),
					ResourceProvider.StringTable.XTaM86g4HX(6322)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4530),
					ResourceProvider.StringTable.XTaM86g4HX(6338)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(6372),
					ResourceProvider.StringTable.XTaM86g4HX(6394)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4600),
					ResourceProvider.StringTable.XTaM86g4HX(6424)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4650),
					ResourceProvider.StringTable.XTaM86g4HX(6470)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4728),
					ResourceProvider.StringTable.XTaM86g4HX(6496)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(6538),
					ResourceProvider.StringTable.XTaM86g4HX(6640)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4790),
					ResourceProvider.StringTable.XTaM86g4HX(6768)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5382),
					ResourceProvider.StringTable.XTaM86g4HX(6894)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5576),
					ResourceProvider.StringTable.XTaM86g4HX(7064)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1876),
					ResourceProvider.StringTable.XTaM86g4HX(7100)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2086),
					ResourceProvider.StringTable.XTaM86g4HX(7136)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1896),
					ResourceProvider.StringTable.XTaM86g4HX(7176)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2212),
					ResourceProvider.StringTable.XTaM86g4HX(7210)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5340),
					ResourceProvider.StringTable.XTaM86g4HX(7248)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4942),
					ResourceProvider.StringTable.XTaM86g4HX(7280)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2108),
					ResourceProvider.StringTable.XTaM86g4HX(7302)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2244),
					ResourceProvider.StringTable.XTaM86g4HX(7380)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2160),
					ResourceProvider.StringTable.XTaM86g4HX(7466)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2314),
					ResourceProvider.StringTable.XTaM86g4HX(7514)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5096),
					ResourceProvider.StringTable.XTaM86g4HX(7548)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4460),
					ResourceProvider.StringTable.XTaM86g4HX(7620)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4358),
					ResourceProvider.StringTable.XTaM86g4HX(7670)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2352),
					ResourceProvider.StringTable.XTaM86g4HX(7728)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1828),
					ResourceProvider.StringTable.XTaM86g4HX(7754)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1852),
					ResourceProvider.StringTable.XTaM86g4HX(7782)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2364),
					ResourceProvider.StringTable.XTaM86g4HX(7820)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1514),
					ResourceProvider.StringTable.XTaM86g4HX(7878)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1718),
					ResourceProvider.StringTable.XTaM86g4HX(7964)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1602),
					ResourceProvider.StringTable.XTaM86g4HX(8028)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(258),
					ResourceProvider.StringTable.XTaM86g4HX(8100)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(232),
					ResourceProvider.StringTable.XTaM86g4HX(8116)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1926),
					ResourceProvider.StringTable.XTaM86g4HX(8158)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2402),
					ResourceProvider.StringTable.XTaM86g4HX(8364)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2684),
					ResourceProvider.StringTable.XTaM86g4HX(8480)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2752),
					ResourceProvider.StringTable.XTaM86g4HX(8576)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2814),
					ResourceProvider.StringTable.XTaM86g4HX(8658)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2884),
					ResourceProvider.StringTable.XTaM86g4HX(8752)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3012),
					ResourceProvider.StringTable.XTaM86g4HX(8900)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3168),
					ResourceProvider.StringTable.XTaM86g4HX(9144)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3244),
					ResourceProvider.StringTable.XTaM86g4HX(9250)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3314),
					ResourceProvider.StringTable.XTaM86g4HX(9344)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(9448),
					ResourceProvider.StringTable.XTaM86g4HX(9792)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3766),
					ResourceProvider.StringTable.XTaM86g4HX(10256)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3954),
					ResourceProvider.StringTable.XTaM86g4HX(10414)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3876),
					ResourceProvider.StringTable.XTaM86g4HX(10490)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4012),
					ResourceProvider.StringTable.XTaM86g4HX(10574)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(10644),
					ResourceProvider.StringTable.XTaM86g4HX(11504)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(12406),
					ResourceProvider.StringTable.XTaM86g4HX(13044)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(13746),
					ResourceProvider.StringTable.XTaM86g4HX(14292)
				}
			};
		}

		/// <summary>
		/// Uses the same key indices as CreatePrimaryTranslations, so a text found in one table is
		/// also found in the other, and only the value differs.
		/// </summary>
		private static Dictionary<string, string> CreateSecondaryTranslations()
		{
			return new Dictionary<string, string>(StringComparer.Ordinal)
			{
				{
					ResourceProvider.StringTable.XTaM86g4HX(1308),
					ResourceProvider.StringTable.XTaM86g4HX(14924)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1432),
					ResourceProvider.StringTable.XTaM86g4HX(14958)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4530),
					ResourceProvider.StringTable.XTaM86g4HX(14980)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(6372),
					ResourceProvider.StringTable.XTaM86g4HX(15006)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4600),
					ResourceProvider.StringTable.XTaM86g4HX(15028)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4650),
					ResourceProvider.StringTable.XTaM86g4HX(15066)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4728),
					ResourceProvider.StringTable.XTaM86g4HX(15094)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(6538),
					ResourceProvider.StringTable.XTaM86g4HX(15142)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4790),
					ResourceProvider.StringTable.XTaM86g4HX(15276)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5382),
					ResourceProvider.StringTable.XTaM86g4HX(15404)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5576),
					ResourceProvider.StringTable.XTaM86g4HX(15544)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1876),
					ResourceProvider.StringTable.XTaM86g4HX(15568)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2086),
					ResourceProvider.StringTable.XTaM86g4HX(15598)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1896),
					ResourceProvider.StringTable.XTaM86g4HX(15630)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2212),
					ResourceProvider.StringTable.XTaM86g4HX(15660)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5340),
					ResourceProvider.StringTable.XTaM86g4HX(15692)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4942),
					ResourceProvider.StringTable.XTaM86g4HX(15714)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2108),
					ResourceProvider.StringTable.XTaM86g4HX(15736)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2244),
					ResourceProvider.StringTable.XTaM86g4HX(15800)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2160),
					ResourceProvider.StringTable.XTaM86g4HX(15874)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2314),
					ResourceProvider.StringTable.XTaM86g4HX(15912)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(5096),
					ResourceProvider.StringTable.XTaM86g4HX(15940)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4460),
					ResourceProvider.StringTable.XTaM86g4HX(15982)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4358),
					ResourceProvider.StringTable.XTaM86g4HX(16032)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2352),
					ResourceProvider.StringTable.XTaM86g4HX(16080)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1828),
					ResourceProvider.StringTable.XTaM86g4HX(16100)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1852),
					ResourceProvider.StringTable.XTaM86g4HX(16120)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2364),
					ResourceProvider.StringTable.XTaM86g4HX(16140)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1514),
					ResourceProvider.StringTable.XTaM86g4HX(16178)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1718),
					ResourceProvider.StringTable.XTaM86g4HX(16236)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1602),
					ResourceProvider.StringTable.XTaM86g4HX(16302)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(258),
					ResourceProvider.StringTable.XTaM86g4HX(16366)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(232),
					ResourceProvider.StringTable.XTaM86g4HX(16382)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(1926),
					ResourceProvider.StringTable.XTaM86g4HX(16418)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2402),
					ResourceProvider.StringTable.XTaM86g4HX(16616)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2684),
					ResourceProvider.StringTable.XTaM86g4HX(16754)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2752),
					ResourceProvider.StringTable.XTaM86g4HX(16842)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2814),
					ResourceProvider.StringTable.XTaM86g4HX(16912)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(2884),
					ResourceProvider.StringTable.XTaM86g4HX(16990)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3012),
					ResourceProvider.StringTable.XTaM86g4HX(17144)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3168),
					ResourceProvider.StringTable.XTaM86g4HX(17322)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3244),
					ResourceProvider.StringTable.XTaM86g4HX(17418)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3314),
					ResourceProvider.StringTable.XTaM86g4HX(17498)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(9448),
					ResourceProvider.StringTable.XTaM86g4HX(17584)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3766),
					ResourceProvider.StringTable.XTaM86g4HX(17980)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3954),
					ResourceProvider.StringTable.XTaM86g4HX(18134)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(3876),
					ResourceProvider.StringTable.XTaM86g4HX(18224)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(4012),
					ResourceProvider.StringTable.XTaM86g4HX(18324)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(10644),
					ResourceProvider.StringTable.XTaM86g4HX(18406)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(12406),
					ResourceProvider.StringTable.XTaM86g4HX(19234)
				},
				{
					ResourceProvider.StringTable.XTaM86g4HX(13746),
					ResourceProvider.StringTable.XTaM86g4HX(19886)
				}
			};
		}

		/// <summary>
		/// The loader is initialized before any string-table lookup in the table builders. An
		/// exception anywhere in this constructor surfaces as a TypeInitializationException on
		/// first use and leaves the whole class unusable afterwards.
		/// </summary>
		static LocalizationHelper()
		{
			InitializeLoader();
			PrimaryTranslations = CreatePrimaryTranslations();
			SecondaryTranslations = CreateSecondaryTranslations();
		}

		internal static object GetUICulture()
		{
			return CultureInfo.CurrentUICulture;
		}

		internal static object GetCurrentCulture()
		{
			return CultureInfo.CurrentCulture;
		}

		/// <summary>
		/// Returns the string-table entry as object, and every caller casts it to string.
		/// </summary>
		internal static object LookupString(int index)
		{
			return ResourceProvider.StringTable.XTaM86g4HX(index);
		}

		/// <summary>
		/// It throws InvalidCastException for anything that is not a CultureInfo.
		/// </summary>
		internal static object GetTwoLetterLanguage(object culture)
		{
			return ((CultureInfo)culture).TwoLetterISOLanguageName;
		}

		/// <summary>
		/// string.Equals treats two nulls as equal and a single null as unequal without throwing.
		/// The comparison argument decides case handling.
		/// </summary>
		internal static bool EqualsIgnoreCase(object first, object second, StringComparison comparison)
		{
			return string.Equals((string)first, (string)second, comparison);
		}

		internal static bool IsNamedCulture(object culture)
		{
			return MatchesTargetCulture(culture);
		}

		internal static object GetCultureName(object culture)
		{
			return ((CultureInfo)culture).Name;
		}

		/// <summary>
		/// A non-string argument throws InvalidCastException here rather than being treated as
		/// empty.
		/// </summary>
		internal static bool IsNullOrEmptyString(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		internal static object FormatSeparators(object text)
		{
			return NormalizeKey(text);
		}

		internal static object GetLanguageCode()
		{
			return DetermineLanguageCode();
		}

		/// <summary>
		/// Plain string == is ordinal and case-sensitive, which is why DetermineLanguageCode hands
		/// back the exact table strings.
		/// </summary>
		internal static bool StringsEqual(object first, object second)
		{
			return (string)first == (string)second;
		}

		internal static object TranslateValue(object value)
		{
			return RestoreLineBreaks(value);
		}

		internal static bool IsCultureMatch()
		{
			return HasTargetCulture();
		}

		/// <summary>
		/// string.Replace with string arguments matches ordinally. If the search string is absent,
		/// the text comes back with the same content.
		/// </summary>
		internal static object ReplaceText(object text, object oldValue, object newValue)
		{
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		internal static object GetControlText(object control)
		{
			return ((Control)control).Text;
		}

		internal static object Localize(object text)
		{
			return TranslateKey(text);
		}

		/// <summary>
		/// Writes back through Control.Text, so any handlers attached to the control's text
		/// changing run as part of localization.
		/// </summary>
		internal static void SetControlText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		internal static object GetColumns(object grid)
		{
			return ((DataGridView)grid).Columns;
		}

		internal static object GetCollectionEnumerator(object collection)
		{
			return ((BaseCollection)collection).GetEnumerator();
		}

		internal static object GetCurrentItem(object enumerator)
		{
			return ((IEnumerator)enumerator).Current;
		}

		internal static object GetHeaderText(object column)
		{
			return ((DataGridViewColumn)column).HeaderText;
		}

		/// <summary>
		/// Sets the header shown for the column, and it runs once per column, in the order the
		/// grid's column collection enumerates.
		/// </summary>
		internal static void SetHeaderText(object column, object text)
		{
			((DataGridViewColumn)column).HeaderText = (string)text;
		}

		internal static bool AdvanceEnumerator(object enumerator)
		{
			return ((IEnumerator)enumerator).MoveNext();
		}

		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		internal static object GetArrangedEnumerator(object collection)
		{
			return ((ArrangedElementCollection)collection).GetEnumerator();
		}

		/// <summary>
		/// This is the recursion point of LocalizeControl. Each child is processed fully, including
		/// its own grid columns and children, before the next sibling.
		/// </summary>
		internal static void LocalizeChild(object control)
		{
			LocalizeControl(control);
		}

		internal static object GetNewLine()
		{
			return Environment.NewLine;
		}

		/// <summary>
		/// It is called only from the static constructor, so it runs once per application domain
		/// before either table is built.
		/// </summary>
		internal static void InitializeLoader()
		{
			Bootstrap.Bootstrapper.Initialize();
		}
	}
}
