// Stand-in for the CRM web API client library's contact client interface: a contact's opportunities, histories and notes.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public interface IContactsClient
    {
        Task<ApiResponse<ICollection<Opportunity>>> OpportunitiesAsync(string contactId, CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<History>>> HistoryAsync(string contactId, CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<History>>> HistoryAsync(string contactId, QueryOptions options, CancellationToken cancellationToken);

        Task<ApiResponse<ICollection<Note>>> NotesGetAsync(string contactId, QueryOptions options, CancellationToken cancellationToken);
    }
}
