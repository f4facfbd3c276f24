// Stand-in for the CRM SDK's address template: the group of fields that make up one address (fields carry its ID).
namespace Act.Framework.Database
{
    public class AddressTemplate
    {
        public AddressTemplate(int id)
        {
            ID = id;
        }

        public int ID { get; }
    }
}
