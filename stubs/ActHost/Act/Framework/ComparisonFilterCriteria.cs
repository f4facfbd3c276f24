// Stand-in for the CRM SDK's filter that compares a field of each record with a value.
using System.ComponentModel;
using Act.Framework.Entities;
using Act.Framework.Lookups;

namespace Act.Framework
{
    public class ComparisonFilterCriteria : IFilterCriteria, IRecordFilter
    {
        public enum Operation
        {
            Equal,
            IsEqualTo,
            NotEqualTo
        }

        public ComparisonFilterCriteria(PropertyDescriptor field, Operation operation, object value)
        {
            Field = field;
            Op = operation;
            Value = value;
        }

        public PropertyDescriptor Field { get; }
        public Operation Op { get; }
        public object Value { get; }

        bool IRecordFilter.Passes(Entity record)
        {
            bool equal = Criteria.Test(Field.GetValue(record), OperatorEnum.Equal, Value);
            return Op == Operation.NotEqualTo ? !equal : equal;
        }
    }
}
