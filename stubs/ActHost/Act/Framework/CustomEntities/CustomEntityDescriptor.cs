// Stand-in for the CRM SDK's description of a custom table (as the data file declares it or CreateCustomSubEntity made it): its name, table name, display name and parent tables.
using System.Linq;

namespace Act.Framework.CustomEntities
{
    public class CustomEntityDescriptor
    {
        internal CustomEntityDescriptor(StoreTable table)
        {
            Name = table.EntityName ?? table.Kind;
            TableName = table.Name;
            DisplayName = table.DisplayName;
            ParentTable = table.ParentTable;
        }

        /// <summary>The custom table's name, e.g. Project (a table of the data file: its name in capitals).</summary>
        public string Name { get; }
        /// <summary>The table name, e.g. TBL_PROJECT.</summary>
        public string TableName { get; }
        public string DisplayName { get; }
        /// <summary>The parent tables, separated by spaces.</summary>
        public string ParentTable { get; }

        /// <summary>The kinds of record the table hangs under, from its parent tables.</summary>
        public ParentEntity ParentEntity =>
            (ParentTable ?? "").Split(' ').Aggregate(ParentEntity.None, (all, parent) => all | (
                parent == DataStore.Contact ? ParentEntity.Contact : parent == DataStore.Group ? ParentEntity.Group :
                parent == DataStore.Company ? ParentEntity.Company : parent == DataStore.Opportunity ? ParentEntity.Opportunity : ParentEntity.None));

        public override bool Equals(object obj) => obj is CustomEntityDescriptor other && other.TableName == TableName;

        public override int GetHashCode() => TableName.GetHashCode();
    }
}
