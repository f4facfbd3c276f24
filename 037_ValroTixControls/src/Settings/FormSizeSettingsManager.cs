using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace ValroTix.Controls
{
    /// <summary>
    /// Keeps a record form's size and place per table, kind of record and database, as JSON in the user's
    /// ValroTix\FormSizes folder of the application data.
    /// </summary>
    public class FormSizeSettingsManager
    {
        readonly string path;

        public FormSizeSettingsManager(string tableName, GridRecordType recordType, string databaseName)
        {
            string name = databaseName + "." + tableName + "." + recordType;
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValroTix", "FormSizes", name + ".json");
        }

        /// <summary>The size and place kept, or null when none was kept (or the file does not read).</summary>
        public object GetPropertiesObject()
        {
            try
            {
                return File.Exists(path) ? JsonConvert.DeserializeObject<FormPropertiesObject>(File.ReadAllText(path, Encoding.UTF8)) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool SaveConfig(FormPropertiesObject properties)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(properties), Encoding.UTF8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void SaveSettings(FormPropertiesObject properties)
        {
            SaveConfig(properties);
        }
    }
}
