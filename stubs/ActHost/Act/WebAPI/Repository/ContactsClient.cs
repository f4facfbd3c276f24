// Stand-in for the CRM web API client library's contact client: the opportunities, histories (newest first when the
// order asks for "startTime desc", at most Top) and notes linked to a contact.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Act.Framework;
using Act.WebAPI.Contracts;

namespace Act.WebAPI.Repository
{
    public class ContactsClient : IContactsClient
    {
        private readonly ActDatabaseConfiguration configuration;

        public ContactsClient(ActDatabaseConfiguration configuration, ILogSupport logSupport)
        {
            this.configuration = configuration;
        }

        public Task<ApiResponse<ICollection<Opportunity>>> OpportunitiesAsync(string contactId, CancellationToken cancellationToken) =>
            WebApiServer.Answer<ICollection<Opportunity>>(Records.Linked<Act.Framework.Opportunities.Opportunity>(WebApiServer.Of(configuration).Opportunities, contactId)
                .Select(o => new Opportunity { Id = o.ID.ToString(), Name = o.Name }).ToList());

        public Task<ApiResponse<ICollection<History>>> HistoryAsync(string contactId, CancellationToken cancellationToken) =>
            HistoryAsync(contactId, null, cancellationToken);

        public Task<ApiResponse<ICollection<History>>> HistoryAsync(string contactId, QueryOptions options, CancellationToken cancellationToken)
        {
            IEnumerable<History> histories = Records.Linked<Act.Framework.Histories.History>(WebApiServer.Of(configuration).Histories, contactId).Select(Records.ToContract);
            if (options?.OrderBy == "startTime desc") histories = histories.OrderByDescending(h => h.StartTime);
            if (options?.Top != null) histories = histories.Take(options.Top.Value);
            return WebApiServer.Answer<ICollection<History>>(histories.ToList());
        }

        public Task<ApiResponse<ICollection<Note>>> NotesGetAsync(string contactId, QueryOptions options, CancellationToken cancellationToken)
        {
            IEnumerable<Note> notes = Records.Linked<Act.Framework.Notes.Note>(WebApiServer.Of(configuration).Notes, contactId)
                .Select(n => new Note { Id = n.ID.ToString(), NoteText = n.NoteText, ManageDate = Records.Offset(n.DisplayDate) });
            if (options?.Top != null) notes = notes.Take(options.Top.Value);
            return WebApiServer.Answer<ICollection<Note>>(notes.ToList());
        }
    }
}
