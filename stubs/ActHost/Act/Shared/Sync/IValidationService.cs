// Stand-in for the CRM host's sync validation service: checks the user and version, and may show its log-on window once its UI is enabled.
namespace Act.Shared.Sync
{
    public interface IValidationService
    {
        void EnableUI(bool enable);
    }
}
