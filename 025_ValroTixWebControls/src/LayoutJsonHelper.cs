using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ValroTix.Web.Controls
{
    /// <summary>
    /// The JSON the layout designer (060) and the bridge pages exchange: the schema answer is encrypted as the designer
    /// decrypts it (Rijndael over UTF-8 text, Base64; key and IV are the zero placeholders of the add-on's other ciphers),
    /// an uploaded layout is cleaned of comments and trailing commas before it is read, and an answer is shown as HTML text.
    /// </summary>
    internal class LayoutJsonHelper
    {
        // placeholder key and initialization vector
        private static readonly byte[] Key = new byte[32];
        private static readonly byte[] IV = new byte[16];

        /// <summary>The schema answer as the designer reads it: the line that starts with its marker, encrypted text, its end marker.</summary>
        public string fx(string json)
        {
            using (RijndaelManaged aes = new RijndaelManaged())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV))
            {
                byte[] data = Encoding.UTF8.GetBytes(json);
                // On a line of its own, between the markers the designer looks for (its own hidden strings).
                return Environment.NewLine + global::j.ResourceLookup.aut(1328) + Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length))
                    + global::j.ResourceLookup.aut(1362) + Environment.NewLine;
            }
        }

        /// <summary>The JSON without // and /* */ comments (outside strings) and without commas before a closing bracket.</summary>
        public string ProcessJsonCommentsAndTrailingCommas(string json)
        {
            string withoutComments = Regex.Replace(json, @"(""(?:\\.|[^""\\])*"")|//[^\r\n]*|/\*.*?\*/", m => m.Groups[1].Success ? m.Value : "", RegexOptions.Singleline);
            return Regex.Replace(withoutComments, @"(""(?:\\.|[^""\\])*"")|,(\s*[\]}])", m => m.Groups[1].Success ? m.Value : m.Groups[2].Value);
        }

        /// <summary>The JSON as text of an HTML element.</summary>
        public string JS2HTML(string json)
        {
            return HttpUtility.HtmlEncode(json);
        }
    }
}
