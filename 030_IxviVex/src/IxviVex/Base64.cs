/*
 * Converts text to and from Base64 through ASCII bytes, so a round trip returns the input
 * unchanged only for pure ASCII text.
 */
using System;
using System.Text;

namespace IxviVex
{
    public static class Base64
    {
        public static string Encode(string Text)
        {
            // Characters outside ASCII become '?' here, so they are lost.
            byte[] bytes = Encoding.ASCII.GetBytes(Text);
            return Convert.ToBase64String(bytes);
        }
        public static string Decode(string Base64Text)
        {
            // Input that is not valid Base64 throws a FormatException.
            byte[] bytes = Convert.FromBase64String(Base64Text);
            return Encoding.ASCII.GetString(bytes);
        }
    }
}
