// Stand-in for the CRM web API client library's company client interface: the contacts of a company.
using System.Collections.Generic;
using System.Threading.Tasks;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public interface ICompaniesClient
    {
        Task<ApiResponse<ICollection<Contact>>> ContactsGetAsync(string companyId);
    }
}
