// Stand-in for the CRM web API client library's group client: the contacts linked to a group, a page (numbered from 1) at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Act.Framework;
using Act.WebAPI.Contracts;
using FwContact = Act.Framework.Contacts.Contact;

namespace Act.WebAPI.Repository
{
    public class GroupsClient : IGroupsClient
    {
        private readonly ActDatabaseConfiguration configuration;

        public GroupsClient(ActDatabaseConfiguration configuration, ILogSupport logSupport)
        {
            this.configuration = configuration;
        }

        public Task<ApiResponse<ICollection<Contact>>> ContactsGetAsync(string groupId, int page, int pageSize, CancellationToken cancellationToken)
        {
            ActFramework fw = WebApiServer.Of(configuration);
            return WebApiServer.Answer<ICollection<Contact>>(Records.Linked<FwContact>(fw.Contacts, groupId)
                .Skip(Math.Max(0, page - 1) * pageSize).Take(pageSize).Select(c => Records.ToContract(fw, c)).ToList());
        }
    }
}
