// Stand-in for the CRM desktop program's pick-list field control of the company detail view.
using Act.Framework.MutableEntities;

namespace Act.UI.PickList
{
    public class CompanyPickListControl : BasePickListControl
    {
        internal CompanyPickListControl(MutableEntityFieldDescriptor field) : base(field) { }
    }
}
