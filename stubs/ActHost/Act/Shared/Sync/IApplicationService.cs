// Stand-in for the CRM host's sync service contract for the CRM application (log-on to one database); the sync program (020) adds the operations it calls.
using System.ServiceModel;

namespace Act.Shared.Sync
{
    [ServiceContract]
    public interface IApplicationService
    {
        /// <summary>The service that checks the user and the program's version; null where it has no log-on window.</summary>
        IValidationService ValidationService { get; }

        [OperationContract]
        void Logoff();
    }
}
