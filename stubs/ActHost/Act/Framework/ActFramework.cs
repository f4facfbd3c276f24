// Stand-in for the CRM SDK's entry object: logs a user on to an in-memory database and hands out its record managers.
using System;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.CalendarDelegates;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.Notes;
using Act.Framework.Opportunities;
using Act.Framework.Preferences;
using Act.Framework.Roles;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Shared.Licensing;

namespace Act.Framework
{
    /// <summary>
    /// Log on with a .pad file (LogOn(padFile, user, password)) or with the host and database name a .pad gives
    /// (see DataStore for how those are found). A user name or password that is not in the data file raises
    /// InvalidLogonException; an unknown database MissingDatabaseException. The managers read the logged-on database;
    /// used before LogOn or after LogOff they raise NotLoggedOnException.
    /// </summary>
    public class ActFramework : IDisposable
    {
        private DataStore store;

        public ActFramework()
        {
            Contacts = new ContactManager(this);
            Companies = new CompanyManager(this);
            Groups = new GroupManager(this);
            Opportunities = new OpportunityManager(this);
            Activities = new ActivityManager(this);
            Histories = new HistoryManager(this);
            Notes = new NoteManager(this);
            Users = new UserManager(this);
            Roles = new RoleManager();
            Lookups = new LookupManager(this);
            SupplementalFileManager = new SupplementalFileManager(this);
            CustomEntities = new CustomEntityManager(this);
            Preferences = new PreferenceManager(this);
            CalendarDelegates = new CalendarDelegateManager(this);
            LicenseManager = new LicenseManager();
            PhoneManager = new Phones.PhoneManager(this);
            StageManager = new StageManager(this);
            PickLists = new PickLists.PickListManager(this);
        }

        internal DataStore Store
        {
            get
            {
                if (store == null) throw new NotLoggedOnException();
                return store;
            }
        }

        public bool IsLoggedOn => store != null;
        public User CurrentUser { get; private set; }
        /// <summary>The name of the logged-on database.</summary>
        public string CurrentDatabase => store?.Name;
        public string DatabaseName => CurrentDatabase;
        public string DatabaseHost => store?.Host;
        public string CurrentHost => Store.Host;
        /// <summary>The connection string of the CRM's OLE DB provider for the logged-on database.</summary>
        public string CurrentACTOLEDB2 => "Provider=ACT!.1;Data Source=" + Store.Pad.FileName + ";User ID=" + CurrentUser.UserLogOn;

        public ContactManager Contacts { get; }
        public CompanyManager Companies { get; }
        public GroupManager Groups { get; }
        public OpportunityManager Opportunities { get; }
        public ActivityManager Activities { get; }
        public HistoryManager Histories { get; }
        public NoteManager Notes { get; }
        public UserManager Users { get; }
        public RoleManager Roles { get; }
        public LookupManager Lookups { get; }
        public SupplementalFileManager SupplementalFileManager { get; }
        public CustomEntityManager CustomEntities { get; }
        public PreferenceManager Preferences { get; }
        public CalendarDelegateManager CalendarDelegates { get; }
        public LicenseManager LicenseManager { get; }
        /// <summary>The contacts of the user's current lookup, as the program last set them.</summary>
        public Contacts.ContactList CurrentLookupContactList { get; set; }
        public Phones.PhoneManager PhoneManager { get; }
        public StageManager StageManager { get; }
        public PickLists.PickListManager PickLists { get; }
        /// <summary>The licensed features (none in the stand-in until a test allows one).</summary>
        public Features.FeatureManager Features { get; } = new Features.FeatureManager();
        /// <summary>The database's currency: that of the culture the program runs in.</summary>
        public Multilanguage.Currency Currency => new Multilanguage.Currency(System.Globalization.CultureInfo.CurrentCulture);
        public Core.SessionManager SessionManager { get; } = new Core.SessionManager();
        public Synchronization.SynchronizationManager SynchronizationManager { get; } = new Synchronization.SynchronizationManager();
        public global::Act.Framework.ActDatabase.ActDatabaseManager ActDatabase => actDatabase ?? (actDatabase = new global::Act.Framework.ActDatabase.ActDatabaseManager(this));
        private global::Act.Framework.ActDatabase.ActDatabaseManager actDatabase;
        public global::Act.Framework.Database.DatabaseManager Database => new global::Act.Framework.Database.DatabaseManager(this);
        /// <summary>The schema: field definitions of each record type.</summary>
        public global::Act.Framework.Database.FieldManager Fields => new global::Act.Framework.Database.FieldManager(this);
        public Teams.TeamManager Teams => new Teams.TeamManager(this);
        public Associations.AssociationsManager Associations => new Associations.AssociationsManager(this);
        public global::Act.Framework.ActivitySeries.ActivitySeriesManager ActivitySeries => new global::Act.Framework.ActivitySeries.ActivitySeriesManager(this);
        public ProductManager Products => new ProductManager(this);
        public WebAPI.WebAPIManager WebAPI => new WebAPI.WebAPIManager(this);

        /// <summary>The address of the web API the program itself runs (none here: the database preference gives it, see WebAPI).</summary>
        public string GetAPC_API_URL() => null;

        /// <summary>The database's serial number (the licence's, none in the stand-in).</summary>
        public string GetAMASerialNumber() => LicenseManager.Serial;

        /// <summary>The record with that id from whichever table holds it, or null.</summary>
        internal MutableEntities.MutableEntity Fetch(Guid id)
        {
            StoreTable table = Store.TableOf(id);
            MutableEntities.MutableEntityManager manager = table == null ? null
                : new MutableEntities.MutableEntityManager[] { Contacts, Companies, Groups, Opportunities, Activities, Histories, Notes }.FirstOrDefault(m => m.TableName == table.Name);
            return manager?.FetchOne<MutableEntities.MutableEntity>(id);
        }

        /// <summary>Logs on to the database the .pad file names.</summary>
        public void LogOn(string padFile, string userName, string password)
        {
            PADFile pad = new PADFile();
            pad.OpenPAD(padFile);
            LogOn(DataStore.Open(pad), userName, password);
        }

        public void LogOn(string userName, string password, string host, string databaseName)
        {
            LogOn(DataStore.Find(host, databaseName), userName, password);
        }

        public void LogOn(string userName, string password, string provider, string host, string databaseName)
        {
            LogOn(userName, password, host, databaseName);
        }

        public void LogOn(string userName, string password, string provider, string host, string databaseName,
            bool option1, bool option2, bool option3, bool option4, bool option5, LogonTrack track)
        {
            LogOn(userName, password, host, databaseName);
        }

        private void LogOn(DataStore database, string userName, string password)
        {
            User user = database.Users.FirstOrDefault(u => string.Equals(u.UserLogOn, userName, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != (password ?? ""))
                throw new InvalidLogonException("The user name or password is not valid for database " + database.Name + ".");
            store = database;
            CurrentUser = user.BoundTo(this);
        }

        public void LogOff()
        {
            store = null;
            CurrentUser = null;
        }

        public void Dispose()
        {
            LogOff();
        }
    }
}
