// Stand-in for the CRM SDK's list of data records that every record list is (contacts, companies, groups …).
using System.Collections;

namespace Act.Shared.Collections
{
    public interface DataList : IList
    {
    }
}
