using System;
using System.Diagnostics;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using Act.Shared.Sync;

namespace Act.Outlook.Sync.Common
{
    /// <summary>
    /// The Outlook add-in's link to the sync program (020), which answers on the named pipe
    /// net.pipe://localhost/ActOutlookSyncRemoteAccessService/&lt;user SID&gt; while it runs.
    /// </summary>
    public static class OutlookSyncHelper
    {
        private const string Address = "net.pipe://localhost/ActOutlookSyncRemoteAccessService";

        /// <summary>The sync settings the sync program reports; sync is off when the program does not answer.</summary>
        public static SyncInfo GetSyncInfo(ServiceProviderType serviceType)
        {
            try
            {
                return Call(service => service.GetSyncInfo());
            }
            catch (Exception e)
            {
                Trace.WriteLine("The sync program does not answer: " + e.Message, "Act.Outlook.Sync");
                return new SyncInfo();
            }
        }

        /// <summary>Asks the sync program to show its preferences, without waiting for it.</summary>
        public static void ShowPreferencesAsynchronously(ServiceProviderType serviceType)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    Call(service => service.ShowPreferences());
                }
                catch (Exception e)
                {
                    Trace.WriteLine("The sync program does not answer: " + e.Message, "Act.Outlook.Sync");
                }
            });
        }

        /// <summary>Synchronizing is the sync program's own work (020's sync engine), not built here.</summary>
        public static void SynchronizeActivities(ServiceProviderType serviceType)
        {
            throw new NotSupportedException("The sync engine (020) is not in this build.");
        }

        /// <summary>Synchronizing is the sync program's own work (020's sync engine), not built here.</summary>
        public static void SynchronizeContacts(ServiceProviderType serviceType)
        {
            throw new NotSupportedException("The sync engine (020) is not in this build.");
        }

        private static T Call<T>(Func<IRemoteAccessService, T> call)
        {
            var address = new EndpointAddress(Address + "/" + WindowsIdentity.GetCurrent().User.Value);
            using (var factory = new ChannelFactory<IRemoteAccessService>(new NetNamedPipeBinding(), address))
            {
                return call(factory.CreateChannel());
            }
        }
    }
}
