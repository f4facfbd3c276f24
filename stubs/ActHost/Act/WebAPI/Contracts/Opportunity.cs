// Stand-in for the CRM web API contract of an opportunity: its id and name.
namespace Act.WebAPI.Contracts
{
    public class Opportunity
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
