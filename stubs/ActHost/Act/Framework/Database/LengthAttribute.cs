// Stand-in for the CRM SDK's length of a text field.
namespace Act.Framework.Database
{
    public class LengthAttribute : FieldDescriptorAttribute
    {
        public LengthAttribute(int length) : base(length) { }

        public int Length => (int)Value;
    }
}
