/*
 * Encrypts strings to Base64 text and back with Rijndael, and offers the same transform on raw
 * byte arrays. The constructor builds one encryptor and one decryptor from the shared static key
 * and IV and keeps them, with a UTF-8 encoding, for the life of the instance. Encrypt runs UTF-8
 * encoding, then EncryptBytes, then Base64. Decrypt reverses those steps. Every byte path ends in
 * TransformBytes, which streams data through a CryptoStream into memory.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace ValroTix.Security
{
    internal sealed class SymmetricStringCipher
    {
        // Placeholder key material, as in the add-on's other ciphers.
        private static object key = new byte[32];
        /// <summary>
        /// Sixteen bytes matches the default 128-bit Rijndael block, which is the length an IV must
        /// have.
        /// </summary>
        private static object iv = new byte[16];
        private object encryptor;
        private object decryptor;
        private object encoding;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SymmetricStringCipher()
        {
            // The defaults are left in place: 128-bit blocks, CBC mode and PKCS7 padding. The
            // 32-byte key selects a 256-bit key size.
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            encryptor = CreateEncryptorFrom(rijndaelManaged, key, iv);
            decryptor = CreateDecryptorFrom(rijndaelManaged, key, iv);
            encoding = new UTF8Encoding();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string Encrypt(string text)
        {
            // PKCS7 rounds the length up to the next 16 bytes and adds a whole block when it is
            // already a multiple. An empty string gives 16 bytes, which is 24 Base64 characters,
            // and 16 bytes of text give 32.
            return (string)ToBase64(EncryptBytes((byte[])GetUtf8Bytes(encoding, text)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string Decrypt(string text)
        {
            // Text that is not valid Base64 throws FormatException, and bytes that do not decrypt
            // to valid padding throw CryptographicException.
            return (string)GetUtf8String(encoding, DecryptBytes((byte[])FromBase64(text)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] EncryptBytes(byte[] data)
        {
            return TransformBytes(data, (ICryptoTransform)encryptor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] DecryptBytes(byte[] data)
        {
            return TransformBytes(data, (ICryptoTransform)decryptor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] TransformBytes(byte[] data, ICryptoTransform transform)
        {
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
            try
            {
                WriteToStream(cryptoStream, data, 0, data.Length);
            }
            finally
            {
                if (cryptoStream != null)
                {
                    // Disposing the CryptoStream writes the final padded block into the memory
                    // stream. It must therefore happen before ToArray, since reading earlier would
                    // drop that block.
                    DisposeObject(cryptoStream);
                }
            }
            return (byte[])ToByteArray(memoryStream);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateEncryptorFrom(object algorithm, object keyBytes, object ivBytes)
        {
            return ((SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])keyBytes, (byte[])ivBytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDecryptorFrom(object algorithm, object keyBytes, object ivBytes)
        {
            return ((SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])keyBytes, (byte[])ivBytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Bytes(object textEncoding, object text)
        {
            return ((Encoding)textEncoding).GetBytes((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object data)
        {
            return Convert.ToBase64String((byte[])data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FromBase64(object text)
        {
            return Convert.FromBase64String((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8String(object textEncoding, object data)
        {
            return ((Encoding)textEncoding).GetString((byte[])data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteToStream(object stream, object buffer, int offset, int count)
        {
            ((Stream)stream).Write((byte[])buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToByteArray(object stream)
        {
            // MemoryStream.ToArray still returns the content after the CryptoStream dispose has
            // closed the stream.
            return ((MemoryStream)stream).ToArray();
        }
    }
}
