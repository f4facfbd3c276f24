// Stand-in for the CRM SDK's typed list of data records (every record list is one of IData).
namespace Act.Shared.Collections
{
    public interface DataList<T> : DataList where T : IData
    {
    }
}
