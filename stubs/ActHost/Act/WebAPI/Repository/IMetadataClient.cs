// Stand-in for the CRM web API client library's metadata client interface: fields and pick lists of the contact entity.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public interface IMetadataClient
    {
        Task<ApiResponse<ICollection<Field>>> GetContactFields(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<Field>>> GetContactEmailFields(CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<PickList>>> GetEntityPicklists(string entity, CancellationToken cancellationToken);

        Task<ApiResponse<PickList>> GetEntityPicklist(string entity, string id, CancellationToken cancellationToken);

        Task<ApiResponse> RefreshServerCache(CancellationToken cancellationToken);
    }
}
