/*
 * Identifies a parent table link by table name and field name, with value equality and hashing
 * built on that pair.
 */
using System.Linq;

namespace ValroTix.Core
{
    public class ParentTableLinkSettings
    {
        private string parentTableName;
        private string fieldName;

        public string ParentTableName
        {
            get { return parentTableName; }
            set { parentTableName = value; }
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        public ParentTableLinkSettings(string tableName, string fieldName)
        {
            this.ParentTableName = tableName;
            this.FieldName = fieldName;
        }

        /// <summary>
        /// Leaves both names null until the setters are used.
        /// </summary>
        public ParentTableLinkSettings()
        {
        }

        /// <summary>
        /// Equality rests on ParentTableName and FieldName.
        /// </summary>
        public override bool Equals(object obj)
        {
            ParentTableLinkSettings other = obj as ParentTableLinkSettings;
            // String == is ordinal and case-sensitive; two null names match each other.
            return other != null && ParentTableName == other.ParentTableName && FieldName == other.FieldName;
        }

        public override int GetHashCode()
        {
            // Concat treats null as empty, so ("ab","c") and ("a","bc") hash alike, which Equals
            // still tells apart.
            return (string.Concat(this.ParentTableName, this.FieldName)).GetHashCode();
        }

        public override string ToString()
        {
            return this.ParentTableName;
        }
    }
}
