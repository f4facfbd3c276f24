// Stand-in for the CRM SDK's pick lists of a database.
using System.Collections.Generic;

namespace Act.Framework.PickLists
{
    public class PickListCollection : List<PickList>
    {
        internal PickListCollection(IEnumerable<PickList> lists) : base(lists) { }
    }
}
