// Stand-in for the CRM web API contract of an activity type: its number and name.
namespace Act.WebAPI.Contracts
{
    public class ActivityType
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
