using System;
using System.Text;

namespace ScratchPadWeb
{
    /// <summary>Hex text to bytes and back (Security's keys and its encrypted strings).</summary>
    class HexEncoding
    {
        public HexEncoding()
        {
        }

        /// <summary>The bytes of the hex digits in the text; the characters that are not hex digits are skipped and counted in discarded, as is an odd last digit.</summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            discarded = 0;
            StringBuilder digits = new StringBuilder();
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c))
                    digits.Append(c);
                else
                    discarded++;
            }
            if (digits.Length % 2 != 0)
            {
                discarded++;
                digits.Length--;
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>The bytes as upper-case hex text, two digits a byte.</summary>
        public static string ToString(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                hex.Append(b.ToString("X2"));
            return hex.ToString();
        }
    }
}
