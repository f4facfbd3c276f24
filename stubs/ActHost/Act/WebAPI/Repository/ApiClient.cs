// Stand-in for the CRM web API client library's main client: each request is answered from the log-on its bearer token
// stands for, on the in-memory database (no HTTP). Preferences are the database's own and, named "<user id>_<name>",
// the logged-on user's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Act.Framework;
using Activity = Act.Framework.Activities.Activity;
using Act.WebAPI.Contracts;
using FwContact = Act.Framework.Contacts.Contact;
using FwHistory = Act.Framework.Histories.History;

namespace Act.WebAPI.Repository
{
    public class ApiClient : IApiClient
    {
        public ApiClient(ActDatabaseConfiguration configuration, ILogSupport logSupport)
        {
            Configuration = configuration;
        }

        public bool Connected { get; set; }

        public ActDatabaseConfiguration Configuration { get; }

        private ActFramework Framework => WebApiServer.Of(Configuration);

        public Task<ApiResponse<string>> RefreshAuthenticationTokenAsync() => Task.FromResult(WebApiServer.LogOn(Configuration));

        public Task<ApiResponse<Contact>> MyContactGetAsync()
        {
            ActFramework fw = Framework;
            FwContact me = fw.CurrentUser.Contact;
            return WebApiServer.Answer(me == null ? null : Records.ToContract(fw, me), me == null ? HttpStatusCode.NotFound : HttpStatusCode.OK);
        }

        public Task<ApiResponse<Contact>> ContactsGetAsync(string id)
        {
            ActFramework fw = Framework;
            FwContact c = fw.Contacts.FetchOne<FwContact>(WebApiServer.Id(id));
            return WebApiServer.Answer(c == null ? null : Records.ToContract(fw, c), c == null ? HttpStatusCode.NotFound : HttpStatusCode.OK);
        }

        public Task<ApiResponse<ICollection<Contact>>> ContactsGetAsync(QueryOptions options)
        {
            ActFramework fw = Framework;
            IEnumerable<Contact> found = fw.Contacts.Fetch<FwContact>(null, null).Where(c => Records.Passes(fw, c, options?.Filter)).Select(c => Records.ToContract(fw, c));
            if (options?.Top != null) found = found.Take(options.Top.Value);
            return WebApiServer.Answer<ICollection<Contact>>(found.ToList());
        }

        public Task<ApiResponse<Contact>> ContactsPostAsync(Contact contact, CancellationToken cancellationToken)
        {
            ActFramework fw = Framework;
            return WebApiServer.Answer(Records.ToContract(fw, Records.NewContact(fw, contact)), HttpStatusCode.Created);
        }

        public Task<ApiResponse<Contact>> ContactsPatchAsync(string id, Contact contact, CancellationToken cancellationToken)
        {
            ActFramework fw = Framework;
            FwContact c = fw.Contacts.FetchOne<FwContact>(WebApiServer.Id(id));
            if (c == null) return WebApiServer.Answer<Contact>(null, HttpStatusCode.NotFound);
            Records.Patch(c, contact);
            return WebApiServer.Answer(Records.ToContract(fw, c));
        }

        public Task ContactsDeleteAsync(string id, CancellationToken cancellationToken)
        {
            FwContact c = Framework.Contacts.FetchOne<FwContact>(WebApiServer.Id(id));
            c?.Delete();
            return WebApiServer.Answer<object>(null, c == null ? HttpStatusCode.NotFound : HttpStatusCode.NoContent);
        }

        public Task<ApiResponse<History>> HistoryPostAsync(History history, CancellationToken cancellationToken)
        {
            FwHistory h = Framework.Histories.CreateHistory();
            h.Set("REGARDING", history.Regarding);
            h.Set("DETAILS", history.Details);
            h.Set("STARTTIME", Records.Local(history.StartTime));
            h.Set("ENDTIME", Records.Local(history.EndTime));
            h.Set("HISTORYTYPEID", history.HistoryTypeID ?? (int)Act.Framework.Histories.SystemHistoryType.GeneralEmail);
            h.Set("ISPRIVATE", history.IsPrivate);
            Records.Relink(h, DataStore.Contact, (history.Contacts ?? new List<EmbeddedContact>()).Select(c => c.Id));
            h.Update();
            return WebApiServer.Answer(Records.ToContract(h), HttpStatusCode.Created);
        }

        public Task<ApiResponse<ActivityOccurrence>> ActivitiesPostAsync(ActivityOccurrence activity, CancellationToken cancellationToken)
        {
            Activity a = Framework.Activities.CreateActivity();
            Records.Save(a, activity);
            return WebApiServer.Answer(Records.ToContract(a), HttpStatusCode.Created);
        }

