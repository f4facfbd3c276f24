using Act.Security.Cryptography;

namespace Act.Outlook.Service.Shared
{
    /// <summary>Encrypts the database password that goes with history information, as the history service decrypts it.</summary>
    public class EmailInfoHistoryHelper
    {
        private readonly Act.Security.Cryptography.Security security;

        public EmailInfoHistoryHelper()
        {
            Act.Security.Cryptography.Security s = null;
            DebugHelper.InitDebugSession(ref s);
            security = s;
        }

        public string Encrypt(string text) => security.Encrypt(text);

        public string Decrypt(string text) => security.Decrypt(text);
    }
}
