/*
 * Keeps a serializable schema made of per-table settings and a TableOrderSettings, plus an editor
 * name, edit date, version number and update-check flag. Lookups walk the TableSchemaSettings list
 * in order. Both names are lower-cased through small static helpers and then compared with string
 * equality, which makes every match case-insensitive. Child-table queries read each table's
 * ParentTables links, and deletion removes every entry whose table name matches.
 */
using Act.Framework;
using ValroTix.Shared;
using Security.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValroTix.Core
{
    [Serializable]
    public sealed class TableSchema
    {
        private string editedBy;

        private DateTime editDate;

        private int schemaVersion;

        private List<TableSchemaSettings> tableSchemaSettings;

        private TableOrderSettings tableOrderSettings;

        private bool checkForUpdates;
        public string EditedBy
        {
            get
            {
                return editedBy;
            }
            set
            {
                editedBy = value;
            }
        }

        public DateTime EditDate
        {
            get
            {
                return editDate;
            }
            set
            {
                editDate = value;
            }
        }

        public int SchemaVersion
        {
            get
            {
                return schemaVersion;
            }
            set
            {
                schemaVersion = value;
            }
        }

        public List<TableSchemaSettings> TableSchemaSettings
        {
            get
            {
                return tableSchemaSettings;
            }
            set
            {
                tableSchemaSettings = value;
            }
        }

        public TableOrderSettings TableOrderSettings
        {
            get
            {
                return tableOrderSettings;
            }
            set
            {
                tableOrderSettings = value;
            }
        }

        public bool CheckForUpdates
        {
            get
            {
                return checkForUpdates;
            }
            set
            {
                checkForUpdates = value;
            }
        }

        public TableSchema()
        {
            // Starts at version 0 with DateTime.MinValue as the edit date. The default EditedBy
            // text is fetched through GetLocalizedText by its numeric id.
            TableSchemaSettings = new List<TableSchemaSettings>();
            TableOrderSettings = new TableOrderSettings();
            SchemaVersion = 0;
            EditedBy = (string)GetLocalizedText(15504);
            EditDate = DateTime.MinValue;
        }

        /// <summary>
        /// Maps each child table's name to the field of its first link whose ParentTableName equals
        /// parentTableName, ignoring case. Tables with no such link are left out. For example, a
        /// table "Orders" linking to "contacts" through "ContactId" yields Orders → ContactId when
        /// called with "Contacts". Dictionary.Add throws if two settings share a TableName.
        /// </summary>
        public Dictionary<string, string> GetChildTablesByParentTableName(string parentTableName)
        {
            Dictionary<string, string> childTables = new Dictionary<string, string>();
            foreach (TableSchemaSettings table in TableSchemaSettings)
            {
                ParentTableLinkSettings link = table.ParentTables
                    .Where(x => AreEqualStrings(ToLowerText(x.ParentTableName), ToLowerText(parentTableName)))
                    .FirstOrDefault();
                if (link != null)
                {
                    childTables.Add(table.TableName, link.FieldName);
                }
            }
            return childTables;
        }

        /// <summary>
        /// The loop keeps running after a match, so when several tables qualify the last one in
        /// list order wins. With no match it returns the empty string. The table-name test sits
        /// inside the per-link predicate, so a non-matching table yields no link and is skipped.
        /// </summary>
        public string GetLinkFieldNameByParentTableName(string tableName, string parentTableName)
        {
            string fieldName = "";
            foreach (TableSchemaSettings table in TableSchemaSettings)
            {
                ParentTableLinkSettings link = table.ParentTables
                    .Where(x => AreEqualStrings(ToLowerText(GetTableName(table)), ToLowerText(tableName))
                        && AreEqualStrings(ToLowerText(x.ParentTableName), ToLowerText(parentTableName)))
                    .FirstOrDefault();
                if (link == null)
                {
                    continue;
                }
                fieldName = (string)GetFieldName(link);
            }
            return fieldName;
        }

        public void DeleteSchemaSettingsByTableName(string tableName)
        {
            // Removes every matching entry, not just the first. There is no blank check here, so a
            // null tableName reaches ToLowerText whenever the list has entries.
            TableSchemaSettings.RemoveAll((TableSchemaSettings x) => AreEqualStrings(ToLowerText(GetTableName(x)), ToLowerText(tableName)));
        }

        public TableSchemaSettings GetSchemaSettingsByTableDisplayName(string tableDisplayName)
        {
            // A null or empty name returns null before any lower-casing, which would throw on
            // null.
            if (IsBlankString(tableDisplayName))
            {
                return null;
            }
            foreach (TableSchemaSettings tableSchemaSetting in TableSchemaSettings)
            {
                if (AreEqualStrings(ToLowerText(GetTableDisplayName(tableSchemaSetting)), ToLowerText(tableDisplayName)))
                {
                    return tableSchemaSetting;
                }
            }
            return null;
        }

        /// <summary>
        /// Same as the display name lookup, but matches on the table name.
        /// </summary>
        // The same lookup under the names 037's grid and form call.
        public TableSchemaSettings GetSchemaSettings(string tableName) => GetSchemaSettingsByTableName(tableName);
        public TableSchemaSettings GetTableSchemaSettings(string tableName) => GetSchemaSettingsByTableName(tableName);

        public TableSchemaSettings GetSchemaSettingsByTableName(string tableName)
        {
            if (IsBlankString(tableName))
            {
                return null;
            }
            // Returns the first entry in list order whose TableName matches ignoring case, so
            // later entries with the same name are never reached.
            foreach (TableSchemaSettings tableSchemaSetting in TableSchemaSettings)
            {
                if (AreEqualStrings(ToLowerText(GetTableName(tableSchemaSetting)), ToLowerText(tableName)))
                {
                    return tableSchemaSetting;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns whatever CryptoHelper.DecryptString gives for the id as an object. Callers cast
        /// it to string.
        /// </summary>
        internal static object GetLocalizedText(int id)
        {
            return CryptoHelper.DecryptString(id);
        }

        internal static object GetFieldName(object link)
        {
            return ((ParentTableLinkSettings)link).FieldName;
        }

        internal static bool IsBlankString(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        internal static object GetTableDisplayName(object settings)
        {
            return ((TableSchemaSettings)settings).TableDisplayName;
        }

        /// <summary>
        /// ToLower follows the current culture, and a null argument throws NullReferenceException.
        /// </summary>
        internal static object ToLowerText(object text)
        {
            return ((string)text).ToLower();
        }

        /// <summary>
        /// The string == operator is ordinal and case-sensitive, so only the callers' lower-casing
        /// makes matches ignore case. Two nulls compare equal.
        /// </summary>
        internal static bool AreEqualStrings(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// Like GetTableDisplayName and GetFieldName, this casts its object argument, so anything
        /// other than a TableSchemaSettings throws InvalidCastException.
        /// </summary>
        internal static object GetTableName(object settings)
        {
            return ((TableSchemaSettings)settings).TableName;
        }
    }
}
