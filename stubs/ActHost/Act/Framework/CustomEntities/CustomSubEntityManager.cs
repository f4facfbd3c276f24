// Stand-in for the CRM SDK's manager of the records of a custom table that hangs under contacts, companies, groups or opportunities.
namespace Act.Framework.CustomEntities
{
    public class CustomSubEntityManager<T> : CustomEntityManager<T> where T : CustomSubEntity, new()
    {
        internal CustomSubEntityManager(ActFramework framework, string tableName) : base(framework, tableName) { }
    }
}
