// Stand-in for the CRM SDK's description of a custom table (as the data file declares it or CreateCustomSubEntity made it): its name, table name, display name and parent tables.
using System;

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

        /// <summary>The kinds of record the table hangs under, from its parent tables (TBL_CONTACT or Contact …).</summary>
        public ParentEntity ParentEntity
        {
            get
            {
                ParentEntity all = ParentEntity.None;
                foreach (string parent in (ParentTable ?? "").ToUpperInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string table = parent.StartsWith("TBL_") ? parent : "TBL_" + parent;
                    all |= table == DataStore.Contact ? ParentEntity.Contact : table == DataStore.Group ? ParentEntity.Group
                        : table == DataStore.Company ? ParentEntity.Company : table == DataStore.Opportunity ? ParentEntity.Opportunity : ParentEntity.None;
                }
                return all;
            }
        }

        public override bool Equals(object obj) => obj is CustomEntityDescriptor other && other.TableName == TableName;

        public override int GetHashCode() => TableName.GetHashCode();
    }
}
