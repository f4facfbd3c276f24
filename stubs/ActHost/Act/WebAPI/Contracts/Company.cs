// Stand-in for the CRM web API contract of a company: its id and name.
namespace Act.WebAPI.Contracts
{
    public class Company
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
