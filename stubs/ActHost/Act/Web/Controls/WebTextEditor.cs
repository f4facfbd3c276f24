// Stand-in for the CRM web host's rich text editor (Act.Web.Controls.WebTextEditor): its HTML to RTF conversion, for plain text with paragraphs and line breaks.
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Act.Web.Controls
{
    public class WebTextEditor
    {
        // Paragraph and line breaks become \par, other tags are dropped, entities decoded and RTF's special characters escaped.
        public static string HTML2RTF(string html)
        {
            string text = Regex.Replace(html ?? "", @"\r?\n", " ");
            text = Regex.Replace(text, @"<\s*(br|/p|/div)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).TrimEnd('\n');
            var rtf = new StringBuilder(@"{\rtf1\ansi ");
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c == '\n') rtf.Append(@"\par ");
                else if (c > 127) rtf.Append(@"\u").Append((int)(short)c).Append('?');
                else rtf.Append(c);
            }
            return rtf.Append('}').ToString();
        }
    }
}
