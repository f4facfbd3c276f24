/*
 * Holds one table name for a link field.
 */
namespace ValroTix.Core
{
    public class LinkFieldProperties
    {
        string tableName;

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public LinkFieldProperties()
        {
            // Starts empty, not null.
            this.TableName = "";
        }
    }
}
