// Stand-in for the CRM SDK's data record, what a data list holds.
namespace Act.Shared.Collections
{
    public interface IData
    {
    }
}
