// Stand-in for the CRM SDK's input mask of a field.
namespace Act.Framework.Database
{
    public class MaskAttribute : FieldDescriptorAttribute
    {
        public MaskAttribute(string mask) : base(mask) { }
    }
}
