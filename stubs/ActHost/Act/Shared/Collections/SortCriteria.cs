// Stand-in for the CRM SDK's sort order of a record list: a field and a direction.
using System.ComponentModel;

namespace Act.Shared.Collections
{
    public class SortCriteria
    {
        public SortCriteria(PropertyDescriptor field, ListSortDirection direction)
        {
            Field = field;
            Direction = direction;
        }

        public PropertyDescriptor Field { get; }
        public ListSortDirection Direction { get; }
    }
}
