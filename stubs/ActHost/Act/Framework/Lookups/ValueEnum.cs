// Stand-in for the CRM SDK's lookup values that are not a value: empty, or any value.
namespace Act.Framework.Lookups
{
    public enum ValueEnum
    {
        fvEmpty, Some, IsNotEmpty
    }
}
