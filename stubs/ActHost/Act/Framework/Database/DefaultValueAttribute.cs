// Stand-in for the CRM SDK's default value of a field.
namespace Act.Framework.Database
{
    public class DefaultValueAttribute : FieldDescriptorAttribute
    {
        public DefaultValueAttribute(object value) : base(value) { }

        public object DefaultValue => Value;
    }
}
