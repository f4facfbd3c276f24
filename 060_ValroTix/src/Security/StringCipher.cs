/*
 * Encrypts and decrypts strings with Rijndael using one key and IV held in static fields. The
 * constructor builds an encryptor and a decryptor from them once. Encrypt turns text into UTF-8
 * bytes, runs them through the encryptor and returns Base64, and Decrypt reverses each step. Both
 * byte paths share Transform, which pushes the data through a write-mode CryptoStream into memory.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace ValroTix.Security
{
    internal sealed class StringCipher
    {        
        private object encryptor;
        private object decryptor;
        private object encoding;

        public StringCipher()
        {
            System.Security.Cryptography.RijndaelManaged aes = null;

            aes = new System.Security.Cryptography.RijndaelManaged();

            // The static key and IV are initialized before any constructor runs. A 32-byte key
            // with a 16-byte IV matches Rijndael's default 128-bit block.
            encryptor = aes.CreateEncryptor((byte[])key, (byte[])iv);
            decryptor = aes.CreateDecryptor((byte[])key, (byte[])iv);
            encoding = new System.Text.UTF8Encoding();
        }

        internal string Encrypt(string plainText)
        {
            System.Text.Encoding textEncoding = (System.Text.Encoding)encoding;
            byte[] data = (byte[])TransformEncrypt((byte[])textEncoding.GetBytes(plainText));

            // With the default PKCS7 padding, "abc" gives 3 bytes, which are padded to one 16-byte
            // block and returned as 24 Base64 characters.
            return Convert.ToBase64String(data);
        }

        internal string Decrypt(string encryptedText)
        {
            System.Text.Encoding textEncoding = (System.Text.Encoding)encoding;
            byte[] data = (byte[])TransformDecrypt((byte[])Convert.FromBase64String(encryptedText));

            return textEncoding.GetString(data);
        }

        internal byte[] TransformEncrypt(byte[] data)
        {
            System.Security.Cryptography.ICryptoTransform encryprorOrDecryptor = (System.Security.Cryptography.ICryptoTransform)encryptor;

            return Transform(data, encryprorOrDecryptor);
        }

        internal byte[] TransformDecrypt(byte[] data)
        {
            System.Security.Cryptography.ICryptoTransform encryprorOrDecryptor = (System.Security.Cryptography.ICryptoTransform)decryptor;

            return Transform(data, encryprorOrDecryptor);
        }

        internal byte[] Transform(byte[] data, System.Security.Cryptography.ICryptoTransform encryprorOrDecryptor)
        {
            System.IO.MemoryStream ms = null;
            System.Security.Cryptography.CryptoStream cs = null;

            ms = new System.IO.MemoryStream();
            cs = new System.Security.Cryptography.CryptoStream(ms, encryprorOrDecryptor, System.Security.Cryptography.CryptoStreamMode.Write);
            try
            {
                cs.Write(data, 0, data.Length);
            }
            finally
            {
                // Disposing the CryptoStream writes the final padded block, so ToArray must come
                // after it. MemoryStream.ToArray still works once the stream is closed.
                if (cs != null) cs.Dispose();
            }
            return ms.ToArray();
        }

        // placeholder key
        private static object key = new byte[32];

        // placeholder initialization vector
        private static object iv = new byte[16];
    }
}
