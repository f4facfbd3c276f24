// Stand-in for the CRM web API client library's attachment client interface: a file attached to a history.
using System.Threading;
using System.Threading.Tasks;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public interface IAttachmentsClient
    {
        Task<ApiResponse> HistoryPostAsync(string historyId, FileParameter file, CancellationToken cancellationToken);
    }
}
