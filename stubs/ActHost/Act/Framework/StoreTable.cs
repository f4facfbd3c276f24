// Stand-in for a table of the CRM database: its columns and its rows (each row a dictionary of column values).
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Database;

namespace Act.Framework
{
    internal sealed class StoreTable
    {
        internal StoreTable(string name, string displayName)
        {
            Name = name.ToUpperInvariant();
            DisplayName = displayName ?? Kind;
        }

        /// <summary>The table name, e.g. TBL_CONTACT.</summary>
        internal string Name { get; }
        internal string DisplayName { get; set; }
        /// <summary>The table name without its TBL_ prefix, e.g. CONTACT.</summary>
        internal string Kind => Name.StartsWith("TBL_") ? Name.Substring(4) : Name;
        internal bool Custom { get; set; }
        /// <summary>A custom table's name as it was created (its table name is TBL_ and the name in capitals).</summary>
        internal string EntityName { get; set; }
        internal string ParentTable { get; set; }
        internal List<StoreColumn> Columns { get; } = new List<StoreColumn>();
        /// <summary>Rows by record id, in the order they were added.</summary>
        internal Dictionary<Guid, Dictionary<string, object>> Rows { get; } = new Dictionary<Guid, Dictionary<string, object>>();
        internal List<Guid> Order { get; } = new List<Guid>();

        internal StoreColumn AddColumn(string name, string displayName, FieldDataType type, bool readOnly = false)
        {
            StoreColumn column = Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (column == null)
            {
                column = new StoreColumn(this, name, displayName, type, readOnly);
                Columns.Add(column);
            }
            else
            {
                if (!string.IsNullOrEmpty(displayName)) column.DisplayName = displayName;
                column.Type = type;
                column.ReadOnly = readOnly;
            }
            return column;
        }

        /// <summary>
        /// Finds a column by any of the names callers use: COLUMN, TABLE.COLUMN (TBL_CONTACT.BUSINESS_EMAIL), Kind.COLUMN
        /// (Contact.BUSINESS_EMAIL) or its display name, also written without its spaces and hyphens (EMAIL for E-mail);
        /// case does not matter. Null if there is none.
        /// </summary>
        internal StoreColumn FindColumn(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string column = name;
            int dot = name.LastIndexOf('.');
            if (dot > 0)
            {
                string table = name.Substring(0, dot);
                if (string.Equals(table, Name, StringComparison.OrdinalIgnoreCase) || string.Equals(table, Kind, StringComparison.OrdinalIgnoreCase))
                    column = name.Substring(dot + 1);
            }
            return Columns.FirstOrDefault(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase))
                ?? Columns.FirstOrDefault(c => string.Equals(c.DisplayName, name, StringComparison.OrdinalIgnoreCase))
                ?? Columns.FirstOrDefault(c => string.Equals(c.Name, name.Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
                ?? Columns.FirstOrDefault(c => string.Equals((c.DisplayName ?? "").Replace(" ", "").Replace("-", ""), name, StringComparison.OrdinalIgnoreCase));
        }

        internal void Save(Guid id, Dictionary<string, object> values)
        {
            if (!Rows.ContainsKey(id)) Order.Add(id);
            Rows[id] = new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase);
            // A yes/no column left empty is saved as false, as the database's bit columns default.
            foreach (StoreColumn c in Columns)
                if (c.Type == FieldDataType.YesNo && (!Rows[id].ContainsKey(c.Name) || Rows[id][c.Name] == null)) Rows[id][c.Name] = false;
        }

        internal void Delete(Guid id)
        {
            Rows.Remove(id);
            Order.Remove(id);
        }
    }
}
