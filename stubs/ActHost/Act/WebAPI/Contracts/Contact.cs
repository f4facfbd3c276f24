// Stand-in for the CRM web API contract of a contact: its id, name, company, e-mail address, phone and whether it is a user's own record.
namespace Act.WebAPI.Contracts
{
    public class Contact
    {
        public string Id { get; set; }

        public string FullName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Company { get; set; }

        public string EmailAddress { get; set; }

        public string BusinessPhone { get; set; }

        public bool? IsUser { get; set; }

        public override string ToString() => $"{FullName} <{EmailAddress}>";
    }
}
