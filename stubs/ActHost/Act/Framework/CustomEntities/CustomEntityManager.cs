// Stand-in for the CRM SDK's custom table manager: the custom tables the data file declares, and a record manager per table.
using System.Linq;

namespace Act.Framework.CustomEntities
{
    public class CustomEntityManager
    {
        private readonly ActFramework framework;

        internal CustomEntityManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The custom tables of the database.</summary>
        public CustomEntityDescriptor[] GetCustomSubEntities() => framework.Store.Tables.Values.Where(t => t.Custom).Select(t => new CustomEntityDescriptor(t)).ToArray();

        /// <summary>The custom table of that name (with or without TBL_), or null.</summary>
        public CustomEntityDescriptor GetEntityDescriptor(string tableName)
        {
            StoreTable table = framework.Store.Tables.Values.FirstOrDefault(t => t.Custom && (t.Name == tableName.ToUpperInvariant() || t.Kind == tableName.ToUpperInvariant()));
            return table == null ? null : new CustomEntityDescriptor(table);
        }

        public CustomSubEntityManager<T> GetSubEntityManager<T>(CustomEntityDescriptor descriptor) where T : CustomSubEntity, new()
        {
            return new CustomSubEntityManager<T>(framework, descriptor.TableName);
        }

        /// <summary>Makes a custom table (TBL_ and the name) under the parent kinds named, with its date columns.</summary>
        public CustomEntityDescriptor CreateCustomSubEntity(string name, string displayName, ParentEntity parentEntity, bool showAsTab, string description = "")
        {
            var table = new StoreTable("TBL_" + name, string.IsNullOrEmpty(displayName) ? name : displayName) { Custom = true, EntityName = name };
            if (framework.Store.Tables.ContainsKey(table.Name))
                throw new System.ArgumentException("A table named " + name + " already exists.");
            var parents = new System.Collections.Generic.Dictionary<ParentEntity, string> { { ParentEntity.Contact, DataStore.Contact },
                { ParentEntity.Group, DataStore.Group }, { ParentEntity.Company, DataStore.Company }, { ParentEntity.Opportunity, DataStore.Opportunity } };
            table.ParentTable = string.Join(" ", parents.Where(p => parentEntity.HasFlag(p.Key)).Select(p => p.Value));
            table.AddColumn("CREATEDATE", "Create Date", Database.FieldDataType.DateTime, true);
            table.AddColumn("EDITDATE", "Edit Date", Database.FieldDataType.DateTime, true);
            framework.Store.Tables[table.Name] = table;
            return new CustomEntityDescriptor(table);
        }

        /// <summary>Gives the custom table another display name.</summary>
        public void UpdateCustomEntityDisplayName(CustomEntityDescriptor descriptor, string displayName) => framework.Store.Table(descriptor.TableName).DisplayName = displayName;

        /// <summary>Removes the custom table with its records.</summary>
        public void DeleteCustomEntity(CustomEntityDescriptor descriptor)
        {
            StoreTable table = framework.Store.Table(descriptor.TableName);
            foreach (System.Guid id in table.Order.ToArray())
                foreach (System.Guid other in framework.Store.LinksOf(id).ToArray()) framework.Store.Unlink(id, other);
            framework.Store.Tables.Remove(table.Name);
        }
    }
}
