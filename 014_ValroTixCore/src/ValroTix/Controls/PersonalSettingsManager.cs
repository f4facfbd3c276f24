#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Act.Framework;
using Newtonsoft.Json;
using Security.Helpers;
using ValroTix.Core;
using ValroTix.Utilities;

#endregion

namespace ValroTix.Controls
{
    using Logger = ValroTix.Utilities.Logger;
    public class PersonalSettingsManager
    {
        /// <summary>
        ///     Path of the settings file.
        /// </summary>
        private string _config;

  		#region Constructors (2) 

        /// <summary>
        ///     Initializes a new instance of the <see cref="PersonalSettingsManager" /> class.
        /// </summary>
        /// <param name="appName">Name of the application.</param>
        public PersonalSettingsManager(string appName)
        {
            var theDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            _config = theDir + GetResourceString(0);
            if (!Directory.Exists(_config))
            {
                Directory.CreateDirectory(_config);
            }
            _config = Path.Combine(_config + GetResourceString(44) + appName + GetResourceString(50));
        }
        /// <summary>
        ///     Initializes a new instance of the <see cref="PersonalSettingsManager" /> class.
        /// </summary>
        /// <param name="appName">Name of the application.</param>
        /// <param name="dbName">Name of the database.</param>
        public PersonalSettingsManager(string appName, string dbName)
        {
            _config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + GetResourceString(96) + appName + GetResourceString(146) + GetCleanDbName(dbName);
            if (!Directory.Exists(_config))
            {
                Directory.CreateDirectory(_config);
            }
            _config = Path.Combine(_config + GetResourceString(44) + appName + GetResourceString(50));
        }
  		#endregion Constructors 

  		#region Methods (4) 

  		// Public Methods (2) 

        /// <summary>
        ///     Loads the configuration.
        /// </summary>
        /// <returns></returns>
        public PersonalSettingsObject LoadConfig()
        {
            PersonalSettingsObject psObject = null;
            try
            {
                if (!File.Exists(_config))
                {
                    return null;
                }

                var content = "";
                using (var reader = new StreamReader(_config, Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        content += line;
                    }
                }

                psObject = JsonConvert.DeserializeObject<PersonalSettingsObject>(content);
            }
            catch (Exception x)
            {
                Logger.GetInstance.Log(GetResourceString(204) + x.Message, LogLevel.Error);
            }

            return psObject;
        }
		/// <summary>Saves the configuration.
		/// 
		/// </summary>
		/// <param name="psObject">The ps object.</param>
		/// <returns>
		///   <c>true</c> if [is configuration saved] [the specified ps object]; otherwise, <c>false</c>.
		/// </returns>
        // The same reading and writing under the names 037's form calls.
        public object GetPropertiesObject() => LoadConfig();
        public object ReadPersonalSettings() => LoadConfig();
        public bool WritePersonalSettings(PersonalSettingsObject psObject) => SaveConfig(psObject);

        public bool SaveConfig(PersonalSettingsObject psObject)
        {
            try
            {
                var settings = JsonConvert.SerializeObject(psObject);



                if (File.Exists(_config))
                {
                    File.Delete(_config);
                }

                using (var writeFile = File.CreateText(_config))
                {
                    writeFile.Write(settings);
                }

                return true;
            }
            catch (Exception x)
            {
                throw new Exception("SaveConfig encountered an error: " + x.Message, x);
            }
        }

  		// Private Methods (2) 

        /// <summary>
        ///     Replaces the characters not allowed in a file name.
        /// </summary>
        /// <param name="dbName">Name of the database.</param>
        /// <returns></returns>
        private string GetCleanDbName(string dbName)
        {
            var invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            var pattern = string.Format(GetResourceString(152), invalidChars);
            return Regex.Replace(dbName, pattern, "_");
        }

        private static string GetResourceString(int index)
        {
            return (string)CryptoHelper.DecryptString(index);
        }
  		#endregion Methods 
    }

    #region  

    public class PersonalSettingsObject
    {
        private Dictionary<string, Dictionary<string, SequentialFieldProperties>> _sequentialFields;

  		#region Properties (5) 

        /// <summary>
        ///     Gets or sets a value indicating whether [sequential settings changed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sequential settings changed]; otherwise, <c>false</c>.
        /// </value>
        public bool SequentialSettingsChanged { get; set; }
        /// <summary>
        ///     Gets or sets the sequential fields.
        /// </summary>
        /// <value>The sequential fields.</value>
        public Dictionary<string, Dictionary<string, SequentialFieldProperties>> SequentialFields
        {
            get { return _sequentialFields; }
            set { _sequentialFields = value; }
        }
        /// <summary>
        ///     Gets or sets Name of the next Extended Settings theme.
        /// </summary>
        public ValroTixTheme ThemeName { get; set; }
        public List<DefaultLayout> DefaultLayouts { get; set; }

        public MailSettings MailSettings { get; set; }

  		#endregion Properties 

  		#region Constructors (1) 

        /// <summary>
        ///     Classe qui sera utilisée pour sérialiser les infos à sauvegarder
        /// </summary>
        public PersonalSettingsObject()
        {
            SequentialSettingsChanged = false;
            SequentialFields = new Dictionary<string, Dictionary<string, SequentialFieldProperties>>();
            MailSettings = new MailSettings();
            DefaultLayouts = new List<DefaultLayout>();
        }
  		#endregion Constructors 

  		#region Methods (3) 

  		// Public Methods (2) 

        /// <summary>
        ///     Récupère les paramètres des champs d'une table
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public Dictionary<string, SequentialFieldProperties> GetSeqSettingsForTable(string tableName)
        {
            foreach (var keyValuePair in SequentialFields)
            {
                if (string.Equals(keyValuePair.Key, tableName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return keyValuePair.Value;
                }
            }
            return null;
        }

        /// <summary>
        ///     Récupère les paramètres des champs en fonction de l'alias
        /// </summary>
        /// <param name="fieldsOfTable"></param>
        /// <param name="fieldAlias"></param>
        /// <returns></returns>
        public SequentialFieldProperties GetSeqSettingsByFieldAlias(Dictionary<string, SequentialFieldProperties> fieldsOfTable, string fieldAlias)
        {
            foreach (var keyValuePair in fieldsOfTable)
            {
                if (string.Equals(keyValuePair.Key, fieldAlias, StringComparison.CurrentCultureIgnoreCase))
                {
                    return keyValuePair.Value;
                }
            }
            return null;
        }
  		// Public Methods (1) 

        /// <summary>
        /// Generates the prefix for RDB.
        /// </summary>
        /// <param name="actFrame">The act frame.</param>
        /// <returns></returns>
        public static string GeneratePrefixForRDB(ActFramework actFrame)
        {

            if (!actFrame.ActDatabase.IsSubscriber)
            {
                throw new Exception("action2");
            }
            else
            {
                var uidstring = actFrame.SynchronizationManager.PubDBGuid.ToString();

                return uidstring.Substring(uidstring.Length - 5) + "_";
            }
        }
  		#endregion Methods 
    }
    #endregion
}
