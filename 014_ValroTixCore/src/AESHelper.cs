namespace ValroTix.Core
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// AES Helper (Has to be the same used by @ct Mobile, cf. @ct Mobile -> AESHelper)
    /// </summary>
    public sealed class AESHelper {
        #region Private Fields
        private static byte[] _key = new byte[32];
        private static byte[] _vector = new byte[16];
        private ICryptoTransform encryptor;
        private ICryptoTransform decryptor;
        private UTF8Encoding encoder;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AESHelper"/> class.
        /// </summary>
        public AESHelper(){
            // Both transforms are built once per instance from the shared static key and vector,
            // with the default CBC mode and PKCS7 padding; output only matches the other side
            // while these stay the same.
            this.encryptor = new RijndaelManaged().CreateEncryptor(_key, _vector);
            this.decryptor = new RijndaelManaged().CreateDecryptor(_key, _vector);
            this.encoder = new UTF8Encoding();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Encrypts the specified original.
        /// </summary>
        /// <param name="original">The original.</param>
        /// <returns></returns>
        public string Encrypt(string original) {
            // Null and empty both return "" without encrypting, so the two can't be told apart
            // after a round trip.
            if (String.IsNullOrEmpty(original))
            {
                return "";
            }
            // Output is padded up to the next 16-byte block, e.g. 5 UTF-8 bytes give 16 bytes and
            // 24 Base64 characters, and 16 bytes give 32 bytes and 44 characters.
            return Convert.ToBase64String(this.EncryptBytes(this.encoder.GetBytes(original)));
        }

        /// <summary>
        /// Decrypts the specified encrypted.
        /// </summary>
        /// <param name="encrypted">The encrypted.</param>
        /// <returns></returns>
        public string Decrypt(string encrypted)
        {
            if (String.IsNullOrEmpty(encrypted))
            {
                return "";
            }
            // Invalid Base64 throws FormatException, and corrupt data may fail with a padding
            // error.
            return this.encoder.GetString(this.DecryptBytes(Convert.FromBase64String(encrypted)));
        }

        /// <summary>
        /// Encrypts the specified original.
        /// </summary>
        /// <param name="original">The original.</param>
        /// <returns></returns>
        internal byte[] EncryptBytes(byte[] original) {
            return TransformBytes(original, this.encryptor);
        }



        #endregion

        #region Private Methods

        /// <summary>
        /// Decrypts the specified encrypted data.
        /// </summary>
        /// <param name="encryptedData">The encrypted data.</param>
        /// <returns>Decrypted data</returns>
        internal byte[] DecryptBytes(byte[] encryptedData)
        {
            return TransformBytes(encryptedData, this.decryptor);
        }

        internal byte[] TransformBytes(byte[] buffer, ICryptoTransform cryptoTransform)
        {
            MemoryStream memoryStream = new MemoryStream();
            // Disposing the CryptoStream writes the final padded block, so ToArray must run after
            // the using block or the last block is lost.
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(buffer, 0, buffer.Length);
            }
            return memoryStream.ToArray();
        }
        #endregion
    }
}
