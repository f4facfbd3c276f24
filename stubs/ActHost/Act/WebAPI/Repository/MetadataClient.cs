// Stand-in for the CRM web API client library's metadata client: the contact table's fields (e-mail fields are those
// whose column names an e-mail address) and the database's pick lists; the server keeps no cache to refresh.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Act.Framework;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public class MetadataClient : IMetadataClient
    {
        private readonly ActDatabaseConfiguration configuration;

        public MetadataClient(ActDatabaseConfiguration configuration, ILogSupport logSupport)
        {
            this.configuration = configuration;
        }

        public Task<ApiResponse<ICollection<Field>>> GetContactFields(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<Field>>(Records.Fields(WebApiServer.Of(configuration)));

        public Task<ApiResponse<ICollection<Field>>> GetContactEmailFields(CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<Field>>(Records.EmailFields(WebApiServer.Of(configuration)));

        public Task<ApiResponse<ICollection<PickList>>> GetEntityPicklists(string entity, CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<PickList>>(WebApiServer.Of(configuration).Store.PickLists.Select(ToContract).ToList());

        public Task<ApiResponse<PickList>> GetEntityPicklist(string entity, string id, CancellationToken cancellationToken)
        {
            PickList list = WebApiServer.Of(configuration).Store.PickLists.Where(p => p.ID == WebApiServer.Id(id)).Select(ToContract).FirstOrDefault();
            return WebApiServer.Answer(list, list == null ? HttpStatusCode.NotFound : HttpStatusCode.OK);
        }

        public Task<ApiResponse> RefreshServerCache(CancellationToken cancellationToken)
        {
            WebApiServer.Of(configuration);
            return Task.FromResult(new ApiResponse(HttpStatusCode.OK));
        }

        private static PickList ToContract(Act.Framework.PickLists.PickList p) =>
            new PickList { Id = p.ID.ToString(), Name = p.Name, Items = p.Items.Cast<object>().Select(i => i.ToString()).ToList() };
    }
}
