// Stand-in for Chilkat.StringBuilder: a text buffer that can be encoded in place.
using System.Text;

namespace Chilkat
{
    public class StringBuilder
    {
        internal System.Text.StringBuilder Content = new System.Text.StringBuilder();

        /// <summary>Encodes the text as quoted-printable ("quoted-printable") or Base64 ("base64") in the charset named.</summary>
        public bool Encode(string encoding, string charset)
        {
            byte[] bytes = Encoding.GetEncoding(charset).GetBytes(Content.ToString());
            string encoded;
            if (encoding.ToLowerInvariant() == "base64")
            {
                encoded = System.Convert.ToBase64String(bytes);
            }
            else if (encoding.ToLowerInvariant() == "quoted-printable")
            {
                var qp = new System.Text.StringBuilder();
                int lineLength = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    byte b = bytes[i];
                    bool lineBreak = b == '\r' && i + 1 < bytes.Length && bytes[i + 1] == '\n';
                    string piece = lineBreak ? "\r\n" : (b >= 33 && b <= 126 && b != '=') || b == ' ' ? ((char)b).ToString() : "=" + b.ToString("X2");
                    if (lineBreak) { i++; lineLength = -2; }
                    else if (lineLength + piece.Length > 75) { qp.Append("=\r\n"); lineLength = 0; }
                    qp.Append(piece);
                    lineLength += piece.Length;
                }
                encoded = qp.ToString();
            }
            else
            {
                return false;
            }
            Content = new System.Text.StringBuilder(encoded);
            return true;
        }

        public override string ToString() => Content.ToString();
    }
}
