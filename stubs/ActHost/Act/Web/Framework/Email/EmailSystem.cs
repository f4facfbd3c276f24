// Stand-in for the CRM web program's e-mail system of a session: its accounts.
namespace Act.Web.Framework.Email
{
    public class EmailSystem
    {
        public AccountManager AccountManager { get; } = new AccountManager();
    }
}
