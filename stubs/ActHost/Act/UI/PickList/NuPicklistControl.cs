// Stand-in for the CRM desktop program's pick-list field control of the contact detail view.
using Act.Framework.MutableEntities;

namespace Act.UI.PickList
{
    public class NuPicklistControl : BasePickListControl
    {
        internal NuPicklistControl(MutableEntityFieldDescriptor field) : base(field) { }
    }
}
