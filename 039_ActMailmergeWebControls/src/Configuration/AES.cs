using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ActMailmerge.Web.Controls.Configuration
{
    /// <summary>
    /// Every instance uses the same static key and vector, so text encrypted by one instance
    /// decrypts in another. Strings go through UTF-8 and then Base64.
    /// </summary>
    internal sealed class AES
    {
        static readonly byte[] Key = new byte[32];
        static readonly byte[] Vector = new byte[16];
        private object encryptor;

        private object decryptor;

        private object encoder;

        public AES()
        {
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            // A 32-byte key selects 256-bit Rijndael, and the 16-byte vector matches the default
            // 128-bit block. Default PKCS7 padding turns 5 input bytes into 16 and 16 input bytes
            // into 32.
            encryptor = rijndaelManaged.CreateEncryptor(Key, Vector);
            decryptor = rijndaelManaged.CreateDecryptor(Key, Vector);
            encoder = new UTF8Encoding();
        }

        internal string Encrypt(string unencrypted)
        {
            // Null or empty input gives an empty string rather than a padded block, and Decrypt
            // maps it back the same way.
            return (string.IsNullOrEmpty(unencrypted) ? string.Empty : Convert.ToBase64String(Encrypt(((UTF8Encoding)encoder).GetBytes(unencrypted))));
        }

        /// <summary>
        /// Decrypts a base64 encoded string
        /// </summary>
        /// <param name="encrypted">The base64 encoded string to decrypt</param>
        /// <returns>Returns the decrypted string.</returns>
        internal string Decrypt(string encrypted)
        {
            // Input that is not Base64 throws FormatException, and input not produced with this
            // key fails in the transform.
            return (string.IsNullOrEmpty(encrypted) ? string.Empty : ((UTF8Encoding)encoder).GetString(Decrypt(Convert.FromBase64String(encrypted))));
        }

        /// <summary>
        /// Encrypts a byte array.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns>Returns the encrypted byte array.</returns>
        internal byte[] Encrypt(byte[] buffer)
        {
            return Transform(buffer, (ICryptoTransform)encryptor);
        }

        /// <summary>
        /// Decrypts a byte array.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns>Returns the decrypted byte array.</returns>
        internal byte[] Decrypt(byte[] buffer)
        {
            return Transform(buffer, (ICryptoTransform)decryptor);
        }

        /// <summary>
        /// Transforms the specified buffer using the specified transformer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="transform">The transformer.</param>
        /// <returns>Returns the transformed buffer.</returns>
        internal byte[] Transform(byte[] buffer, ICryptoTransform transform)
        {
            MemoryStream memoryStream = new MemoryStream();
            // Disposing the CryptoStream writes the final padded block, so the memory stream is
            // read only after the using block ends.
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(buffer, 0, buffer.Length);
            }
            return memoryStream.ToArray();
        }
    }
}
