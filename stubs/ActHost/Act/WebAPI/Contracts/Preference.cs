// Stand-in for the CRM web API contract of a preference: its id, name and value.
namespace Act.WebAPI.Contracts
{
    public class Preference
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public object Value { get; set; }
    }
}
