// Stand-in for the CRM SDK's field descriptor of an activity record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Activities
{
    public class ActivityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal ActivityFieldDescriptor(StoreColumn column) : base(column) { }

        public ActivityFieldDescriptor(ActivityField field)
            : base(DataStore.Activity, field.ToString().ToUpperInvariant(), field.ToString(), Database.FieldDataType.Number) { }
    }
}
