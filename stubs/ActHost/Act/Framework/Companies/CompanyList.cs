// Stand-in for the CRM SDK's list of company records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Companies
{
    public class CompanyList : MutableEntityList
    {
        internal CompanyList(IEnumerable<Company> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Company this[int index] => (Company)Items[index];
    }
}
