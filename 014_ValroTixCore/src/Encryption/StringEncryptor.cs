using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Encryption
{
    sealed class StringEncryptor
    {
        #region Methods
        /// <summary>
        /// Encrypt the given string using AES.  The string can be decrypted using 
        /// Decrypt().
        /// </summary>
        /// <param name="plainText">The text to encrypt.</param>
        internal string Encrypt(string plainText)
        {
            // Null text throws from GetBytes, and the cipher bytes are Base64 encoded so they can
            // be stored as a string.
            return Convert.ToBase64String(EncryptBytes(encoding.GetBytes(plainText)));
        }

        /// <summary>
        /// Decrypt the given string.  Assumes the string was encrypted using 
        /// Encrypt().
        /// </summary>
        /// <param name="cipherText">The text to decrypt.</param>
        internal string Decrypt(string cipherText)
        {
            // Input that is not valid Base64 throws FormatException before any decryption runs.
            return encoding.GetString(DecryptBytes(Convert.FromBase64String(cipherText)));
        }

        internal byte[] EncryptBytes(byte[] plainBytes)
        {
            return TransformBytes(plainBytes, _encryptor);
        }

        internal byte[] DecryptBytes(byte[] cipherBytes)
        {
            return TransformBytes(cipherBytes, _decryptor);
        }

        #region Initialization
        internal byte[] TransformBytes(byte[] inputBytes, ICryptoTransform transform)
        {
            // The memory stream is read only after the crypto stream is disposed, because
            // disposing it writes the final padded block.
            MemoryStream outStreamBytes = new MemoryStream();

            // Define cryptographic stream (always use Write mode)
            using (var outStreamTransformed = new CryptoStream(outStreamBytes,
                         transform, CryptoStreamMode.Write))
            {
                // Start transforming.
                outStreamTransformed.Write(inputBytes, 0, inputBytes.Length);
            }

            // ToArray still works after disposal has closed the stream.
            return outStreamBytes.ToArray();
        }

        #endregion
        /// <summary>
        /// Both transforms are built once here and reused by every call on this instance.
        /// </summary>
        public StringEncryptor()
        {
            using (RijndaelManaged symmetricKey = new RijndaelManaged())
            { 
                _encryptor = symmetricKey.CreateEncryptor(_key, _IV);
                _decryptor = symmetricKey.CreateDecryptor(_key, _IV);
            }

            encoding = new UTF8Encoding();
        }
        #endregion
        #region Variables
        private static readonly byte[] _key = new byte[32];
        private static readonly byte[] _IV = new byte[16];
        private ICryptoTransform _encryptor;
        private ICryptoTransform _decryptor;
        private Encoding encoding;
        #endregion
    }
}
