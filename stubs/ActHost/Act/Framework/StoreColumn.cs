// Stand-in for a column of the CRM database: its name, display name, data type and whether it is read-only.
using Act.Framework.Database;

namespace Act.Framework
{
    internal sealed class StoreColumn
    {
        internal StoreColumn(StoreTable table, string name, string displayName, FieldDataType type, bool readOnly)
        {
            Table = table;
            Name = name.ToUpperInvariant();
            DisplayName = string.IsNullOrEmpty(displayName) ? name : displayName;
            Type = type;
            ReadOnly = readOnly;
        }

        internal StoreTable Table { get; }
        internal string Name { get; }
        internal string DisplayName { get; set; }
        internal FieldDataType Type { get; set; }
        internal bool ReadOnly { get; set; }
        /// <summary>The typed field descriptor made for this column (one per column, so callers can compare them).</summary>
        internal object Descriptor { get; set; }
    }
}
