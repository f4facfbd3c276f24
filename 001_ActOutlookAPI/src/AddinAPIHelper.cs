/*
 * Sets up the database service in the shared service container and then activates the primary
 * database on request. The constructor creates an ActDatabaseService, registers it under
 * IActDatabaseService and initializes it before calling ServiceContainer.Startup.
 * PrimaryContainer, IsConfigurationSetup and PrepareApi all read that registration back, so an
 * instance must be constructed before any of them is used. PrepareApi gives the service the UI
 * scheduler and dispatcher, then activates the primary database by its name.
 */
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Threading;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Database;
using Act.WebAPI;

namespace Act.Outlook.API
{
    public class AddinAPIHelper
    {
        #region Properties 

        public static ActDatabaseConfiguration ApiConfiguration;
        private static TaskScheduler _uiScheduler;

        /// <summary>
        /// Native call that returns the Win32 id of the calling thread, which differs from the
        /// managed thread id.
        /// </summary>
        [DllImport("Kernel32", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
        public static extern int GetCurrentWin32ThreadId();

        /// <summary>
        /// Resolved from the container on every access; if IActDatabaseService were not registered,
        /// Get would return null and this would throw.
        /// </summary>
        public Services.Database.ActDatabase PrimaryContainer => ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase;
        private string TypeName => GetType().Name;

        #endregion

        #region Storage items 
        private System.DateTimeOffset _mostRecentContactCreated = System.DateTimeOffset.MinValue;
        #endregion

        public AddinAPIHelper()
        {
            var database = new ActDatabaseService();
            // Registering a second instance for the same type throws in
            // ServiceContainer.RegisterInstance, so constructing this class twice in one process
            // fails here.
            ServiceContainer.Current.RegisterInstance<IActDatabaseService>(database);
            database.Initalize();

            ServiceContainer.Startup();
        }

        public bool IsConfigurationSetup()
        {
            return PrimaryContainer.Configuration.IsInitialized();
        }

        public async Task<bool> PrepareApi(TaskScheduler scheduler, Dispatcher dispatcher)
        {

            ServiceContainer.Logger.BeginMethod(TypeName, nameof(PrepareApi));
            _uiScheduler = scheduler;

            ServiceContainer.Logger.LogDebug($"{nameof(PrepareApi)} @ Get BearerToken");

            var database = ServiceContainer.Current.Get<IActDatabaseService>();
            // Scheduler and dispatcher are assigned before activation so that ActivateDatabase
            // runs with them already in place.
            database.Scheduler = scheduler;
            database.Dispatcher = dispatcher;

            return await database.ActivateDatabase(database.PrimaryDatabase.Name);

        }

        public void Shutdown()
        {
            ServiceContainer.Logger.LogDebug("Shutdown");

        }

    }

}
