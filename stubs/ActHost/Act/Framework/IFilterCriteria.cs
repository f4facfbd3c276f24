// Stand-in for the CRM SDK's filter on a record list (the manager keeps the records that pass every filter).
namespace Act.Framework
{
    public interface IFilterCriteria
    {
    }
}
