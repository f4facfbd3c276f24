/*
 * Converts strings to Base64 ciphertext and back with a Rijndael encryptor and decryptor that each
 * instance builds from the shared static key and IV. Encrypt goes text to UTF-8 bytes, then
 * EncryptBytes, then Base64; Decrypt undoes those steps in reverse. Both directions end in
 * TransformBytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Encryption2
{
    internal sealed class TokenCipher
    {
        //--Placeholder key material; supply the real values
        private static readonly byte[] _key = new byte[32];

        /// <summary>
        /// Sixteen bytes matches RijndaelManaged's default 128-bit block size, which the IV length
        /// must equal.
        /// </summary>
        private static readonly byte[] _initializationVector = new byte[16];

        //--Allows encryption
        private readonly ICryptoTransform _encryptor;

        //--Allows decryption
        private readonly ICryptoTransform _decryptor;

        //--Used to convert  string to byte array for encryption
        private readonly UTF8Encoding _encoder;

        public TokenCipher()
        {
            // Defaults are CBC mode and PKCS7 padding, so 5 input bytes encrypt to 16 and 16 bytes
            // encrypt to 32.
            var exchangeAlgorithm = new RijndaelManaged();

            _encryptor = exchangeAlgorithm.CreateEncryptor(_key, _initializationVector);
            _decryptor = exchangeAlgorithm.CreateDecryptor(_key, _initializationVector);
            _encoder = new UTF8Encoding();
        }

        internal string Encrypt(string unencrypted)
        {
            return Convert.ToBase64String(EncryptBytes(_encoder.GetBytes(unencrypted)));
        }

        internal string Decrypt(string encrypted)
        {
            return _encoder.GetString(DecryptBytes(Convert.FromBase64String(encrypted)));
        }

        //--Encrypt and decrypt byte arrays instead of strings
        //--All other methods use these or are wrappers 
        internal byte[] EncryptBytes(byte[] buffer)
        {
            return TransformBytes(buffer, _encryptor);
        }

        internal byte[] DecryptBytes(byte[] buffer)
        {
            return TransformBytes(buffer, _decryptor);
        }

        internal byte[] TransformBytes(byte[] buffer, ICryptoTransform transform)
        {
            using MemoryStream stream = new MemoryStream();
            // Disposing the CryptoStream before ToArray writes the final padded block; reading the
            // MemoryStream earlier would drop it.
            using (CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
            {
                cs.Write(buffer, 0, buffer.Length);
            }
            return stream.ToArray();
        }
    }
}
