/*
 * Supplies UI text chosen by the current UI culture, and tests whether a value names a given
 * record type. Every text getter passes three looked-up strings, in default, primary, secondary
 * order, to SelectLocalized, which goes through ChooseForCulture and GetCultureKind down to
 * DetectCultureKind. Detection reads CultureInfo.CurrentUICulture afresh on each call and keeps no
 * state, so a culture change applies from the next getter call. MatchesRecordType instead checks a
 * value against a keyword list per record type, drawn from the same string table, with a
 * case-insensitive substring search.
 */
using System;
using System.Windows.Forms;
using Act.Framework;

namespace Localization
{
    using Act = Act.Framework;

    internal static partial class LocalizedStrings
    {
        /// <summary>
        /// Compares the two-letter ISO language name of the current UI culture, ordinally and
        /// ignoring case, against two table strings. The Primary check runs first, so if both table
        /// strings were equal the result would be Primary. Any other language falls to Default.
        /// </summary>
        private static CultureKind DetectCultureKind()
        {
            string languageName = (string)GetTwoLetterLanguageName(GetCurrentUICulture());
            if (EqualsIgnoreCase(languageName, LookupString(1786), StringComparison.OrdinalIgnoreCase))
                return CultureKind.Primary;
            if (EqualsIgnoreCase(languageName, LookupString(1794), StringComparison.OrdinalIgnoreCase))
                return CultureKind.Secondary;
            return CultureKind.Default;
        }

        internal static string GetMenuCaption()
        {
            // Each getter below follows this pattern: the first ID gives the default text, the
            // second the primary-culture text and the third the secondary-culture text. All three
            // lookups run before the choice is made, whatever the culture.
            return (string)SelectLocalized(LookupString(1802), LookupString(1842), LookupString(1888));
        }

        /// <summary>
        /// Unlike its neighbours this is a property, but it is still evaluated on every get and
        /// nothing is cached.
        /// </summary>
        internal static string Cancel
        {
            get
            {
                return (string)SelectLocalized(LookupString(94), LookupString(1924), LookupString(1942));
            }
        }

        internal static string GetFirstFieldLabel()
        {
            return (string)SelectLocalized(LookupString(146), LookupString(1964), LookupString(1986));
        }

        internal static string GetSecondFieldLabel()
        {
            return (string)SelectLocalized(LookupString(376), LookupString(2004), LookupString(2026));
        }

        internal static string GetSourceGroupCaption()
        {
            return (string)SelectLocalized(LookupString(318), LookupString(2044), LookupString(2100));
        }

        internal static string GetTargetGroupCaption()
        {
            return (string)SelectLocalized(LookupString(482), LookupString(2146), LookupString(2202));
        }

        internal static string GetSeparatorGroupCaption()
        {
            return (string)SelectLocalized(LookupString(570), LookupString(2256), LookupString(2284));
        }

        internal static string GetPreviewGroupCaption()
        {
            return (string)SelectLocalized(LookupString(616), LookupString(2314), LookupString(2334));
        }

        internal static string GetProgressLabel()
        {
            return (string)SelectLocalized(LookupString(270), LookupString(2370), LookupString(2402));
        }

        internal static string GetFirstFieldSample()
        {
            return (string)SelectLocalized(LookupString(2440), LookupString(2456), LookupString(2472));
        }

        internal static string GetSecondFieldSample()
        {
            return (string)SelectLocalized(LookupString(2486), LookupString(2502), LookupString(2518));
        }

        internal static string GetNoFieldItem()
        {
            return (string)SelectLocalized(LookupString(2532), LookupString(2550), LookupString(2566));
        }

        internal static string GetFieldsRequiredMessage()
        {
            return (string)SelectLocalized(LookupString(2582), LookupString(2742), LookupString(2918));
        }

        internal static string GetEmptySeparatorQuestion()
        {
            return (string)SelectLocalized(LookupString(3078), LookupString(3404), LookupString(3740));
        }

        internal static string GetNoRecordsMessage()
        {
            return (string)SelectLocalized(LookupString(4102), LookupString(4256), LookupString(4418));
        }

        internal static string GetConfirmCopyMessage()
        {
            return (string)SelectLocalized(LookupString(4620), LookupString(4740), LookupString(4872));
        }

        internal static string GetProgressFormat()
        {
            return (string)SelectLocalized(LookupString(4994), LookupString(5078), LookupString(5194));
        }

        internal static string GetErrorCountMessage()
        {
            return (string)SelectLocalized(LookupString(5308), LookupString(5450), LookupString(5630));
        }

        internal static string GetLocalizedText18()
        {
            return (string)SelectLocalized(LookupString(5826), LookupString(5888), LookupString(5986));
        }

