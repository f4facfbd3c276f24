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

        public ParentTableLinkSettings()
        {
        }

        /// <summary>
        /// Equality rests on hash codes of the joined names, so two different pairs whose hashes
        /// collide count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj != null && this.GetHashCode() == obj.GetHashCode()); 
        }

        public override int GetHashCode()
        {
            // Joins without a separator, so ("AB","C") and ("A","BC") give the same hash and are
            // equal; null parts join as empty.
            return (string.Concat(this.ParentTableName, this.FieldName)).GetHashCode();
        }

        public override string ToString()
        {
            return this.ParentTableName;
        }
    }
}
