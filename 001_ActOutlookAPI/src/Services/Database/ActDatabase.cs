namespace Act.Outlook.API.Services.Database
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using Act.Outlook.API.Services.Companies;
    using Act.Outlook.API.Services.Contacts;
    using Act.Outlook.API.Services.Groups;
    using Act.Outlook.API.Services.Preferences;
    using Act.Outlook.API.Services.Users;
    using Act.WebAPI;
    using Act.WebAPI.Repository;

    /// <summary>
    /// Contains information about a single ACT database
    /// </summary>
    public class ActDatabase
    {
        private string TypeName => GetType().Name;

        /// <summary>
        /// Gets or sets a value indicating whether this database is the primary database
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Gets the name of this database
        /// </summary>
        public string Name => Configuration?.ActDatabaseName;

        /// <summary>
        /// Gets the data api client
        /// </summary>
        public IApiClient Api { get; private set; }

        /// <summary>
        /// Gets the preferences service object
        /// </summary>
        public IPreferenceService Preferences { get; private set; }

        /// <summary>
        /// Gets the activities service object
        /// </summary>
        public IActivityService Activities { get; private set; }

        /// <summary>
        /// Gets the companies service object
        /// </summary>
        public ICompanyService Companies { get; private set; }

        /// <summary>
        /// Gets the contacts service object
        /// </summary>
        public IContactService Contacts { get; private set; }

        /// <summary>
        /// Gets the users service object
        /// </summary>
        public IUserService Users { get; private set; }

        /// <summary>
        /// Gets the groups service object
        /// </summary>
        public IGroupService Groups { get; private set; }

        /// <summary>
        /// Gets or sets the metadata api object
        /// </summary>
        public IMetadataClient Metadata { get; set; }

        /// <summary>
        /// Gets the configuration for this ACT database
        /// </summary>
        public ActDatabaseConfiguration Configuration { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActDatabase"/> class
        /// </summary>
        /// <param name="configuration">The ACT database information</param>
        public ActDatabase(ActDatabaseConfiguration configuration)
        {
            // The configuration must not be null here, since IsPrimary is read from it directly;
            // only Name and ToString tolerate a null configuration.
            Configuration = configuration;
            IsPrimary = configuration.IsPrimary;
            var logger = ServiceContainer.Current.Get<ILogSupport>();
            // A token built with false is never cancelled and has no source, so every request that
            // receives it runs to completion.
            CancellationToken = new CancellationToken(false);
            Api = new ApiClient(configuration, logger);
            var companyClient = new CompaniesClient(configuration, logger);
            var groupsClient = new GroupsClient(configuration, logger);
            var attachmentsClient = new AttachmentsClient(configuration, logger);
            Metadata = new MetadataClient(configuration, logger);
            var contactsClient = new ContactsClient(configuration, logger);

            // Preferences and Contacts are built before Activities because the activity service
            // takes both as constructor arguments.
            Preferences = new PreferenceService(this.Api, logger);
            Contacts = new ContactService(Api, companyClient, groupsClient, Metadata, logger, contactsClient);
            Activities = new Services.Activities.ActivityService(Api, attachmentsClient, Preferences, Contacts, logger);
            Companies = new CompanyService(Api, logger);
            Users = new UserService(Api, logger);
            Groups = new GroupService(Api, groupsClient, logger);
        }

        /// <summary>
        /// Refreshes the authentication token asynchronously
        /// </summary>
        /// <param name="scheduler">TaskScheduler instance</param>
        /// <param name="dispatcher">Main Windows Dispatcher</param>
        /// <returns>True if refreshed, false otherwise</returns>
        public async Task<bool> RefreshTokenAsync(TaskScheduler scheduler, Dispatcher dispatcher)
        {
            ILogSupport logger = ServiceContainer.Current.Get<ILogSupport>();
            // Only the status code decides the outcome below, and Connected is set on the API
            // client, not on this database; callers that track Connected here must copy the
            // returned value.
            ApiResponse<string> tokenResponse = await this.Api.RefreshAuthenticationTokenAsync();
            bool success = false;

            logger.LogDebug(string.Format("Token_Response_Status_Code_{0}", tokenResponse.StatusCode));

            switch (tokenResponse.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                    this.Api.Connected = true;
                    // The bearer token is stored before the caches refresh so that the cache
                    // requests run with the new token.
                    this.Api.Configuration.BearerToken = (_BearerToken)tokenResponse.Result;
                    // A failure while loading any cache propagates out of this method, so the
                    // refresh fails even though the token was accepted.
                    await this.RefreshCaches();
                    success = true;
                    break;
                // This case returns early, so EndMethod is not logged for it; the relogin process
                // is launched before the connection is marked down.
                case System.Net.HttpStatusCode.Unauthorized:
                    this.LaunchPasswordChangeDialog(dispatcher);
                    this.Api.Connected = false;
                    return false;
                case System.Net.HttpStatusCode.NotFound:
                case System.Net.HttpStatusCode.InternalServerError:
                case System.Net.HttpStatusCode.Forbidden:
                    this.Api.Connected = false;
                    // Invoke blocks until the UI thread has shown the notification, so this must
                    // not run on a thread the dispatcher is waiting on.
                    dispatcher.Invoke(DispatcherPriority.Send, new Action(
                        () =>
                        {
                            ServiceContainer.Notifications.ShowUnableToConnectNotification();
                        }));
                    break;
                // PaymentRequired falls into the default branch on purpose; it and any other
                // status of 400 or more mark the connection down and warn the user, while codes
                // below 400 leave the state unchanged and return false.
                case System.Net.HttpStatusCode.PaymentRequired:
                default:
                    // int.MinValue stays in place if the conversion throws, which keeps the code
                    // below 400 so no warning is shown.
                    int code = int.MinValue;
                    try
                    {
                        code = Convert.ToInt32(tokenResponse.StatusCode);
                    }
                    catch (Exception ex)
                    {
                        logger.LogDebug(ex.Message);
                    }

                    if (code >= 400)
                    {
                        this.Api.Connected = false;
                        dispatcher.Invoke(DispatcherPriority.Send, new Action(
                            () =>
                            {
                                ServiceContainer.Notifications.ShowUnableToConnectNotification();
                            }));
                    }

                    break;
            }

            logger.EndMethod(TypeName, "RefreshTokenAsync");

            return success;
        }

        private async Task RefreshCaches()
        {
            var container = ServiceContainer.Current;
            var logger = container.Get<ILogSupport>();
            logger.BeginMethod(this.TypeName, nameof(this.RefreshCaches));
            logger.LogDebug(System.IO.Directory.GetCurrentDirectory());
            // This call is not awaited, so user infos may still be loading when the method
            // returns, and an exception from it is not observed here.
            this.Users.LoadUserInfos(Configuration.KeyId).ConfigureAwait(false);
            // Preferences load before the activity type caches, and these awaits run one after
            // another, so a failure stops the later loads.
            await this.Preferences.LoadPreferences().ConfigureAwait(false);
            await this.Activities.BuildHistoryTypeCache().ConfigureAwait(false);
            await this.Activities.BuildActivityTypeCache().ConfigureAwait(false);
            await this.Groups.LoadGroups(this.CancellationToken).ConfigureAwait(false);
            logger.EndMethod(this.TypeName, nameof(this.RefreshCaches));
        }

        private void LaunchPasswordChangeDialog(Dispatcher dispatcher)
        {
            ILogSupport logger = ServiceContainer.Current.Get<ILogSupport>();
            try
            {
                // Launching the external tool is marshalled to the UI thread and any failure, such
                // as a missing install path or executable, is logged rather than thrown.
                dispatcher.Invoke(DispatcherPriority.Send, new Action(
                    () =>
                    {
                        var actFolder = AddinQUAREVANHelper.GetActInstallPath(AddinQUAREVANHelper.ServiceProviderType.Windows);
                        var filepath = System.IO.Path.Combine(actFolder, "Act!.integration.exe");
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = filepath, Arguments = "relog" });
                    }));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(this.LaunchPasswordChangeDialog));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this database is connected
        /// </summary>
        public bool Connected { get; set; }

        /// <summary>
        /// Refreshes the ACT database contact cache
        /// </summary>
        /// <returns>True if successfull, false otherwise</returns>
        public async Task<bool> RefreshServerCache()
        {
            // The result is ignored, so this method returns true whenever the refresh does not
            // throw.
            var result = await this.Contacts.RefreshServerCache(this.CancellationToken);
            return true;
        }

        /// <summary>
        /// Gets the database name as a string
        /// </summary>
        /// <returns>database name as a string</returns>
        public override string ToString()
        {
            return this.Configuration?.ActDatabaseName ?? "No Database";
        }

        /// <summary>
        /// Gets a field by Field Name
        /// </summary>
        /// <param name="fieldName">Internal field name</param>
        /// <returns>Matching field or null</returns>
        public async Task<Field> GetContactFieldByName(string fieldName)
        {
            await EnsureContactfields();
            // The name match ignores case; null comes back when the fields could not be loaded or
            // nothing matches.
            return this._contactFields?.FirstOrDefault(f => string.Compare(f.name, fieldName, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Gets all fields
        /// </summary>
        /// <returns>List of all fields</returns>
        public async Task<List<Field>> GetContactFields()
        {
            await EnsureContactfields();
            return this._contactFields;
        }

        private async Task EnsureContactfields()
        {
            // The list is fetched once and kept; a null result is retried on the next call, and
            // concurrent first calls can each fetch.
            if (this._contactFields == null)
            {
                _ = _contactFields ?? (_contactFields = await Contacts.GetContactFields(CancellationToken.None));
            }
        }

        private List<Field> _contactFields;

        /// <summary>
        /// Token that can be used to cancel an API request
        /// </summary>
        public CancellationToken CancellationToken;
    }
}
