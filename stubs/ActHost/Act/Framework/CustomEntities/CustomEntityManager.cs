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

        public CustomEntityManager<T> GetSubEntityManager<T>(CustomEntityDescriptor descriptor) where T : CustomEntity, new()
        {
            return new CustomEntityManager<T>(framework, descriptor.Name);
        }
    }
}
