// Stand-in for the CRM SDK's manager of the records of a custom table that hangs under contacts, companies, groups or opportunities.
namespace Act.Framework.CustomEntities
{
    public class CustomSubEntityManager<T> : CustomEntityManager<T> where T : CustomSubEntity, new()
    {
        internal CustomSubEntityManager(ActFramework framework, string tableName) : base(framework, tableName) { }

        /// <summary>The records of this table linked to the record given (a contact, company, group or opportunity).</summary>
        public CustomEntityList<T> GetCustomSubEntities(MutableEntities.MutableEntity parent, Act.Shared.Collections.SortCriteria[] sortCriteria) =>
            new CustomEntityList<T>(Fetch<T>(Store.Linked(parent.ID, TableName), sortCriteria), GetMutableEntityFieldDescriptors());
    }
}
