// Stand-in for the CRM SDK's sort order of a history list.
using System.ComponentModel;
using Act.Shared.Collections;

namespace Act.Framework.Histories
{
    public class HistorySortCriteria : SortCriteria
    {
        public HistorySortCriteria(HistoryFieldDescriptor field, ListSortDirection direction) : base(field, direction) { }
    }
}
