// Stand-in for the CRM SDK's list of company records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Companies
{
    public class CompanyList : MutableEntityList, IEnumerable<Company>
    {
        internal CompanyList(IEnumerable<Company> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Company this[int index] => (Company)Items[index];

        /// <summary>The records, typed, for foreach and LINQ.</summary>
        public new IEnumerator<Company> GetEnumerator() { foreach (var e in Items) yield return (Company)e; }
    }
}
