// Stand-in for the CRM SDK's hex helper: turns hex text into bytes, skipping characters that are not hex digits (counted in discarded).
using System;
using System.Text;

namespace Act.Security.Cryptography
{
    public static class HexEncoding
    {
        public static byte[] GetBytes(string hexString, ref int discarded)
        {
            discarded = 0;
            StringBuilder digits = new StringBuilder();
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c)) digits.Append(c);
                else discarded++;
            }
            if (digits.Length % 2 != 0)
            {
                discarded++;
                digits.Length--;
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
            return bytes;
        }
    }
}
