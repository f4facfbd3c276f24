using System.Security.Cryptography;
using Act.Shared.Sync;

namespace Act.Outlook.Win.Integration
{
    /// <summary>The sync service for the IMAP mail link of the database an application service works on.</summary>
    public class IMAPService : IIMAPService
    {
        public IMAPService(IApplicationService applicationService)
        {
            ApplicationService = applicationService;
        }

        public IApplicationService ApplicationService { get; }

        /// <summary>Keeps the keys of the service's RSA encryption in the machine's key store rather than the user's (a web server has no user profile).</summary>
        public static void UseMachineKeyStore(bool useMachineKeyStore)
        {
            RSACryptoServiceProvider.UseMachineKeyStore = useMachineKeyStore;
        }
    }
}
