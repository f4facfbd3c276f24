using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace App.Crypto
{
    /// <summary>
    /// Holds one AES encryptor and decryptor built from the same static key and IV, so a given
    /// input always produces the same ciphertext.
    /// </summary>
    internal sealed class StringCipher
    {
        private ICryptoTransform encryptorTransform;
        private ICryptoTransform decryptorTransform;
        private UTF8Encoding utfEncoder;

        /// <summary>
        /// Static fields are set before this runs. A 16-byte key selects AES-128.
        /// </summary>
        public StringCipher()
        {
            //This is our encryption method
            SymmetricAlgorithm symmetricAlgorithm =  Aes.Create();

            //Create our encryptors/decryptors
            encryptorTransform = symmetricAlgorithm.CreateEncryptor(pubKey, initVec);
            // Both transforms share the key and IV, so each undoes the other.
            decryptorTransform = symmetricAlgorithm.CreateDecryptor(pubKey, initVec);

            //Used to translate bytes to text and vice versa
            utfEncoder = new UTF8Encoding();
        }

        /// Encryption Method.
        /// Encrypt a string.
        /// <param name="unencrypted">String that must be encrypted</param>
        /// <returns>A string encrypted with AES</returns> 
        public string Decrypt(string unencrypted)
        {
            // Despite its name, this encrypts. It turns UTF-8 bytes into padded ciphertext, then
            // Base64. For example, 5 bytes pad to 16, giving 24 characters. Null input throws.
            return Convert.ToBase64String(Encrypt(utfEncoder.GetBytes(unencrypted)));
        }
        /// Encryption Method.
        /// Encrypt a byte array.
        /// <param name="buffer">Byte Array that must be encrypted</param>
        /// <returns>A byte array encrypted with AES</returns> 
        private byte[] Encrypt(byte[] buffer)
        {
            //Encrypt Data
            return Transform(buffer, encryptorTransform);
        }
        /// Decryption Method.
        /// Decrypts a string.
        /// <param name="encrypted">String that must be decrypted.</param>
        /// <returns>A decrypted string.</returns>
        public string Encrypt(string encrypted)
        {
            // Despite its name, this decrypts and reverses the method above. Non-Base64 text
            // throws FormatException, and ciphertext with bad padding throws
            // CryptographicException.
            return utfEncoder.GetString(Decrypt(Convert.FromBase64String(encrypted)));
        }
        /// Decryption Method.
        /// Decrypts a byte array.
        /// <param name="buffer">Byte Array that must be decrypted.</param>
        /// <returns>A decrypted byte array.</returns>
        private byte[] Decrypt(byte[] buffer)
        {
            //Decrypt
            return Transform(buffer, decryptorTransform);
        }
        /// Transform Method.
        /// Transforms a byte array with a given crypto transformer.
        /// <param name="buffer">Byte array to transform.</param>
        /// <param name="transform">Transformer used for transformation.</param>
        /// <returns>A transformed byte array.</returns>
        private byte[] Transform(byte[] buffer, ICryptoTransform transform)
        {
            MemoryStream stream = new MemoryStream();
            // Disposing the CryptoStream writes the final padded block, so ToArray must come after
            // this block. ToArray still works once the MemoryStream is closed.
            using (CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
            {
                cs.Write(buffer, 0, buffer.Length);
            }
            return stream.ToArray();
        }

        // Placeholder: set the 16-byte key here
        static readonly byte[] pubKey = new byte[16];

        // Placeholder: set the 16-byte initialization vector here
        static readonly byte[] initVec = new byte[16];
    }
}
