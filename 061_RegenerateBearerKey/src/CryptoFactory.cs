using System;
using System.Linq;
using System.Security.Cryptography;

namespace RegenerateBearerKey
{
    /// <summary>
    /// Builds random URL safe identifiers
    /// </summary>
    public static class CryptoFactory
    {
        /// <summary>
        /// Generates a random URL safe string from the given number of random bytes
        /// </summary>
        public static string GenerateURLID(int stringSize)
        {

            // stringSize is a byte count, not the length of the result; the encoded string is
            // about 4/3 as long. A negative size throws when the array is allocated.
            byte[] buff = new byte[stringSize];

            var rnd = new RNGCryptoServiceProvider();

            // GetNonZeroBytes never yields a 0x00 byte, so each byte takes one of 255 values
            // rather than 256, which slightly lowers the entropy per byte.
            rnd.GetNonZeroBytes(buff);

            return Base64UrlEncode(buff);
        }

        /// <summary>
        /// Encodes a binary buffer into a URL safe string
        /// </summary>
        public static string Base64UrlEncode(byte[] input)
        {
            // Base64 output has one or two '=' pad characters unless the input length is a
            // multiple of 3; splitting on '=' drops them. Swapping '+' and '/' for '-' and '_'
            // keeps the string URL safe. For the default 64 bytes, 88 Base64 characters become 86.
            return Convert.ToBase64String(input).Split('=')[0].Replace('+', '-').Replace('/', '_');
        }

    }
}
