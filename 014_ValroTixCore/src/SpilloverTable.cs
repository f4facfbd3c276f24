/*
 * Property-only class pairing a table name with an ID column name.
 */
namespace ValroTix.Core
{
    public class SpilloverTable
    {
        public string TableName { get; set; }
        public string IdColumn { get; set; }
    }
}
