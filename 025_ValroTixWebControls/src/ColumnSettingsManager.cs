/*
 * Stores and loads per-user grid column preferences as a JSON file under the application data
 * folder. The constructor builds the file path once, creating its folder, and both LoadConfig and
 * SaveConfig use that stored path. Loading returns null when there is no usable data. Saving
 * replaces the file and wraps any error.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using System.Web.UI.WebControls;
using DevExpress.Web;
using System.Text;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    public class ColumnSettingsManager
    {
        #region fields&props
        /// <summary>
        /// The full file path, set only in the constructor.
        /// </summary>
        string path = "";
        #endregion

        #region constructor
        public ColumnSettingsManager(string bradevioConfigDir, GridLinkType gridLinkType, string userName, string customText)
        {
            // The sanitized customText becomes a folder name beneath userName.
            var filePath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"\4Logic eStudio - Local Data\", userName, @"\", SanitizeFileName(customText));
            // The file name is bradevioConfigDir followed by the enum member name, so a prefix
            // "Cfg" and a member Orders give "CfgOrders".
            var fileName = string.Concat(bradevioConfigDir, "", gridLinkType.ToString(), "");

            // Creates the whole folder chain, so the later file write does not fail on a missing
            // directory.
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);

            filePath = Path.Combine(filePath, fileName);
            path = filePath;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Escapes every invalid file-name character into one regex character class and strips each
        /// match, so "a/b:c" becomes "abc" on Windows.
        /// </summary>
        private string SanitizeFileName(string text)
        {
            var invalid = new string(Path.GetInvalidFileNameChars());
            var escapedInvalid = System.Text.RegularExpressions.Regex.Escape(invalid);
            var invalidRegex = string.Format("[{0}]", escapedInvalid);

            return System.Text.RegularExpressions.Regex.Replace(text, invalidRegex, "");
        }
        #endregion

        #region public methods
        public GirdColumnPreferences LoadConfig()
        {
            try
            {
                if (!File.Exists(path)) return null;

                var data = "";

                // Lines are joined without newlines, which JSON tolerates because line breaks
                // between tokens are only whitespace.
                using (var sr = new StreamReader(path, Encoding.UTF8))
                    for (var line = sr.ReadLine(); line != null; line = sr.ReadLine())
                        data += line;

                return JsonConvert.DeserializeObject<GirdColumnPreferences>(data);
            }
            catch (Exception)
            {
                // A read or parse failure returns null, just like a missing file, so callers
                // cannot tell the two cases apart.
                return null;
            }
        }

        public bool SaveConfig(GirdColumnPreferences config)
        {
            try
            {
                var json = JsonConvert.SerializeObject(config);
                // Serialization runs before the delete, so a serialization error leaves the old
                // file in place.
                if (File.Exists(path))
                    File.Delete(path);

                using (var outputFile = File.CreateText(path))
                    outputFile.Write(json);

                return true;
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception.
                throw new Exception("Saving Settings Failed: " + e.Message, e);
            }
        }
        #endregion
    }
}
