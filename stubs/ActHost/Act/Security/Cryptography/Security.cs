// Stand-in for the CRM SDK's cipher: AES-256 in counter mode with a key held here, so what it encrypts decrypts again (same length, same text for the same input).
using System;
using System.Text;
using System.Security.Cryptography;

namespace Act.Security.Cryptography
{
    public class Security
    {
        private static readonly byte[] Key = { 0x6F, 0x43, 0xDB, 0xC4, 0xFF, 0x0A, 0x3C, 0x64, 0x4D, 0x98, 0x52, 0x0A, 0x3B, 0xC7, 0x67, 0xFA, 0x60, 0xB5, 0x30, 0x29, 0x6E, 0x14, 0xA2, 0x14, 0xFA, 0x4C, 0xC7, 0x36, 0x4B, 0x1C, 0xE3, 0x8F };
        private static readonly byte[] Nonce = { 0x22, 0x68, 0x3A, 0x4C, 0xB4, 0x23, 0x64, 0x3F, 0x94, 0xD9, 0xD9, 0xED, 0x30, 0xE4, 0x32, 0xC9 };

        /// <summary>The text's UTF-8 bytes, encrypted, as upper-case hex.</summary>
        public string Encrypt(string text) => ToHex(Transform(Encoding.UTF8.GetBytes(text ?? "")));

        public string EncryptToString(string text) => Encrypt(text);

        /// <summary>Decrypts the hex that Encrypt gives.</summary>
        public string Decrypt(string hex) => Encoding.UTF8.GetString(Transform(FromHex(hex ?? "")));

        public byte[] Encrypt(string text, bool option) => Transform(Encoding.UTF8.GetBytes(text ?? ""));

        public string Decrypt(byte[] data, bool option) => Encoding.UTF8.GetString(Transform(data));

        public byte[] EncryptToBytes(byte[] data, bool option) => Transform(data);

        public byte[] DecryptToBytes(byte[] data, bool option) => Transform(data);

        /// <summary>XORs the data with the AES key stream; the same call encrypts and decrypts.</summary>
        private static byte[] Transform(byte[] data)
        {
            byte[] output = new byte[data.Length];
            byte[] counter = (byte[])Nonce.Clone();
            byte[] stream = new byte[16];
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                using (ICryptoTransform block = aes.CreateEncryptor(Key, null))
                    for (int i = 0; i < data.Length; i++)
                    {
                        if (i % 16 == 0)
                        {
                            block.TransformBlock(counter, 0, 16, stream, 0);
                            for (int j = 15; j >= 0 && ++counter[j] == 0; j--) { }
                        }
                        output[i] = (byte)(data[i] ^ stream[i % 16]);
                    }
            }
            return output;
        }

        private static string ToHex(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes) hex.Append(b.ToString("X2"));
            return hex.ToString();
        }

        private static byte[] FromHex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }
    }
}
