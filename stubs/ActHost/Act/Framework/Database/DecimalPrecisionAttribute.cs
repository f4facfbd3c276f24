// Stand-in for the CRM SDK's digits before and after the point of a decimal field.
namespace Act.Framework.Database
{
    public class DecimalPrecisionAttribute : FieldDescriptorAttribute
    {
        public DecimalPrecisionAttribute(int left, int right) : base(new[] { left, right }) { }

        public int LeftPrecision => ((int[])Value)[0];
        public int RightPrecision => ((int[])Value)[1];
    }
}
