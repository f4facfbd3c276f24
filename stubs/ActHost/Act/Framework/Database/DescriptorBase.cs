// Stand-in for the CRM SDK's base of schema descriptors (fields): a named part of the schema.
namespace Act.Framework.Database
{
    public abstract class DescriptorBase
    {
        public abstract string Name { get; set; }
    }
}
