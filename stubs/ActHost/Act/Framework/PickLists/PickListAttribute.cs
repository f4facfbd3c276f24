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
            ShowDescription = showDescription;
        }

        /// <summary>No pick list: a field given this attribute takes its values freely.</summary>
        public static readonly PickListAttribute None = new PickListAttribute(null, false, false, false, false);

        public bool LimitToList { get; }
        public bool MultiSelect { get; }
        public bool ShowDescription { get; }
        /// <summary>Whether typing in the field completes from the list.</summary>
        public bool IsTypeAhead { get; set; }
        public System.Guid PickListID => ((PickList)Value)?.ID ?? System.Guid.Empty;
        public bool IsMultiSelect => MultiSelect;
        public bool IsLimitToList => LimitToList;
    }
}
