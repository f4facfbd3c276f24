// Stand-in for the CRM SDK's list of history records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Histories
{
    public class HistoryList : MutableEntityList
    {
        internal HistoryList(IEnumerable<History> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public History this[int index] => (History)Items[index];
    }
}
