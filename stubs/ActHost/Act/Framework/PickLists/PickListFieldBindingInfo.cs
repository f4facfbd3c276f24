// Stand-in for the CRM SDK's binding of a field to its pick list.
namespace Act.Framework.PickLists
{
    public class PickListFieldBindingInfo
    {
        internal PickListFieldBindingInfo(PickList list)
        {
            PickList = list;
        }

        public PickList PickList { get; }
        public bool IsLimitToList => PickList.LimitToList;
        public bool IsMultiSelect => PickList.MultiSelect;
    }
}
