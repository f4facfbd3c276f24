using Encryption2;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
using ValroTix.Utilities;

namespace ValroTix.Core
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// Keeps one OAuthTokens set for each unique id as an encrypted JSON file under the user's
    /// application data folder.
    /// </summary>
    public class OAuthManager
    {
        private string _exchangeTokens = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="OAuthManager" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="uniqueId">The unique identifier.</param>
        public OAuthManager(string fileName, Guid uniqueId)
        {
            var appDataLocation = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // fileName becomes a directory, not a file. For example, "mail" gives
            // ...\ValroTix\mail\<uniqueId>.json.
            var oAuthLocation = appDataLocation + @"\ValroTix\" + fileName;
            if (!Directory.Exists(oAuthLocation))
            {
                Directory.CreateDirectory(oAuthLocation);
            }
            _exchangeTokens = Path.Combine(oAuthLocation, uniqueId.ToString() + ".json");
        }

        /// <summary>
        /// Loads the configuration.
        /// </summary>
        public OAuthTokens LoadConfig()
        {
            OAuthTokens tokens = null;
            try
            {
                if (File.Exists(_exchangeTokens))
                {
                    var obFuscated = string.Empty;
                    string line;
                    using StreamReader r = new StreamReader(_exchangeTokens, Encoding.UTF8);
                    // Lines are joined without separators, so Base64 text split across several
                    // lines becomes one string again.
                    while ((line = r.ReadLine()) != null)
                    {
                        //--Read the line - it is base64 encoded
                        obFuscated += line;
                    }
                    var json = new TokenCipher().Decrypt(obFuscated);
                    tokens = JsonConvert.DeserializeObject<OAuthTokens>(json);
                }
            }
            catch (Exception ex)
            {
                // Any failure (unreadable file, bad Base64, failed decryption or bad JSON) is
                // logged and returns null, just as when no file exists.
                Logger.GetInstance.Log("Error loading key, " + ex.Message, LogLevel.ERROR);
            }
            return tokens;
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="sessionTokens">The session tokens.</param>
        public bool SaveConfig(OAuthTokens sessionTokens)
        {
            try
            {
                //--Mask the serialized data
                var masked = JsonConvert.SerializeObject(sessionTokens);
                if (File.Exists(_exchangeTokens))
                {
                    //--Delete the file - we are saving a new one
                    File.Delete(_exchangeTokens);
                }

                // Write the string to a file.
                using StreamWriter outputFile = File.CreateText(_exchangeTokens);
                masked = new TokenCipher().Encrypt(masked);
                outputFile.Write(masked);
                return true;
            }
            catch (Exception ex)
            {
                // Unlike LoadConfig, a save failure is rethrown with the cause as the inner
                // exception. The method never returns false.
                throw new Exception("Error saving key, " + ex.Message, ex);
            }
        }
    }
}
