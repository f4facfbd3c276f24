// Stand-in for the CRM SDK's list of opportunity records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Opportunities
{
    public class OpportunityList : MutableEntityList
    {
        internal OpportunityList(IEnumerable<Opportunity> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Opportunity this[int index] => (Opportunity)Items[index];
    }
}
