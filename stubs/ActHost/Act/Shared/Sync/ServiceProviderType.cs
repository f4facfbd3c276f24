// Stand-in for the CRM host's kinds of sync service provider (the CRM itself, or its web service).
namespace Act.Shared.Sync
{
    public enum ServiceProviderType
    {
        Act,
        WebService
    }
}
