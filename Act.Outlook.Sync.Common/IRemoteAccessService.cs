using System.ServiceModel;
using Act.Shared.Sync;

namespace Act.Outlook.Sync.Common
{
    /// <summary>What the running sync program answers on its named pipe (it implements this).</summary>
    [ServiceContract]
    public interface IRemoteAccessService
    {
        [OperationContract]
        bool ShowPreferences();

        [OperationContract]
        SyncInfo GetSyncInfo();

        [OperationContract]
        OutlookSyncInfo GetOutlookSyncInfo();
    }
}
