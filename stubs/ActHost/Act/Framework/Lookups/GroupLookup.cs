// Stand-in for the CRM SDK's Group lookup result.
using System;
using System.Collections.Generic;
using Act.Framework.Groups;
using Act.Shared.Collections;

namespace Act.Framework.Lookups
{
    public class GroupLookup : Lookup
    {
        internal GroupLookup(ActFramework framework, List<Guid> ids) : base(framework, ids) { }

        public GroupList GetGroups(SortCriteria[] sortCriteria = null) => Framework.Groups.List(Ids, sortCriteria);
    }
}
