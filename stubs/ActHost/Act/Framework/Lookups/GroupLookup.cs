// Stand-in for the CRM SDK's Group lookup result.
using System;
using System.Collections.Generic;
using Act.Framework.Groups;
using Act.Shared.Collections;

namespace Act.Framework.Lookups
{
    public class GroupLookup : Lookup
    {
        /// <summary>Parentheses a criterion opens before itself (callers pass the number of them).</summary>
        public enum PreOrPostParens : byte
        {
            None, One, Two, Three
        }

        internal GroupLookup(ActFramework framework, List<Guid> ids) : base(framework, ids) { }

        public GroupList GetGroups(SortCriteria[] sortCriteria = null) => Framework.Groups.List(Ids, sortCriteria);
    }
}
