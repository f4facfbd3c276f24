// Stand-in for the CRM SDK's field descriptor of a history record; one can also be made for a well-known HistoryField.
using Act.Framework.Database;
using Act.Framework.MutableEntities;

namespace Act.Framework.Histories
{
    public class HistoryFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal HistoryFieldDescriptor(StoreColumn column) : base(column) { }

        public HistoryFieldDescriptor(HistoryField field)
            : base(DataStore.History, field.ToString().ToUpperInvariant(), field.ToString(),
                   field == HistoryField.StartTime ? FieldDataType.DateTime : field == HistoryField.HistoryTypeId ? FieldDataType.Number : FieldDataType.Character)
        {
        }
    }
}
