// Stand-in for the CRM web API contract of a contact named inside another record: its id and display name.
namespace Act.WebAPI.Contracts
{
    public class EmbeddedContact
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
