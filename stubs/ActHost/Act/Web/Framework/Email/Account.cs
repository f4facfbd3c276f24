// Stand-in for an e-mail account of the CRM web program: its name.
namespace Act.Web.Framework.Email
{
    public abstract class Account
    {
        public string AccountName { get; set; }
    }
}
