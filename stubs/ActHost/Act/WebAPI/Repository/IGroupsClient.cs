// Stand-in for the CRM web API client library's group client interface: the contacts of a group, a page at a time.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public interface IGroupsClient
    {
        Task<ApiResponse<ICollection<Contact>>> ContactsGetAsync(string groupId, int page, int pageSize, CancellationToken cancellationToken);
    }
}
