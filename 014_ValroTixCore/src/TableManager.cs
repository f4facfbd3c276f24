/*
 * Keeps one shared manager for an Act! database. It opens an OLE DB connection, lists the
 * database's custom sub-entity tables and the field descriptors of contacts, companies, groups and
 * opportunities, and holds a schema of per-table settings kept as an encrypted JSON file in the
 * user-settings folder. Initialize runs these steps in a fixed order: connect (unless a new table
 * is being added), refresh fields, reload tables, load the schema, fill null collections, then
 * read base fields. LoadSchema and SaveSchema share a flag, so an unreadable schema file that was
 * replaced in memory by an empty default is never saved over. ActFwk must be assigned before
 * Initialize, the path properties or the static lookups run, since each reads through it.
 */
using Act.Framework;
using Act.Framework.ActDatabase;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Framework.SupplementalFiles;
using Newtonsoft.Json;
using Security.Helpers;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ValroTix.Security;
using ValroTix.Utilities;

namespace ValroTix.Core
{
    using Logger = ValroTix.Utilities.Logger;
    /// <summary>
    /// Reached through GetInstance. The constructor only captures the logger, so every
    /// Act-dependent member needs ActFwk to be assigned first.
    /// </summary>
    public sealed class TableManager
    {
        #region Private Class Variables

        /// <summary>
        /// Taken from the shared Logger instance in the constructor.
        /// </summary>
        Logger logger;

        /// <summary>
        /// Opened by SetDatabaseConnection and passed by reference to every CustomTable that
        /// ReloadTables builds.
        /// </summary>
        OleDbConnection databaseConnection;
        /// <summary>
        /// Singleton instance of the manager
        /// </summary>
        static readonly TableManager instance = new TableManager();

        /// <summary>
        /// Holds the schema for this database
        /// </summary>
        TableSchema schema = null;

        /// <summary>
        /// Set when LoadSchema could not read the schema file, so SaveSchema does not overwrite it
        /// </summary>
        bool schemaLoadFailed = false;
        
        /// <summary>
        /// Custom OLE_DB2 string for each AME workgroup.
        /// </summary>
        string currentACTOLEDB2;

        /// <summary>
        /// Replaced by a new list on each ReloadTables call. It is empty, not null, when the
        /// database has no custom sub-entities.
        /// </summary>
        List<CustomTable> customTables;

        ActFramework actFwk;

        /// <summary>
        /// Null until ReloadBaseEntityFields runs, which also fills the company, group and
        /// opportunity lists below.
        /// </summary>
        List<MutableEntityFieldDescriptor> contactFields;

        List<MutableEntityFieldDescriptor> companyFields;

        List<MutableEntityFieldDescriptor> groupFields;

        List<MutableEntityFieldDescriptor> opportunityFields;

        /// <summary>
        /// Only stored and returned by ActiveTabName here.
        /// </summary>
        string activeTabName;

        #endregion Private Class Variables

        #region Properties
        public TableSchema Schema
        {
            get { return schema; }
            private set { schema = value; }
        }

        /// <summary>
        /// After SetDatabaseConnection, this holds the framework's connection string with its
        /// prefix rewritten.
        /// </summary>
        internal string GetConnectionString()
        {
            return currentACTOLEDB2;
        }

        internal void SetConnectionString(string value)
        {
            currentACTOLEDB2 = value;
        }

        public OleDbConnection DatabaseConnection
        {
            get
            {
                return databaseConnection;
            }

            set
            {
                databaseConnection = value;
            }
        }

        /// <summary>
        /// Returns the static field built once when the type is first used, so every caller shares
        /// one manager and its state.
        /// </summary>
        public static TableManager GetInstance
        {
            get { return instance; }
        }

        // The schema, the logged-on user and the database's users under the names 037's grid and form read.
        public TableSchema TableSchema => Schema;
        /// <summary>
        /// Both members read through ActFwk, so they throw a NullReferenceException if it has not
        /// been assigned.
        /// </summary>
        public Act.Framework.Users.User User => ActFwk.CurrentUser;
        public Act.Framework.Users.User[] DbContainer => ActFwk.Users.GetAllUsers();

