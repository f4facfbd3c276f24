/*
 * Converts strings to and from Base64 AES ciphertext. Encrypt turns text into UTF-8 bytes, runs
 * them through the encryptor and Base64-encodes the result, and Decrypt reverses those steps with
 * the decryptor. Both transforms are built once per instance from the static Key and IV, so text
 * encrypted by one instance can be decrypted by another.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Encryption
{
    internal sealed class AesStringCipher
    {
        /// <summary>
        /// A 32-byte key selects AES-256, and it is shared by every instance.
        /// </summary>
        private static readonly byte[] Key = new byte[32];

        private static readonly byte[] IV = new byte[16];

        private ICryptoTransform encryptor;

        private ICryptoTransform decryptor;

        private UTF8Encoding encoding;

        /// <summary>
        /// The encryptor and decryptor come from the same Aes object and the same key and IV, so
        /// Decrypt inverts Encrypt.
        /// </summary>
        public AesStringCipher()
        {
            var myAes = Aes.Create();
            this.encryptor = myAes.CreateEncryptor(Key, IV);
            this.decryptor = myAes.CreateDecryptor(Key, IV);
            this.encoding = new UTF8Encoding();
        }
        /// <summary>
        /// Encrypts a string and returns it as Base64.
        /// </summary>
        /// <param name="myBytes"></param>
        /// <returns></returns>
        public string Encrypt(string myBytes)
        {
            return System.Convert.ToBase64String(EncryptBytes(this.encoding.GetBytes(myBytes)));
        }
        /// <summary>
        /// Decrypts a Base64 string.
        /// </summary>
        /// <param name="myBytes"></param>
        /// <returns></returns>
        public string Decrypt(string myBytes)
        {
            return this.encoding.GetString(DecryptBytes(System.Convert.FromBase64String(myBytes)));
        }
        private byte[] EncryptBytes(byte[] data)
        {
            return Transform(data, this.encryptor);
        }
        private byte[] DecryptBytes(byte[] data)
        {
            return Transform(data, this.decryptor);
        }
        /// <summary>
        /// Writing through the CryptoStream pushes transformed bytes into the memory stream, and
        /// disposing it flushes the final padded block, which is why ToArray runs only after the
        /// finally.
        /// </summary>
        private byte[] Transform(byte[] myBytes, ICryptoTransform myCT)
        {
            MemoryStream apptable;
            CryptoStream cs;
            apptable = new MemoryStream();
            cs = new CryptoStream(apptable, myCT, CryptoStreamMode.Write);
            try
            {
                cs.Write(myBytes, 0, myBytes.Length);
            }
            finally
            {
                if (cs != null)
                    cs.Dispose();
            }
            return apptable.ToArray();
        }
    }
}
