using System;
using System.Collections.Generic;
using System.Linq;

namespace ValroTix.Core
{
    /// <summary>
    /// This file defines a class used to save/read the columns and the layout of tables
    /// </summary>
    [Serializable]
    public sealed class TableSchema
    {
        /// <summary>
        /// the user that modified the table's schema
        /// </summary>
        public string EditedBy { get; set; }

        /// <summary>
        /// the date of the last edit
        /// </summary>
        public DateTime EditDate { get; set; }

        /// <summary>
        /// the version of the table's schema editor that has modified the table's schema
        /// </summary>
        public int SchemaVersion { get; set; }

        /// <summary>
        /// a list of setting of the columns and the layout for every table that needs to be edited/viewed in the
        /// table data editor/viewer
        /// </summary>
        public List<TableSchemaSettings> TableSchemaSettings { get; set; }

        /// <summary>
        /// The constructor of this file class
        /// </summary>
        public TableSchema()
        {
            // The list starts empty, not null, so the lookups above can iterate it without a null
            // check.
            TableSchemaSettings = new List<TableSchemaSettings>();
            SchemaVersion = 0;
            EditedBy = "SYSTEM";
            EditDate = DateTime.MinValue;
        }

        /// <summary>
        /// This function returns a dictionary object of child tables found in the table schema editor
        /// that have a parent table named as <paramref name="ParentTableName"/> and having as the first
        /// element of the KeyValuePair any matching child table name.
        /// <example>
        /// Suppose in the TableSchemaSettings 3 records exist as follows
        ///
        /// - a child table named <b>"ChildTable1"</b> that has for parent table <b>"Table1"</b> for
        /// the field <b>"CC"</b>
        ///
        /// - a child table named <b>"ChildTable2"</b> that has for parent table <b>"Table2"</b> for
        /// the field <b>"CT1"</b>
        ///
        /// - a child table named <b>"ChildTable3"</b> that has for parent table <b>"Table2"</b> for
        /// the field <b>"FFField"</b>
        /// <br/>
        /// the function when passing "Table2" returns a Dictionary with the following two records
        /// <b>{(ChildTable2, CT1), (ChildTable3, FFField)}</b>
        /// </example>
        /// </summary>
        /// <param name="ParentTableName">the parent table name for which retrieving child tables</param>
        /// <returns>a Dictionary of the matching child table names and their fields within the schema</returns>
        public Dictionary<String, String> GetChildTablesByParentTableName(string ParentTableName)
        {
            Dictionary<String, String> dic = new Dictionary<String, String>();

            foreach (TableSchemaSettings tss in TableSchemaSettings)
            {
                ParentTableLinkSettings ptls;

                // Only the first parent entry whose name matches without regard to case is taken
                // for each settings record. A table can therefore add at most one pair, even if it
                // lists the same parent twice.
                if ((ptls = tss.ParentTables.Where(x => x.ParentTableName.ToLower() ==
                    ParentTableName.ToLower()).FirstOrDefault()) != null)
                {
                    // Dictionary.Add throws ArgumentException if two settings records share a
                    // TableName, so TableName must be unique within the list, with matching case.
                    dic.Add(tss.TableName, ptls.FieldName);
                }
            }

            return dic;
        }

        /// <summary>
        /// Starting from the root table name, supposing to have a descending hierarchy from some <b>Parent</b>s
        /// to some <b>Child</b>, the function returns the <code>field name</code> in the <b>Child</b> table used
        /// to load data from the <b>Parent</b> (<paramref name="ParentTableName"/>)
        /// </summary>
        /// <param name="TableName">The root table name for which looking for a <b>Child</b>'s <code>field name</code></param>
        /// <param name="ParentTableName">The table name of the child's Parent within the hierarchy</param>
        public String GetLinkFieldNameByParentTableName(string TableName, string ParentTableName)
        {
            string FieldName = "";

            foreach (TableSchemaSettings table in TableSchemaSettings)
            {
                // The TableName test sits inside the lambda, so it runs for each parent entry. A
                // table whose name does not match yields null and is skipped.
                ParentTableLinkSettings ptls = table.ParentTables.Where(x =>
                    table.TableName.ToLower() == TableName.ToLower() &&
                    x.ParentTableName.ToLower() == ParentTableName.ToLower()).FirstOrDefault();

                if (ptls == null) { continue; }

                // The loop keeps going after a match, so when several records match, the field
                // name of the last one wins.
                FieldName = ptls.FieldName;
            }

            // An empty string, not null, is returned when no table links to that parent.
            return FieldName;
        }

        /// <summary>
        /// This function deletes from TableSchemaSettings the first record referring to the passed table name
        /// </summary>
        /// <param name="TableName">the table name that needs to be removed from the editor's settings</param>
        public void DeleteSchemaSettingsByTableName(string TableName)
        {
            // -999 is a sentinel meaning no match. Any value below zero would serve, because valid
            // indexes start at 0.
            int IndexToRemove = -999;

            // Names are compared after ToLower, so "Table1" and "TABLE1" match. The loop stops at
            // the first hit, so any later duplicates stay in the list.
            for (int i = 0; i < TableSchemaSettings.Count; i++)
            {
                if (TableSchemaSettings[i].TableName.ToLower() != TableName.ToLower())
                { continue; }
                else { IndexToRemove = i; break; }
            }

            // A name that is absent leaves the list untouched and throws nothing.
            if (IndexToRemove != -999)
            {
                this.TableSchemaSettings.RemoveAt(IndexToRemove);
            }
        }

        /// <summary>
        /// This function returns the record inside TableSchemaSettings along all its settings
        /// </summary>
        /// <param name="TableName">the table name that needs to be retrieved from the editor's settings</param>
        public TableSchemaSettings GetSchemaSettingsByTableName(string TableName)
        {
            TableSchemaSettings tss = null;

            foreach (TableSchemaSettings tsssCurr in TableSchemaSettings)
            {
                // A null or empty name returns null without comparing anything. The check sits
                // inside the loop, so an empty list also returns null before it runs.
                if (string.IsNullOrEmpty(TableName)) { tss = null; break; }

                if (tsssCurr.TableName.ToLower() == TableName.ToLower()) { tss = tsssCurr; break; }
            }

            return tss;
        }
    }
}
