namespace Act.Outlook.API.Services.Database
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using Act.WebAPI;

    /// <summary>
    /// ACT database service
    /// </summary>
    public class ActDatabaseService : IActDatabaseService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActDatabaseService"/> class
        /// </summary>
        public ActDatabaseService()
        {
            this._servers = new List<ActDatabase>();
        }

        /// <summary>
        /// Gets the primary configured ACT database
        /// </summary>
        public ActDatabase PrimaryDatabase => this._servers.FirstOrDefault(s => s.IsPrimary);

        /// <summary>
        /// Gets all ACT databases
        /// </summary>
        public IList<ActDatabase> Databases => this._servers.ToList();

        /// <summary>
        /// Add a new ACT database
        /// </summary>
        /// <param name="actDatabase">Database to add</param>
        public void Add(ActDatabase actDatabase)
        {
            this._servers.Add(actDatabase);
        }

        /// <summary>
        /// If a database exists by the name provided it will be selected as the active database
        /// and its tokens refreshed when it is not connected yet.
        /// </summary>
        /// <param name="databaseName">Database to activate</param>
        /// <returns>True when the activation was processed</returns>
        public async Task<bool> ActivateDatabase(string databaseName)
        {
            // The lookup is case sensitive, and an unknown name clears the active database, so
            // ActiveDatabase falls back to the primary.
            this._active = this._servers.FirstOrDefault(d => d.Name == databaseName);
            if (this._active != null && !this._active.Connected)
            {
                // The refresh result becomes the database Connected flag, so a failed refresh is
                // retried on the next activation.
                var result = await this._active.RefreshTokenAsync(this.Scheduler, this.Dispatcher);
                this._active.Connected = result;
            }

            // The event is raised and true returned even when no database matched the name.
            this.ActiveDatabaseChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Processes ACT Database Configurations from the App Configuration file and registers all found into the ACT database service
        /// </summary>
        public void Initalize()
        {
            string prefix = "ACT\\\\APFWOutlookAddressBooks";
            string[] allKeyIds = ActDatabaseConfiguration.GetConfiguredDatabases(prefix);
            string defaultKeyId = ActDatabaseConfiguration.GetDefaultDb(prefix);

            foreach (string keyName in allKeyIds)
            {
                // Each key id must parse as an integer, otherwise int.Parse throws and
                // initialization stops part way.
                ActDatabase database = new ActDatabase(new ActDatabaseConfiguration(prefix, int.Parse(keyName)));
                if (defaultKeyId == keyName)
                {
                    database.IsPrimary = true;
                }

                this.Add(database);
            }

            // A single configured database becomes primary even when no default is set, so
            // PrimaryDatabase is never null in that case.
            if (this._servers.Count == 1 && !this._servers[0].IsPrimary)
            {
                this._servers[0].IsPrimary = true;
            }
        }

        /// <summary>
        /// Event that notifies subscribers that a different database is now active will custom settings
        /// </summary>
        public event EventHandler<EventArgs> ActiveDatabaseChanged;

        /// <summary>
        /// Gets the dispatcher object that is hooked to the UI thread
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Gets the task scheduler object to schedule task processing to threads
        /// </summary>
        public TaskScheduler Scheduler { get; set; }

        /// <summary>
        /// Gets the currently selected ACT database instance
        /// </summary>
        public ActDatabase ActiveDatabase => this._active ?? this.PrimaryDatabase;

        private readonly List<ActDatabase> _servers;
        private ActDatabase _active;
    }
}
