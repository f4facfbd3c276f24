// Stand-in for the CRM SDK's field descriptor of a opportunity record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Opportunities
{
    public class OpportunityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal OpportunityFieldDescriptor(StoreColumn column) : base(column) { }
    }
}
