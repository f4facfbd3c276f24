using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace ValroTix.Controls
{
    /// <summary>
    /// Keeps the column preferences of one table's grid of one kind as JSON: a file named after the table and the
    /// grid kind in the user's ValroTix\Columns folder of the application data. The callers name their source (the
    /// working folder, the program, the control) in the third argument; a table's grid kind has one file whoever reads it.
    /// </summary>
    public class ColumnSettingsManager
    {
        readonly string path;

        public ColumnSettingsManager(string tableName, GridLinkType gridType, string source)
        {
            Source = source;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValroTix", "Columns");
            string name = tableName + "." + gridType;
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            path = Path.Combine(folder, name + ".json");
        }

        /// <summary>What the caller named as the preferences' source.</summary>
        public string Source { get; private set; }

        /// <summary>The saved preferences, or null when none were saved (or the file does not read).</summary>
        public object Load()
        {
            try
            {
                if (!File.Exists(path)) return null;
                return JsonConvert.DeserializeObject<GridColumnPreferences>(File.ReadAllText(path, Encoding.UTF8));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The saved preferences the grid lays its columns out with (null: none saved).</summary>
        public object LoadSchemaPrefs()
        {
            return Load();
        }

        public bool SaveConfig(GridColumnPreferences preferences)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(preferences), Encoding.UTF8);
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Saving Settings Failed: " + e.Message, e);
            }
        }
    }
}
