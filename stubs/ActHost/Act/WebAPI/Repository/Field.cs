// Stand-in for the CRM web API metadata of a field of an entity: its name (as filters name it) and display name.
namespace Act.WebAPI.Repository
{
    public class Field
    {
        public string name { get; set; }

        public string displayName { get; set; }
    }
}
