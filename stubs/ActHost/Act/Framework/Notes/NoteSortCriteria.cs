// Stand-in for the CRM SDK's sort order of a note list.
using System.ComponentModel;
using Act.Shared.Collections;

namespace Act.Framework.Notes
{
    public class NoteSortCriteria : SortCriteria
    {
        public NoteSortCriteria(NoteFieldDescriptor field, ListSortDirection direction) : base(field, direction) { }
    }
}
