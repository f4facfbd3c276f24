// Stand-in for the CRM web program's coder of stored e-mail passwords (Base64 of the UTF-8 text here).
using System;
using System.Text;

namespace Act.Web.Email
{
    public class EncoderDecoder
    {
        public string Encode(string text) => text == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        public string Decode(string text) => string.IsNullOrEmpty(text) ? text : Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}
