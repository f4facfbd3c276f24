// Stand-in for the CRM SDK's Company lookup result.
using System;
using System.Collections.Generic;
using Act.Framework.Companies;
using Act.Shared.Collections;

namespace Act.Framework.Lookups
{
    public class CompanyLookup : Lookup
    {
        internal CompanyLookup(ActFramework framework, List<Guid> ids) : base(framework, ids) { }

        public CompanyList GetCompanies(SortCriteria[] sortCriteria = null) => Framework.Companies.List(Ids, sortCriteria);
    }
}
