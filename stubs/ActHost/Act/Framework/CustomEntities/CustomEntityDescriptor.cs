// Stand-in for the CRM SDK's description of a custom table (as the data file declares it): its name, display name and parent table.
namespace Act.Framework.CustomEntities
{
    public class CustomEntityDescriptor
    {
        internal CustomEntityDescriptor(StoreTable table)
        {
            Name = table.Name;
            DisplayName = table.DisplayName;
            ParentTable = table.ParentTable;
        }

        /// <summary>The table name, e.g. TBL_PROJECT.</summary>
        public string Name { get; }
        public string TableName => Name;
        public string DisplayName { get; }
        public string ParentTable { get; }
    }
}
