// Stand-in for the CRM SDK's activity filter that keeps the activities whose date field is in a range.
using System;
using Act.Framework.Entities;

namespace Act.Framework.Activities
{
    public class ActivityDateFilterCriteria : IActivityFilterCriteria, IRecordFilter
    {
        public ActivityDateFilterCriteria(ActivityFieldDescriptor field, DateTime from, DateTime to)
        {
            Field = field;
            From = from;
            To = to;
        }

        public ActivityFieldDescriptor Field { get; }
        public DateTime From { get; }
        public DateTime To { get; }

        public bool IsDB() => false;
        public string GetClause() => null;
        public ActivityFieldDescriptor[] Fields => new[] { Field };

        bool IRecordFilter.Passes(Entity record)
        {
            object value = Field.GetValue(record);
            return value is DateTime && (DateTime)value >= From && (DateTime)value <= To;
        }
    }
}
