// Stand-in for an Internet (SMTP) e-mail account of the CRM web program: address, server, port and the password as
// stored (coded by EncoderDecoder).
namespace Act.Web.Framework.Email.Drivers.InternetDriver
{
    public class Account : Act.Web.Framework.Email.Account
    {
        public string EmailAddress { get; set; }
        public string SMTPServer { get; set; }
        public int Port { get; set; } = 25;
        public string Password { get; set; }
    }
}
