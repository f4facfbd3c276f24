// Stand-in for the CRM SDK's filter that keeps the records whose field is one of a set of values.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Act.Framework.Entities;
using Act.Framework.Lookups;

namespace Act.Framework
{
    public class InFilterCriteria : IFilterCriteria, IRecordFilter
    {
        public InFilterCriteria(PropertyDescriptor field, IEnumerable values)
        {
            Field = field;
            Values = values.Cast<object>().ToArray();
        }

        public PropertyDescriptor Field { get; }
        public object[] Values { get; }

        bool IRecordFilter.Passes(Entity record)
        {
            object value = Field.GetValue(record);
            return Values.Any(v => Criteria.Test(value, OperatorEnum.Equal, v));
        }
    }
}
