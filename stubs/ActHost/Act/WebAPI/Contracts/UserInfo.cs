// Stand-in for the CRM web API contract of a user: the id of the user's own contact record and the log-on name.
namespace Act.WebAPI.Contracts
{
    public class UserInfo
    {
        public string Id { get; set; }

        public string Username { get; set; }
    }
}
