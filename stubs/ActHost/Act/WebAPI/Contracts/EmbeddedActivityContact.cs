// Stand-in for the CRM web API contract of a contact named inside an activity: its id and display name.
namespace Act.WebAPI.Contracts
{
    public class EmbeddedActivityContact
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
