using System.IO;
using Newtonsoft.Json;

namespace ActMailmerge.Core.Configuration
{
    /// <summary>Keeps one user's settings of one database as a JSON file: &lt;folder&gt;/AMM/&lt;database&gt;/&lt;user id&gt;.json.</summary>
    public class ConfigManager
    {
        private readonly string file;

        public ConfigManager(string folder, string userId, string database)
        {
            file = Path.Combine(folder, "AMM", database, userId + ".json");
        }

        /// <summary>The stored settings, or null when none are stored.</summary>
        public ConfigItem LoadConfig()
        {
            return File.Exists(file) ? JsonConvert.DeserializeObject<ConfigItem>(File.ReadAllText(file)) : null;
        }

        public void SaveConfig(ConfigItem config)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(config, Formatting.Indented));
        }
    }
}
