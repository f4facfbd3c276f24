/*
 * Fetches groups and group contacts through two web API clients, with entry, exit and error
 * logging around each call. LoadGroups reports success as a bool rather than throwing.
 * ContactsGetAsync returns one page of a group's contacts and falls back to an empty list on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;

using Newtonsoft.Json;

namespace Act.Outlook.API.Services.Groups
{
    public class GroupService : IGroupService
    {
        private readonly ILogSupport   _logSupport;
        private readonly IApiClient    _apiClient;
        private readonly IGroupsClient _groups;

        private const string TypeName = nameof(GroupService);

        public List<Group> Groups { get; set; } = new List<Group>();

        public GroupService(IApiClient client, IGroupsClient groups, ILogSupport logSupport)
        {
            _apiClient  = client;
            _groups     = groups;
            _logSupport = logSupport;
        }

        public async Task<Boolean> LoadGroups(System.Threading.CancellationToken token)
        {
            Boolean success = false;
            _logSupport.BeginMethod(TypeName, nameof(LoadGroups));

            try
            {
                var grpResult = await _apiClient.GroupsGetAsync(token);

                // Groups is replaced only after the call succeeds, so on failure the previous list
                // stays in place.
                Groups = grpResult.Result.ToList();

                success = true;
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, nameof(LoadGroups));
            }

            _logSupport.EndMethod(TypeName, nameof(LoadGroups));

            return success;
        }

        public async Task<List<Contact>> ContactsGetAsync(String groupId, Int32 page, Int32 pageSize)
        {
            _logSupport.BeginMethod(TypeName, nameof(ContactsGetAsync));

            try
            {
                // CancellationToken.None is passed, so callers cannot cancel this request.
                var grpResult = await _groups.ContactsGetAsync(groupId, page, pageSize, System.Threading.CancellationToken.None);

                var result = grpResult.Result.ToList();

                // Success returns from inside the try, so the EndMethod call below is logged only
                // after a caught exception.
                return result;
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, nameof(ContactsGetAsync));
            }

            _logSupport.EndMethod(TypeName, nameof(ContactsGetAsync));

            return new List<Contact>();
        }
    }

}
