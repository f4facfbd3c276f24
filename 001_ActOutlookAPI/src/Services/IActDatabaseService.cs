namespace Act.Outlook.API.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using Act.Outlook.API.Services.Database;

    /// <summary>
    /// ACT Database Interface to hold all the configured databases
    /// </summary>
    public interface IActDatabaseService
    {
        /// <summary>
        /// Gets or sets the task scheduler object for thread processing
        /// </summary>
        TaskScheduler Scheduler { get; set; }

        /// <summary>
        /// Gets or sets the dispatcher object that is hooked to the UI thread
        /// </summary>
        Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Gets the primary ACT database instance
        /// </summary>
        ActDatabase PrimaryDatabase { get; }

        /// <summary>
        /// Gets all ACT database instances
        /// </summary>
        IList<ActDatabase> Databases { get; }

        /// <summary>
        /// Adds an ACT database to the service
        /// </summary>
        /// <param name="actDatabase">ACT database instance</param>
        void Add(ActDatabase actDatabase);

        /// <summary>
        /// Sets the passed databaseName as active, all other ACT methods will operate against this instance.
        /// </summary>
        /// <param name="databaseName">Db name to make active</param>
        /// <returns>True if set</returns>
        Task<bool> ActivateDatabase(string databaseName);

        /// <summary>
        /// Gets the current active ACT database instance, or the primary database if none is active
        /// </summary>
        ActDatabase ActiveDatabase { get; }

        /// <summary>
        /// Event notifies subscribers that a new database is active and all previous
        /// cached and custom settings discard and reacquire new cache and custom settings
        /// </summary>
        event EventHandler<EventArgs> ActiveDatabaseChanged;
    }
}
