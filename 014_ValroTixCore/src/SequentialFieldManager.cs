using System;
using System.IO;
using System.Linq;
using System.Text;
using Encryption;
using Newtonsoft.Json;
using ValroTix.Shared;
using ValroTix.Utilities;

namespace ValroTix.Core
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// A class for managing sequential fields and their settings.
    /// </summary>
    public class SequentialFieldManager
    {
        // Change this if configuration file name changes
        private string ConfigFileName = "Sequential.json";

        // Change this if configuration file name changes
        private string ConfigFileNameLocal = "Sequential.json";

        private static readonly object CounterLock = new object();

        public string ConfigFilePath { get; private set; }

        public string ConfigFilePathLocal { get; private set; }

        /// <summary>
        /// Constructor for the <see cref="SequentialFieldManager"/> class.
        /// </summary>
        /// <param name="createConfigFile">Whether to create the configuration file if it doesn't exist.</param>
        public SequentialFieldManager(bool createConfigFile)
        {
            // The shared file sits in the layouts folder; the local copy goes under the user's
            // application data, and only that one is ever created here.
            ConfigFilePath = Path.Combine(ActHelper.GetLayoutsFolder(), ConfigFileName);

            // saved to appdata
            ConfigFilePathLocal = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Schema.ApplicationPath, ConfigFileNameLocal);

            if (createConfigFile)
            {
                string dir = Path.GetDirectoryName(ConfigFilePathLocal);

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // Ensure that file exists inside of appdata config folder
                if (!File.Exists(ConfigFilePathLocal))
                {
                    // The local file starts empty, so the first read finds no valid settings and
                    // the first increment starts a fresh list.
                    File.WriteAllText(ConfigFilePathLocal, "");
                }
            }
        }

        /// <summary>
        /// Increments the field counter for a given field in a table.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="fieldAlias">The alias of the field.</param>
        /// <param name="startingNumber">The starting number for the field counter.</param>
        /// <param name="useLocalFile">Whether to use the local configuration file.</param>
        /// <returns>The updated field counter.</returns>
        public int IncrementFieldCounter(string tableName, string fieldAlias, int startingNumber, bool useLocalFile)
        {
            int retNum = startingNumber;
            SequentialSettingsObject obj = null;

            lock (CounterLock)
            {
            try
            {
                SequentialFieldsSettings settings = GetSequentialFieldsSettings(useLocalFile);

                if (settings == null)
                {
                    settings = new SequentialFieldsSettings();
                }

                // Table and field names match without regard to case, so "Orders"/"ID" and
                // "orders"/"id" share one counter. A stored entry with a null name would throw
                // here.
                obj = settings.Settings.FirstOrDefault(x => x.TableName.ToLower() == tableName.ToLower() && x.FieldAlias.ToLower() == fieldAlias.ToLower());

                if (obj == null)
                {
                    Logger.GetInstance.Log("Getting Sequential Settings (Return Null)", LogLevel.Info);

                    // A new pair returns the starting number itself, not one past it. Later calls
                    // add one to the stored value, so with a start of 100 the calls give 100, 101,
                    // 102.
                    obj = new SequentialSettingsObject()
                    {
                        FieldAlias = fieldAlias,
                        TableName = tableName,
                        LastUsedNumber = startingNumber
                    }; // <-- This object was not found, we'll for sure save it below

                    settings.Settings.Add(obj); // <-- Did not exist, will add to object
                }
                else
                {
                    obj.LastUsedNumber = obj.LastUsedNumber + 1; // <-- Increment by one, this only modifies the object in memory
                }

                // The whole file is read, changed and rewritten under a lock held only within this
                // process, so callers in other processes sharing the layouts file can still read the
                // same last number and hand out duplicates.
                if (!SaveSettings(settings, useLocalFile))
                {
                    throw new IOException("Sequential settings could not be saved to " + (useLocalFile ? ConfigFilePathLocal : ConfigFilePath));
                }

                // The number is returned only once the save has succeeded.
                retNum = obj.LastUsedNumber;
            }
            catch (Exception ex)
            {

                // Any failure returns the starting number unchanged, which can repeat a number
                // already handed out.
                Logger.GetInstance.LogAndPromptError("Error on increment number" + ex.ToString());
            }
            }

            return retNum;
        }

        private SequentialFieldsSettings GetSequentialFieldsSettings(bool useLocalFile)
        {
            FileStream fs = null;
            SequentialFieldsSettings settings = null;

            string configPath = useLocalFile ? ConfigFilePathLocal : ConfigFilePath;
            Logger.GetInstance.Log("Getting Sequential Settings from " + configPath);

            try
            {
                if (File.Exists(configPath))
                {
                    string text = File.ReadAllText(configPath, Encoding.UTF8);

                    Logger.GetInstance.Log("Reading Sequential Settings from :" + text);

                    // The file holds encrypted text, not plain JSON. An empty file gives null, which
                    // the caller treats as no counters yet; content that does not decrypt or parse
                    // throws, so the caller does not write a fresh list over the stored counters.
                    if (string.IsNullOrWhiteSpace(text))
                        return null;

                    settings = JsonConvert.DeserializeObject<SequentialFieldsSettings>(new StringEncryptor().Decrypt(text));
                }
                else
                {
                    Logger.GetInstance.Log("Sequential Config File Does Not Exist");
                    return null;
                }
            }
            catch (Exception ex)
            {

                Logger.GetInstance.Log("Error on GetSequential Fields Settings" + ex.Message, LogLevel.Warning);
                throw;
            }
            finally
            {
                try
                {
                    if (fs != null)
                        fs.Close();
                }
                catch { }
            }

            return settings;
        }

        private bool SaveSettings(SequentialFieldsSettings settings, bool useLocalFile)
        {
            string json;
            string configPath = useLocalFile ? ConfigFilePathLocal : ConfigFilePath;

            try
            {
                string serialized = JsonConvert.SerializeObject(settings);
                json = new StringEncryptor().Encrypt(serialized);
                // This overwrites the file completely, so every stored counter is written back on
                // each increment.
                File.WriteAllText(configPath, json, Encoding.UTF8);

                return true;
            }
            catch (Exception ex)
            {

                Logger.GetInstance.Log("Error on save settings" + ex.Message, LogLevel.Warning);
            }

            return false;
        }
    }
}