        public Task<ApiResponse<ActivityOccurrence>> ActivitiesPutAsync(string id, ActivityOccurrence activity, CancellationToken cancellationToken)
        {
            Activity a = Framework.Activities.FetchOne<Activity>(WebApiServer.Id(id));
            if (a == null) return WebApiServer.Answer<ActivityOccurrence>(null, HttpStatusCode.NotFound);
            Records.Save(a, activity);
            return WebApiServer.Answer(Records.ToContract(a));
        }

        public Task<ApiResponse> ActivitiesDeleteAsync(string id, CancellationToken cancellationToken)
        {
            Activity a = Framework.Activities.FetchOne<Activity>(WebApiServer.Id(id));
            a?.Delete();
            return Task.FromResult(new ApiResponse(a == null ? HttpStatusCode.NotFound : HttpStatusCode.NoContent));
        }

        public Task<ApiResponse<IList<ActivityOccurrence>>> ActivityGetByGlobalIdAsync(string globalId, CancellationToken cancellationToken) =>
            WebApiServer.Answer<IList<ActivityOccurrence>>(Framework.Activities.Fetch<Activity>(null, null)
                .Where(a => Records.Text(a, "EXTERNALID") == globalId).Select(Records.ToContract).ToList());

        public Task<ApiResponse<ICollection<HistoryType2>>> HistoryTypesGetAsync(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<HistoryType2>>(Framework.Store.HistoryTypes.Select(t => new HistoryType2 { Id = t.HistoryTypeId, Name = t.Name }).ToList());

        public Task<ApiResponse<ICollection<ActivityType>>> ActivityTypesGetAsync(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<ActivityType>>(Framework.Store.ActivityTypes.Select(t => new ActivityType { Id = t.ActivityTypeId, Name = t.Name }).ToList());

        public Task<ApiResponse<ICollection<PriorityType>>> ActivityPrioritiesGetAsync(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<PriorityType>>(Framework.Store.ActivityPriorities.Select(p => new PriorityType { Id = p.Id, Name = p.Name, IsActive = true }).ToList());

        public Task<ApiResponse<ICollection<Company>>> CompaniesGetAsync(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<Company>>(Framework.Companies.Fetch<Act.Framework.Companies.Company>(null, null)
                .Select(c => new Company { Id = c.ID.ToString(), Name = Records.Text(c, "NAME") }).ToList());

        public Task<ApiResponse<ICollection<Group>>> GroupsGetAsync(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<Group>>(Framework.Groups.Fetch<Act.Framework.Groups.Group>(null, null)
                .Select(g => new Group { Id = g.ID.ToString(), Name = Records.Text(g, "NAME") }).ToList());

        public Task<ApiResponse<ICollection<UserInfo>>> UsersGetAsync(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<UserInfo>>(Framework.Store.Users.Select(u => new UserInfo { Id = u.ID.ToString(), Username = u.UserLogOn }).ToList());

        public Task<ApiResponse<ICollection<Preference>>> PreferencesGetAsync(QueryOptions options, CancellationToken cancellationToken)
        {
            ActFramework fw = Framework;
            string me = fw.CurrentUser.UserLogOn;
            var preferences = new List<Preference>();
            foreach (KeyValuePair<string, string> p in fw.Store.Preferences)
            {
                string[] key = p.Key.Split('\n');
                string name = key[0] == "" ? key[1] : string.Equals(key[0], me, StringComparison.OrdinalIgnoreCase) ? UserPrefix(fw) + key[1] : null;
                if (name != null) preferences.Add(new Preference { Id = name, Name = name, Value = p.Value });
            }
            return WebApiServer.Answer<ICollection<Preference>>(preferences);
        }

        public Task<ApiResponse<Preference>> PreferencesPostAsync(Preference preference, CancellationToken cancellationToken) =>
            PreferencesPutAsync(preference.Name, preference, cancellationToken);

        public Task<ApiResponse<Preference>> PreferencesPutAsync(string id, Preference preference, CancellationToken cancellationToken)
        {
            ActFramework fw = Framework;
            string prefix = UserPrefix(fw);
            bool mine = id.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
            fw.Store.SetPreference(mine ? fw.CurrentUser.UserLogOn : null, mine ? id.Substring(prefix.Length) : id, preference.Value?.ToString());
            return WebApiServer.Answer(new Preference { Id = id, Name = id, Value = preference.Value });
        }

        private static string UserPrefix(ActFramework fw) => fw.CurrentUser.ID.ToString().ToUpperInvariant() + "_";
    }
}
