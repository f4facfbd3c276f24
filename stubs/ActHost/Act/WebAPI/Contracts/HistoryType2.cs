// Stand-in for the CRM web API contract of a history type: its number and name.
namespace Act.WebAPI.Contracts
{
    public class HistoryType2
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
