// Stand-in for the CRM SDK's digits before and after the point of a decimal field.
namespace Act.Framework.Database
{
    public class DecimalPrecisionAttribute : FieldDescriptorAttribute
    {
        public DecimalPrecisionAttribute(int left, int right) : base(new[] { left, right }) { }
    }
}
