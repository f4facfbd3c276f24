// Stand-in for the CRM web API contract of a group: its id and name.
namespace Act.WebAPI.Contracts
{
    public class Group
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
