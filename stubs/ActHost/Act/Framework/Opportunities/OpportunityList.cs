// Stand-in for the CRM SDK's list of opportunity records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Opportunities
{
    public class OpportunityList : MutableEntityList, IEnumerable<Opportunity>
    {
        internal OpportunityList(IEnumerable<Opportunity> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Opportunity this[int index] => (Opportunity)Items[index];

        /// <summary>The records, typed, for foreach and LINQ.</summary>
        public new IEnumerator<Opportunity> GetEnumerator() { foreach (var e in Items) yield return (Opportunity)e; }
    }
}
