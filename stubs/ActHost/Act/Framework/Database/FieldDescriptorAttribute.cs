// Stand-in for the CRM SDK's property of a field definition (its length, default value, mask, pick list …).
namespace Act.Framework.Database
{
    public class FieldDescriptorAttribute
    {
        internal FieldDescriptorAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
