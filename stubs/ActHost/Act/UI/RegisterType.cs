// Stand-in for the CRM desktop program's command registration kinds.
namespace Act.UI
{
    public enum RegisterType
    {
        Default,
        Permanent
    }
}
