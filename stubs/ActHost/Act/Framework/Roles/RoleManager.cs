// Stand-in for the CRM SDK's role manager: the standard roles a user of the database can have.
namespace Act.Framework.Roles
{
    public class RoleManager
    {
        internal RoleManager() { }

        public Role Role_Administrator => Role.Get("Administrator");
        public Role Role_Manager => Role.Get("Manager");
        public Role Role_Standard => Role.Get("Standard");

        public Role GetRole(System.Guid roleId) => Role.Get(roleId);
    }
}
