/*
 * Wraps one custom sub-entity table by holding its descriptor, the framework and a shared OLE DB
 * connection, and fills its lists through ReloadFields as soon as it is constructed. ReloadFields
 * takes the manager's mutable field descriptors and gathers their distinct underlying table names.
 * It then builds extended properties for the descriptor's fields through the framework. Finally it
 * queries each gathered table over the connection to record an ID column name in TableInformation.
 * Equality and hashing go through the descriptor, and ordering goes through its display name.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Act.Framework;
using Act.Framework.Attributes;
using Act.Framework.Collections;
using Act.Framework.ComponentModel;
using Act.Framework.CustomEntities;
using Act.Framework.CustomEntities.EntityConfigurator;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using ValroTix.ComponentModel.Enums;
using ValroTix.Resources.Language;
using ValroTix.Utilities;

namespace ValroTix.Core
{
    using Logger = ValroTix.Utilities.Logger;
    public sealed class CustomTable : IComparable
    {
        private ActFramework actFramework;
        private CustomSubEntityManager<CustomSubEntity> customEntityManager;

        /// <summary>
        /// The connection must already be open when the object is built, because the constructor's
        /// ReloadFields runs queries on it for every table name it finds.
        /// </summary>
        public OleDbConnection SqlConnection
        {
            get;
            private set;
        }

        public CustomEntityDescriptor Table
        {
            get;
            private set;
        }

        public List<MutableEntityFieldDescriptor> CustomFields
        {
            get;
            private set;
        }

        public List<ExtendedFieldProperties> ExtendedFieldProperties
        {
            get;
            private set;
        }

        public HashSet<TableInformation> TableInformation { get; private set; }
        /// <summary>
        /// ParentEntity is tested as flags, so one table can report links to several parent kinds
        /// at once.
        /// </summary>
        public bool LinkedToContacts => Table.ParentEntity.HasFlag(ParentEntity.Contact);
        public bool LinkedToGroups => Table.ParentEntity.HasFlag(ParentEntity.Group);
        public bool LinkedToCompanies => Table.ParentEntity.HasFlag(ParentEntity.Company);
        public bool LinkedToOpportunities => Table.ParentEntity.HasFlag(ParentEntity.Opportunity);

        public CustomTable(CustomSubEntityManager<CustomSubEntity> customEntityManager, CustomEntityDescriptor table, ActFramework actFramework, ref OleDbConnection sqlConnection)
        {
            this.SqlConnection = sqlConnection;
            Table = table;
            this.customEntityManager = customEntityManager;
            this.actFramework = actFramework;
            ReloadFields();
        }

        public override string ToString()
        {
            return Table?.DisplayName;
        }

        public string TableName => Table?.Name;

        // The same table under the names 037's grid and form read: its name, the descriptor, its parent tables.
        public string Name => TableName;
        public string EntityName => TableName;
        public string LookupTable => TableName;
        public CustomEntityDescriptor Descriptor => Table;
        public CustomEntityDescriptor EntityDescriptor => Table;
        public CustomEntityDescriptor Data => Table;
        public string ParentTable => Table?.ParentTable;

        /// <summary>
        /// Two wrappers are equal when their descriptors are equal. A null or non-CustomTable
        /// argument, or a null descriptor, makes the cast or call throw, and the catch turns that
        /// into false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                return Table.Equals(((CustomTable)obj).Table);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Hashes the descriptor, matching Equals, so wrappers can act as hash-set or dictionary
        /// keys.
        /// </summary>
        public override int GetHashCode()
        {
            return Table.GetHashCode();
        }

        /// <summary>
        /// Orders tables by the string comparison of their display names.
        /// </summary>
        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }

        /// <summary>
        /// Builds all three collections anew on each call, so calling it again replaces them rather
        /// than appending. Every field descriptor goes into CustomFields, even one whose table name
        /// ends up empty.
        /// </summary>
        public void ReloadFields()
        {
            var mutableCollection = customEntityManager.GetMutableEntityFieldDescriptors();
            CustomFields = new List<MutableEntityFieldDescriptor>();
            var tables = new HashSet<string>();

            for (var i = 0; i < mutableCollection.Length; i++)
            {
                var field = mutableCollection[i];
                var tableName = field.TableName;
                // Removes every $CTM marker, so a field on ORDERS$CTM is counted under ORDERS. The
                // HashSet keeps each table name once, however many fields share it.
                if (tableName.Contains("$CTM"))
                {
                    tableName = tableName.Replace("$CTM", "");
                }

                if(!string.IsNullOrEmpty(tableName))
                    tables.Add(tableName);
                
                CustomFields.Add(field);
            }

            var fdm = actFramework.Fields;
            // These properties come from the fields the framework reports for the descriptor, not
            // from the manager's list above.
            var fields = fdm.GetFields(Table);
            this.ExtendedFieldProperties = new List<ExtendedFieldProperties>();
            foreach (FieldDescriptor field in fields)
            {
                this.ExtendedFieldProperties.Add(new ExtendedFieldProperties(actFramework, field));
            }

            GetCustomTableInformation(tables);
        }

        private void GetCustomTableInformation(HashSet<string> tables)
        {
            TableInformation = new HashSet<TableInformation>();
            foreach (var table in tables)
            {
                var t = new TableInformation() { TableName = table };
                // Doubling each ] keeps the name inside the bracket-quoted identifier, so table
                // a]b becomes [a]]b]. TOP 1 limits the probe to a single row.
                using (var cmdKey = new OleDbCommand("SELECT TOP 1 Person_ID AS TableID , 'Person_ID' AS TableIDName FROM [" + table.Replace("]", "]]") + "]", SqlConnection))
                {
                    var readerkey = cmdKey.ExecuteReader();
                    using (var dt = new System.Data.DataTable())
                    {
                        dt.Load(readerkey);
                        // An empty table returns no row, so no key name can be read. The fallback
                        // upper-cases the table name, turning orders into ORDERS_TABLE_ID, and the
                        // entry is still added.
                        if (dt.Rows.Count == 0)
                        {
                            Logger.GetInstance.Log("Unable to find desired primary key in " + table, LogLevel.Error);
                            Logger.GetInstance.Log("Ultimately this will cause the table creation to fail", LogLevel.Warning);
                            t.IdFieldName = table.ToUpper() + "_TABLE_ID";
                            this.TableInformation.Add(t);

                            continue;
                        }

                        // Takes the second column of the first row, the selected key column name.
                        // An empty or null value leaves IdFieldName at its default.
                        var name = dt.Rows[0][1]?.ToString();
                        if (!string.IsNullOrEmpty(name))
                            t.IdFieldName = name;
                    }
                    this.TableInformation.Add(t);
                }
            }
        }

    }
}