        /// <summary>
        /// Each of the four handled types has two variants per culture, picked by UseSeparator.
        /// Types outside these cases get the enum member name from ToString, which is not
        /// localized.
        /// </summary>
        internal static string GetRecordTypeLabel(Act.RecordType rt, bool UseSeparator)
        {
            switch (rt)
            {
                case Act.RecordType.Contact:
                    // Each conditional evaluates only its chosen branch, so exactly three lookups
                    // run. For example, with UseSeparator true and a Primary culture, IDs 6084,
                    // 6122 and 6160 are looked up and the text for 6122 is returned.
                    return (string)SelectLocalized(UseSeparator ? LookupString(6084) : LookupString(6066), UseSeparator ? LookupString(6122) : LookupString(6104), UseSeparator ? LookupString(6160) : LookupString(6142));

                case Act.RecordType.Group:
                    // The secondary-culture text here is a single string whatever UseSeparator is.
                    return (string)SelectLocalized(UseSeparator ? LookupString(6198) : LookupString(6180), UseSeparator ? LookupString(6238) : LookupString(6220), LookupString(6258));

                case Act.RecordType.Company:
                    return (string)SelectLocalized(UseSeparator ? LookupString(6298) : LookupString(6284), UseSeparator ? LookupString(6330) : LookupString(6314), UseSeparator ? LookupString(6364) : LookupString(6348));

                case Act.RecordType.Opportunity:
                    return (string)SelectLocalized(UseSeparator ? LookupString(6408) : LookupString(6382), UseSeparator ? LookupString(6464) : LookupString(6438), UseSeparator ? LookupString(6524) : LookupString(6492));

                default:
                    return rt.ToString();
            }
        }

        /// <summary>
        /// Returns true when o_value contains any keyword for rt as a substring, ignoring case
        /// ordinally. Null, an empty string or a record type outside the four cases gives false.
        /// o_value must be a string or null, since the helpers cast it.
        /// </summary>
        internal static bool MatchesRecordType(Act.RecordType rt, object o_value)
        {
            if (IsNullOrEmptyString(o_value))
                return false;

            string[] keywords;
            switch (rt)
            {
                case Act.RecordType.Contact:
                    // Several keyword IDs here and below are the same ones GetRecordTypeLabel
                    // uses, so some of its labels match their own type.
                    keywords = new string[] { (string)LookupString(6066), (string)LookupString(6142) };
                    break;

                case Act.RecordType.Opportunity:
                    keywords = new string[] { (string)LookupString(6382), (string)LookupString(6408), (string)LookupString(6624), (string)LookupString(6650), (string)LookupString(6492), (string)LookupString(6676) };
                    break;

                case Act.RecordType.Company:
                    keywords = new string[] { (string)LookupString(6284), (string)LookupString(6608), (string)LookupString(6348) };
                    break;

                case Act.RecordType.Group:
                    keywords = new string[] { (string)LookupString(6180), (string)LookupString(6198), (string)LookupString(6558), (string)LookupString(6576), (string)LookupString(6258), (string)LookupString(6594) };
                    break;

                default:
                    return false;
            }

            // Stops at the first hit, so keyword order affects only how many searches run, not the
            // result. For example, a value holding the second keyword anywhere, even inside a
            // longer word, returns true after two IndexOf calls.
            for (int index = 0; index < keywords.Length; index++)
            {
                string keyword = keywords[index];
                if (IndexOfIgnoreCase(o_value, keyword, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Argument order matters: the default text covers every culture that DetectCultureKind
        /// does not recognise. Each chosen argument is cast to string.
        /// </summary>
        private static string ChooseForCulture(object defaultText, object primaryText, object secondaryText)
        {
            CultureKind kind = GetCultureKind();
            if (kind == CultureKind.Primary)
                return (string)primaryText;
            if (kind == CultureKind.Secondary)
                return (string)secondaryText;
            return (string)defaultText;
        }

        /// <summary>
        /// Returned as object; callers cast it back to CultureInfo.
        /// </summary>
        internal static object GetCurrentUICulture()
        {
            return System.Globalization.CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// culture must be a CultureInfo, or the cast throws.
        /// </summary>
        internal static object GetTwoLetterLanguageName(object culture)
        {
            return ((System.Globalization.CultureInfo)culture).TwoLetterISOLanguageName;
        }

        /// <summary>
        /// All text in this class comes through this call, and callers cast the object result to
        /// string.
        /// </summary>
        internal static object LookupString(int id)
        {
            return StringTableHost.ResourceStrings.zD4NR4LCqN(id);
        }

        /// <summary>
        /// With string.Equals two nulls compare equal and a single null compares unequal, so a null
        /// language name never matches a non-null table string.
        /// </summary>
        internal static bool EqualsIgnoreCase(object first, object second, System.StringComparison comparison)
        {
            return string.Equals((string)first, (string)second, comparison);
        }

        /// <summary>
        /// Kept as a thin pass-through so every getter shares one selection path.
        /// </summary>
        internal static object SelectLocalized(object defaultText, object primaryText, object secondaryText)
        {
            return ChooseForCulture(defaultText, primaryText, secondaryText);
        }

        /// <summary>
        /// Both null and "" count as empty here, which is why MatchesRecordType returns false for
        /// either.
        /// </summary>
        internal static bool IsNullOrEmptyString(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// An empty keyword yields 0 and would count as a match for any value; a null keyword makes
        /// IndexOf throw.
        /// </summary>
        internal static int IndexOfIgnoreCase(object haystack, object keyword, System.StringComparison comparison)
        {
            return ((string)haystack).IndexOf((string)keyword, comparison);
        }

        /// <summary>
        /// Recomputes on every call with no caching, so each localized getter reads the culture
        /// fresh.
        /// </summary>
        private static CultureKind GetCultureKind()
        {
            return DetectCultureKind();
        }
    }
}
