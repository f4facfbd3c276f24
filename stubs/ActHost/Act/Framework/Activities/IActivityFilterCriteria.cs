// Stand-in for the CRM SDK's activity filter: an in-memory criterion, or a database one that gives a WHERE fragment over the activity table (alias A).
namespace Act.Framework.Activities
{
    public interface IActivityFilterCriteria : IFilterCriteria
    {
        /// <summary>True when the filter is a WHERE fragment (GetClause) for the database rather than an in-memory test.</summary>
        bool IsDB();
        string GetClause();
        ActivityFieldDescriptor[] Fields { get; }
    }
}
