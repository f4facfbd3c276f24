// Stand-in for the CRM SDK's Opportunity lookup result.
using System;
using System.Collections.Generic;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace Act.Framework.Lookups
{
    public class OpportunityLookup : Lookup
    {
        internal OpportunityLookup(ActFramework framework, List<Guid> ids) : base(framework, ids) { }

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria = null) => Framework.Opportunities.List(Ids, sortCriteria);
    }
}
