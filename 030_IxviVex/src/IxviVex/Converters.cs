using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace IxviVex
{
    /// <summary>
    /// Turns formatted details (RTF or HTML) into plain text, and names into their initials.
    /// </summary>
    public static class Converters
    {
        /// <summary>
        /// Drops the RTF groups that hold no text (font, colour and style tables, pictures), the control words and the
        /// braces; \par and \line become line breaks, \tab a tab, \'hh and \uN the characters they stand for.
        /// </summary>
        public static string RTFToPlainText(string rtf)
        {
            if (string.IsNullOrEmpty(rtf)) return rtf;
            var sb = new StringBuilder();
            int depth = 0, skipFrom = -1;
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{') { depth++; continue; }
                if (c == '}') { if (depth-- == skipFrom) skipFrom = -1; continue; }
                if (c == '\r' || c == '\n') continue;
                if (c != '\\') { if (skipFrom < 0) sb.Append(c); continue; }
                Match m = Regex.Match(rtf.Substring(i), @"^\\(?:([a-z]+)(-?\d+)? ?|'([0-9a-fA-F]{2})|(\*)|(.))");
                i += m.Length - 1;
                string word = m.Groups[1].Value;
                if (m.Groups[4].Success || word == "fonttbl" || word == "colortbl" || word == "stylesheet" || word == "info" || word == "pict")
                {
                    if (skipFrom < 0) skipFrom = depth;
                    continue;
                }
                if (skipFrom >= 0) continue;
                if (m.Groups[3].Success) sb.Append((char)Convert.ToInt32(m.Groups[3].Value, 16));
                else if (m.Groups[5].Success) sb.Append(m.Groups[5].Value);
                else if (word == "par" || word == "line") sb.Append("\r\n");
                else if (word == "tab") sb.Append('\t');
                else if (word == "u") sb.Append((char)int.Parse(m.Groups[2].Value));
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Drops scripts, styles and tags; block ends (br, p, div, li, tr) become line breaks and entities are decoded.
        /// </summary>
        public static string HTMLToPlainText(string html)
        {
            if (string.IsNullOrEmpty(html)) return html;
            string text = Regex.Replace(html, @"<(script|style|head)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"\s*[\r\n]+\s*", " ");
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|li|tr|h\d)>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return WebUtility.HtmlDecode(text).Trim();
        }

        /// <summary>RTF or HTML details as plain text; other text as it is.</summary>
        public static string ToPlainText(string details)
        {
            if (string.IsNullOrWhiteSpace(details)) return details;
            if (details.StartsWith(@"{\")) return RTFToPlainText(details);
            if (details.IndexOf("<HTML", StringComparison.OrdinalIgnoreCase) > -1 || details.StartsWith("<")) return HTMLToPlainText(details);
            return details;
        }

        /// <summary>The first letter of each word, upper-cased: "Eastern Standard Time" gives "EST".</summary>
        public static string ToInitials(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return new string(text.Split(new[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries).Select(w => char.ToUpperInvariant(w[0])).ToArray());
        }
    }
}
