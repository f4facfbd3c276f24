// Stand-in for the CRM web API client library's company client: the contacts linked to a company, from the log-on its bearer token stands for.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Act.Framework;
using Act.WebAPI.Contracts;
using FwContact = Act.Framework.Contacts.Contact;

namespace Act.WebAPI.Repository
{
    public class CompaniesClient : ICompaniesClient
    {
        private readonly ActDatabaseConfiguration configuration;

        public CompaniesClient(ActDatabaseConfiguration configuration, ILogSupport logSupport)
        {
            this.configuration = configuration;
        }

        public Task<ApiResponse<ICollection<Contact>>> ContactsGetAsync(string companyId)
        {
            ActFramework fw = WebApiServer.Of(configuration);
            return WebApiServer.Answer<ICollection<Contact>>(Records.Linked<FwContact>(fw.Contacts, companyId).Select(c => Records.ToContract(fw, c)).ToList());
        }
    }
}
