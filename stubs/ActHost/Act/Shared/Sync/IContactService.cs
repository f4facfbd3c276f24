// Stand-in for the CRM host's sync service contract for contacts; the sync program (020) adds the operations it calls.
using System.ServiceModel;

namespace Act.Shared.Sync
{
    [ServiceContract]
    public interface IContactService
    {
    }
}
