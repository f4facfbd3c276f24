// Stand-in for the CRM SDK's filter that keeps the records whose date field is in a range.
using System;
using System.ComponentModel;
using Act.Framework.Entities;

namespace Act.Framework
{
    public class DateFilterCriteria : IFilterCriteria, IRecordFilter
    {
        public DateFilterCriteria(PropertyDescriptor field, DateTime from, DateTime to)
        {
            Field = field;
            From = from;
            To = to;
        }

        public PropertyDescriptor Field { get; }
        public DateTime From { get; }
        public DateTime To { get; }

        bool IRecordFilter.Passes(Entity record)
        {
            object value = Field.GetValue(record);
            return value is DateTime && (DateTime)value >= From && (DateTime)value <= To;
        }
    }
}
