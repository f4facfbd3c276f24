// Stand-in for the CRM SDK's lookup column: the table and column a criterion tests.
namespace Act.Framework.Lookups
{
    public class CriteriaColumn
    {
        internal CriteriaColumn(string tableName, string columnName)
        {
            TableName = tableName;
            ColumnName = columnName;
        }

        public string TableName { get; }
        public string ColumnName { get; }
    }
}