        /// <summary>Each table's schema settings by table name (a table without settings reads null).</summary>
        public System.Collections.Hashtable AllTablesSchemaSettings
        {
            get
            {
                // Returns null before any schema is loaded. Settings with a null table name are
                // skipped, and for duplicate names the first entry wins: two settings both named
                // "Orders" yield one key holding the earlier one.
                if (Schema == null) return null;
                var all = new System.Collections.Hashtable();
                foreach (TableSchemaSettings settings in Schema.TableSchemaSettings)
                    if (settings.TableName != null && !all.ContainsKey(settings.TableName)) all.Add(settings.TableName, settings);
                return all;
            }
        }

        /// <summary>The fields of every custom table.</summary>
        public System.Collections.ArrayList CustomTableFields()
        {
            // A null CustomTables yields an empty ArrayList. OfType drops any field entries that
            // are not CustomEntityFieldDescriptor.
            var fields = new System.Collections.ArrayList();
            foreach (CustomTable table in CustomTables ?? new List<CustomTable>())
                fields.AddRange(table.CustomFields.OfType<CustomEntityFieldDescriptor>().ToList());
            return fields;
        }

        // A record of the database by ID (null when there is none), and lists of records by ID, for 037's grid.
        public static Act.Framework.Contacts.Contact GetContactByID(Guid id) { var list = GetInstance.ActFwk.Contacts.GetContactsByID(null, new[] { id }); return list != null && list.Count > 0 ? list[0] : null; }
        /// <summary>
        /// Each single lookup asks the framework for a one-element ID array with no sort order and
        /// returns the first result, or null when the returned list is null or empty.
        /// </summary>
        public static Act.Framework.Companies.Company GetCompanyByID(Guid id) { var list = GetInstance.ActFwk.Companies.GetCompaniesByID(null, new[] { id }); return list != null && list.Count > 0 ? list[0] : null; }
        public static Act.Framework.Groups.Group GetGroupByID(Guid id) { var list = GetInstance.ActFwk.Groups.GetGroupsByID(null, new[] { id }); return list != null && list.Count > 0 ? list[0] : null; }
        public static Act.Framework.Opportunities.Opportunity GetOpportunityByID(Guid id) { var list = GetInstance.ActFwk.Opportunities.GetOpportunitiesByID(null, new[] { id }); return list != null && list.Count > 0 ? list[0] : null; }

        /// <summary>The records of these IDs, sorted, for a grid (whose own record IDs are given first).</summary>
        public static Act.Framework.Contacts.ContactList GetNewContactList(Guid[] gridIds, Act.Shared.Collections.SortCriteria[] sort, Guid[] ids) => GetInstance.ActFwk.Contacts.GetContactsByID(sort, ids);
        /// <summary>
        /// Passes the sort criteria and the IDs straight to the framework's lookup by ID for that
        /// entity type.
        /// </summary>
        public static Act.Framework.Companies.CompanyList GetNewCompanyList(Guid[] gridIds, Act.Shared.Collections.SortCriteria[] sort, Guid[] ids) => GetInstance.ActFwk.Companies.GetCompaniesByID(sort, ids);
        public static Act.Framework.Groups.GroupList GetNewGroupList(Guid[] gridIds, Act.Shared.Collections.SortCriteria[] sort, Guid[] ids) => GetInstance.ActFwk.Groups.GetGroupsByID(sort, ids);
        public static Act.Framework.Opportunities.OpportunityList GetNewOpportunityList(Guid[] gridIds, Act.Shared.Collections.SortCriteria[] sort, Guid[] ids) => GetInstance.ActFwk.Opportunities.GetOpportunitiesByID(sort, ids);

        /// <summary>
        /// The setter is private; only ReloadTables replaces the list.
        /// </summary>
        public List<CustomTable> CustomTables
        {
            get { return customTables; }
            private set { customTables = value; }
        }

        public ActFramework ActFwk
        {
            get
            {
                return actFwk;
            }

            set
            {
                actFwk = value;
            }
        }

        public List<MutableEntityFieldDescriptor> ContactFields
        {
            get
            {
                return contactFields;
            }

            set
            {
                contactFields = value;
            }
        }

        public List<MutableEntityFieldDescriptor> CompanyFields
        {
            get
            {
                return companyFields;
            }

            set
            {
                companyFields = value;
            }
        }

