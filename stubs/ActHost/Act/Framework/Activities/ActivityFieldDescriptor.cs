// Stand-in for the CRM SDK's field descriptor of an activity record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Activities
{
    public class ActivityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal ActivityFieldDescriptor(StoreColumn column) : base(column) { }

        public ActivityFieldDescriptor(ActivityField field)
            : base(DataStore.Activity, ColumnOf(field), field.ToString(), TypeOf(field)) { }

        private static string ColumnOf(ActivityField field) =>
            field == ActivityField.Start || field == ActivityField.ScheduledDateTime ? "STARTTIME" : field == ActivityField.End ? "ENDTIME" : field.ToString().ToUpperInvariant();

        private static Database.FieldDataType TypeOf(ActivityField field) =>
            field == ActivityField.ActivityTypeId ? Database.FieldDataType.Number : field == ActivityField.IsCleared ? Database.FieldDataType.YesNo
            : field == ActivityField.Regarding ? Database.FieldDataType.Character : Database.FieldDataType.DateTime;
    }
}
