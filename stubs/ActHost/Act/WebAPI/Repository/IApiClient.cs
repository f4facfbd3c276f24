// Stand-in for the CRM web API client library's main client interface: log-on, contacts, histories, activities, types,
// companies, groups, users and preferences of one database.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public interface IApiClient
    {
        bool Connected { get; set; }

        ActDatabaseConfiguration Configuration { get; }

        Task<ApiResponse<string>> RefreshAuthenticationTokenAsync();

        Task<ApiResponse<Contact>> MyContactGetAsync();

        Task<ApiResponse<Contact>> ContactsGetAsync(string id);

        Task<ApiResponse<ICollection<Contact>>> ContactsGetAsync(QueryOptions options);

        Task<ApiResponse<Contact>> ContactsPostAsync(Contact contact, CancellationToken cancellationToken);

        Task<ApiResponse<Contact>> ContactsPatchAsync(string id, Contact contact, CancellationToken cancellationToken);

        /// <summary>
        /// Deletes a contact; the task is a Task&lt;ApiResponse&lt;object&gt;&gt;
        /// </summary>
        Task ContactsDeleteAsync(string id, CancellationToken cancellationToken);

        Task<ApiResponse<History>> HistoryPostAsync(History history, CancellationToken cancellationToken);

        Task<ApiResponse<ActivityOccurrence>> ActivitiesPostAsync(ActivityOccurrence activity, CancellationToken cancellationToken);

        Task<ApiResponse<ActivityOccurrence>> ActivitiesPutAsync(string id, ActivityOccurrence activity, CancellationToken cancellationToken);

        Task<ApiResponse> ActivitiesDeleteAsync(string id, CancellationToken cancellationToken);

        Task<ApiResponse<IList<ActivityOccurrence>>> ActivityGetByGlobalIdAsync(string globalId, CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<HistoryType2>>> HistoryTypesGetAsync(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<ActivityType>>> ActivityTypesGetAsync(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<PriorityType>>> ActivityPrioritiesGetAsync(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<Company>>> CompaniesGetAsync(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<Group>>> GroupsGetAsync(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<UserInfo>>> UsersGetAsync(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<Preference>>> PreferencesGetAsync(QueryOptions options, CancellationToken cancellationToken);

        Task<ApiResponse<Preference>> PreferencesPostAsync(Preference preference, CancellationToken cancellationToken);

        Task<ApiResponse<Preference>> PreferencesPutAsync(string id, Preference preference, CancellationToken cancellationToken);
    }
}
