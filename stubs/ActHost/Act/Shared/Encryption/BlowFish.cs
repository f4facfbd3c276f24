// Stand-in for the CRM host's Blowfish cipher: ECB over the text's UTF-8 bytes (zero-padded to 8-byte blocks), hex output; the cipher is BouncyCastle's.
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Act.Shared.Encryption
{
    public class BlowFish
    {
        private readonly byte[] key;

        public BlowFish(string key)
        {
            this.key = Encoding.UTF8.GetBytes(key);
        }

        public string Encrypt_ECB(string text)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
            byte[] data = new byte[(plain.Length + 7) / 8 * 8];
            plain.CopyTo(data, 0);
            var engine = new BlowfishEngine();
            engine.Init(true, new KeyParameter(key));
            for (int i = 0; i < data.Length; i += 8) engine.ProcessBlock(data, i, data, i);
            var hex = new StringBuilder();
            foreach (byte b in data) hex.Append(b.ToString("x2"));
            return hex.ToString();
        }
    }
}
