// Stand-in for the CRM SDK's sort order of an activity list.
using System.ComponentModel;
using Act.Shared.Collections;

namespace Act.Framework.Activities
{
    public class ActivitySortCriteria : SortCriteria
    {
        public ActivitySortCriteria(ActivityFieldDescriptor field, ListSortDirection direction) : base(field, direction) { }
    }
}
