// Stand-in for the CRM web API contract of an activity priority: its number, name and whether it is in use.
namespace Act.WebAPI.Contracts
{
    public class PriorityType
    {
        public int? Id { get; set; }

        public string Name { get; set; }

        public bool? IsActive { get; set; }
    }
}
