// Stand-in for the VSTO runtime's start-up contract (Microsoft.VisualStudio.Tools.Applications.Runtime.IStartup): the calls the host makes to start and stop an add-in.
namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IStartup
    {
        void Initialize();

        void FinishInitialization();

        void InitializeDataBindings();

        void OnShutdown();
    }
}
