// Stand-in for the CRM SDK's field descriptor of a company record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Companies
{
    public class CompanyFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal CompanyFieldDescriptor(StoreColumn column) : base(column) { }
    }
}
