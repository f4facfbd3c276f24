// Stand-in for the CRM SDK's pick-list property of a field definition: the list and how the field uses it.
using Act.Framework.Database;

namespace Act.Framework.PickLists
{
    public class PickListAttribute : FieldDescriptorAttribute
    {
        public PickListAttribute(PickList list, bool limitToList, bool multiSelect, bool allowEditing, bool showDescription) : base(list)
        {
            LimitToList = limitToList;
            MultiSelect = multiSelect;
        }

        public bool LimitToList { get; }
        public bool MultiSelect { get; }
    }
}