        public List<MutableEntityFieldDescriptor> GroupFields
        {
            get
            {
                return groupFields;
            }

            set
            {
                groupFields = value;
            }
        }

        public List<MutableEntityFieldDescriptor> OpportunityFields
        {
            get
            {
                return opportunityFields;
            }

            set
            {
                opportunityFields = value;
            }
        }

        public string ActiveTabName
        {
            get
            {
                return activeTabName;
            }

            set
            {
                activeTabName = value;
            }
        }

        /// <summary>
        /// The main encrypted schema file in the user-settings supplemental folder. LoadSchema
        /// reads it and SaveSchema writes it.
        /// </summary>
        public string SchemaFilePath
        {
            get
            {
                return Path.Combine(this.ActFwk.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.UserSettings, true), "ValroTix.schm");
            }
        }

        /// <summary>
        /// SaveSchema copies the previous schema file here before overwriting it.
        /// </summary>
        public string BackupSchemaFilePath 
        {
            get
            {
                return Path.Combine(this.ActFwk.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.UserSettings, true), "ValroTix.backup.schm");
            }
        }

        /// <summary>
        /// The file name comes from CryptoHelper. LoadSchema turns to this file only when the user
        /// schema file is missing.
        /// </summary>
        private string WorkgroupSchemaFilePath
        {
            get
            {
                return Path.Combine(this.ActFwk.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.UserSettings, true), CryptoHelper.DecryptString(13764));
            }
        }

        /// <summary>
        /// Uses the same backup file name as BackupSchemaFilePath but in the workgroup
        /// shared-settings folder. SaveSchema writes both backups.
        /// </summary>
        public string BackupSchemaFilePath2
        {
            get
            {
                return Path.Combine(this.ActFwk.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.WorkgroupSharedSettings, true), "ValroTix.backup.schm");
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Calls a public instance method named RebuildOleDb on the framework object through
        /// reflection. If the framework type has no such method, this only logs. Any exception,
        /// including one thrown inside the invoked method (which Invoke wraps), is logged as a
        /// warning and not rethrown.
        /// </summary>
        public void RebuildOleDb()
        {
            try
            {
                logger.Log("TableManager - RebuildOleDb");

                MethodInfo oMethod = null;
                oMethod = ActFwk.GetType().GetMethod("RebuildOleDb", BindingFlags.Public | BindingFlags.Instance);
                if (oMethod != null)
                {
                    oMethod.Invoke(ActFwk, null);
                }
                else
                {
                    logger.Log("TableManager - failed to RebuildOleDb-not found");
                }
            }
            catch (Exception ex)
            {
                logger.Log("TableManager - failed to RebuildOleDb " + ex.Message, LogLevel.Warning);
            }
        }


        /// <summary>
        /// The Constructor
        /// </summary>
        public TableManager()
        {
            // Only the logger is set here; ActFwk is assigned from outside before Initialize.
            this.logger = Logger.GetInstance;
        }
        /// <summary>
        /// Used to perform all initializations that must occur
        /// after shell initialization.
        /// </summary>
        public void Initialize(bool newTable = false)
        {
            // With newTable true, the existing connection is kept and no second connection is
            // opened.
            if (!newTable)
            {
                SetDatabaseConnection();
            }

            // Refreshes the framework's field schema before tables and fields are read from it
            // below.
            this.ActFwk.Fields.RefreshSchema(false);

            ReloadTables();

            // Must run before UpdateSchema, which dereferences Schema. Every path through
            // LoadSchema leaves schema non-null. Its return value is not checked here.
            LoadSchema();

            UpdateSchema();

            ReloadBaseEntityFields();
        }

        private void SetDatabaseConnection()
        {
            logger.Log("TableManager - SetDatabaseConnection - succeeded to first an OleDB connection");

            SetConnectionString(ActFwk.CurrentACTOLEDB2);
            //convert ACTOLEDB2 'ACT!...' connection string to 'ActOLEDB2...'
            SetConnectionString(GetConnectionString().Replace("ACT!", "ActOLEDB2"));
            // Open is not wrapped in a try, so a connection failure propagates out of Initialize
            // before tables or the schema are loaded.
            this.DatabaseConnection = new OleDbConnection(GetConnectionString());

            DatabaseConnection.Open();

            logger.Log("TableManager - SetDatabaseConnection - 2");
        }

        private void UpdateSchema()
        {
            // Replaces null collections with empty ones, so later code can add settings, email
            // fields or picture fields without null checks. A loaded settings entry with no
            // "PictureFields" in its JSON gets an empty dictionary here.
            if (Schema.TableSchemaSettings == null)
            {
                Schema.TableSchemaSettings = new List<TableSchemaSettings>();
            }
            else
            {
                foreach (TableSchemaSettings tss in Schema.TableSchemaSettings)
                {
                    if (tss.EmailFields == null)
                    {
                        tss.EmailFields = new Dictionary<string, EmailFieldProperties>();
                    }
                    if (tss.PictureFields == null)
                    {
                        tss.PictureFields = new Dictionary<string, PictureFieldProperties>();
                    }
                }
            }
        }

        /// <summary>
        /// reload base entities fields from database
        /// </summary>
        public void ReloadBaseEntityFields()
        {
            // Each call builds fresh lists from the framework's current descriptors, replacing the
            // previous lists.
            this.ContactFields = ActFwk.Contacts.GetMutableEntityFieldDescriptors().ToList<MutableEntityFieldDescriptor>();
            this.CompanyFields = ActFwk.Companies.GetMutableEntityFieldDescriptors().ToList<MutableEntityFieldDescriptor>();
            this.GroupFields = ActFwk.Groups.GetMutableEntityFieldDescriptors().ToList<MutableEntityFieldDescriptor>();
            this.OpportunityFields = ActFwk.Opportunities.GetMutableEntityFieldDescriptors().ToList<MutableEntityFieldDescriptor>();
        }

        /// <summary>
        /// reload all the tables in the act database into the internal structure
        /// </summary>
        public void ReloadTables()
        {
            // When the framework returns null, CustomTables is left as an empty list rather than
            // null.
            CustomEntityDescriptor[] descriptors = ActFwk.CustomEntities.GetCustomSubEntities();
            CustomTables = new List<CustomTable>();
            if (descriptors == null)
            {
                return;
            }

            foreach (CustomEntityDescriptor cus in descriptors)
            {
                // Each table receives its sub-entity manager, its descriptor, the framework and
                // the shared connection by reference.
                CustomTables.Add(new CustomTable(ActFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(cus), cus, ActFwk, ref databaseConnection));
            }
        }

        /// <summary>
        /// Returns true when the schema is written or when nothing needs writing for a subscriber
        /// database. Returns false when the earlier load failed or an exception occurs.
        /// </summary>
        public bool SaveSchema()
        {
            try
            {
                logger.Log("Saving to " + ActFwk.CurrentDatabase);
                logger.Log(CryptoHelper.DecryptString(14514) + ActFwk.CurrentUser.UserLogOn);
                logger.Log(CryptoHelper.DecryptString(14538));

                // Subscriber databases never write the schema file, yet the call still reports
                // success.
                if (ActFwk.ActDatabase.IsSubscriber)
                {
                    logger.Log(CryptoHelper.DecryptString(14574));
                    return true;
                }

                // Protects a schema file that LoadSchema could not read from being overwritten
                // with the empty default that replaced it in memory.
                if (schemaLoadFailed)
                {
                    logger.Log("schema file could not be loaded, not saving", LogLevel.Error);
                    return false;
                }

                // Serializing and encrypting before any file is touched means a failure here
                // leaves the existing schema and backups unchanged.
                string sContent = new SymmetricStringCipher().Encrypt(JsonConvert.SerializeObject(Schema));

                //move current schema to backup file
                if (File.Exists(SchemaFilePath))
                {
                    logger.Log(CryptoHelper.DecryptString(14718));
                    // The previous encrypted text is copied unchanged to both backups. On a first
                    // save no schema file exists yet, so this step is skipped and no backup is
                    // made.
                    string sPrevious = File.ReadAllText(SchemaFilePath, Encoding.UTF8);
                    File.WriteAllText(BackupSchemaFilePath, sPrevious, Encoding.UTF8);
                    File.WriteAllText(BackupSchemaFilePath2, sPrevious, Encoding.UTF8);
                    logger.Log(CryptoHelper.DecryptString(14780));
                }

                logger.Log(CryptoHelper.DecryptString(14538));

                //populate schema file
                File.WriteAllText(SchemaFilePath, sContent, Encoding.UTF8);

                logger.Log("saving schema");
                logger.Log(CryptoHelper.DecryptString(14848));
                logger.Log(sContent);
                return true;
            }
            catch (Exception ex)
            {
                // If an error comes after the backups are written but before the main file is, the
                // backups already hold the previous content while the main file is unchanged.
                logger.Log("error saving schema file:" + ex.Message, LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Load the schema file
        /// </summary>
        public bool LoadSchema()
        {
            try
            {
                // Cleared on every load, so a later successful load allows saving again.
                schemaLoadFailed = false;
                logger.Log("\tAME Workgroup starting to load schema.");
                logger.Log("\tLooking in " + SchemaFilePath);

                string sContent = "";
                bool readUserSchema = true;

                // For a non-subscriber, a missing user file is first seeded from the workgroup
                // file and then read as the user schema. For a subscriber, the workgroup file is
                // read directly without being copied, and the user file is skipped.
                if (!actFwk.ActDatabase.IsSubscriber)
                {
                    if (File.Exists(this.WorkgroupSchemaFilePath) && !File.Exists(SchemaFilePath))
                    {
                        string data = File.ReadAllText(this.WorkgroupSchemaFilePath, Encoding.UTF8);

                        File.WriteAllText(SchemaFilePath, data, Encoding.UTF8);
                    }
                }
                else if (File.Exists(this.WorkgroupSchemaFilePath) && !File.Exists(SchemaFilePath))
                {
                    sContent = File.ReadAllText(this.WorkgroupSchemaFilePath, Encoding.UTF8);
                    readUserSchema = false;
                }

                if (readUserSchema)
                {
                    // No user file means an empty default schema. The method returns true and the
                    // save flag stays clear, so the next save creates the file.
                    if (!File.Exists(SchemaFilePath))
                    {
                        logger.Log("users schema not found, loading default");
                        //Load default empty schema if there is no schema file
                        schema = new TableSchema();
                        return true;
                    }

                    logger.Log("users schema found, loading");

                    sContent = File.ReadAllText(SchemaFilePath, Encoding.UTF8);

                    logger.Log(CryptoHelper.DecryptString(15132));
                }

                // A zero-length file, or an empty workgroup file for a subscriber, also falls back
                // to the empty default and counts as success.
                if (string.IsNullOrEmpty(sContent))
                {
                    logger.Log("default schema content empty, loading default");
                    //Load default empty schema if there is no schema file
                    schema = new TableSchema();
                    return true;
                }
                //got file content
                string sContentDecrypted = new SymmetricStringCipher().Decrypt(sContent);

                using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(sContentDecrypted)))
                {
                    using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8))
                    {
                        using (JsonTextReader reader = new JsonTextReader(streamReader))
                        {
                            JsonSerializer serializer = new JsonSerializer();
                            // For a document holding one JSON object, the first Read lands on
                            // StartObject, Deserialize consumes the whole object, and the next
                            // Read finds the end of input. The EndArray check ends the loop when
                            // the reader stops on the close of an array.
                            while (reader.Read())
                            {
                                if (reader.TokenType == JsonToken.EndArray)
                                {
                                    break;
                                }
                                schema = serializer.Deserialize<TableSchema>(reader);
                            }
                        }
                    }
                }

                // A JSON document of null leaves schema null here. It is replaced by an empty
                // schema and the flag is set, so SaveSchema refuses to write.
                if (schema == null)
                {
                    logger.Log("error loading users schema file, creating empty");
                    schema = new TableSchema();
                    schemaLoadFailed = true;
                    return false;
                }
                else
                {
                    logger.Log("USERS schema successfully loaded");

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as unreadable files, decryption errors or invalid JSON, leaves
                // an empty schema in memory and sets the flag, so the unreadable file is kept on
                // disk.
                logger.Log("error loading schema file:" + ex.Message, LogLevel.Error);
                schema = new TableSchema();
                schemaLoadFailed = true;
                return false;
            }
        }

        #endregion Methods
    }
}
