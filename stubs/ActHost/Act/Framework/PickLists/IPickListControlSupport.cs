// Stand-in for the CRM SDK's interface through which controls find the pick list of a field.
namespace Act.Framework.PickLists
{
    public interface IPickListControlSupport
    {
        PickListFieldBindingInfo GetPickListBindingInfo(ComponentModel.DBFieldDescriptor field);
    }
}
