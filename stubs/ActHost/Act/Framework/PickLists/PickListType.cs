// Stand-in for the CRM SDK's kinds of pick list.
namespace Act.Framework.PickLists
{
    public enum PickListType
    {
        Standard, PickList,
        /// <summary>A list of text values.</summary>
        Character
    }
}
