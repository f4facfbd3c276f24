// Stand-in for the CRM SDK's contact record.
using System;
using System.Linq;
using Act.Framework.MutableEntities;

namespace Act.Framework.Contacts
{
    public class Contact : MutableEntity
    {
        /// <summary>The contact's name; setting it also sets the first and last name it parses into.</summary>
        public string FullName
        {
            get { return GetString("FULLNAME"); }
            set
            {
                Set("FULLNAME", value);
                var parser = new ContactNameParser();
                parser.Parse(value);
                Set("FIRSTNAME", parser[ContactNameParser.NamePartType.FirstName] ?? "");
                Set("LASTNAME", parser[ContactNameParser.NamePartType.LastName] ?? "");
            }
        }
        public string FirstName { get { return GetString("FIRSTNAME"); } set { Set("FIRSTNAME", value); } }
        public string LastName { get { return GetString("LASTNAME"); } set { Set("LASTNAME", value); } }
        /// <summary>The contact's company name field.</summary>
        public string Company { get { return GetString("COMPANYNAME"); } set { Set("COMPANYNAME", value); } }
        public string EmailAddress { get { return GetString("BUSINESS_EMAIL"); } set { Set("BUSINESS_EMAIL", value); } }
        /// <summary>The e-mail address when it has the form of one (name@domain), else "".</summary>
        public string ValidEmailAddress => System.Text.RegularExpressions.Regex.IsMatch(EmailAddress.Trim(), @"^[^@\s]+@[^@\s]+$") ? EmailAddress.Trim() : "";
        /// <summary>The contact fields of the database.</summary>
        public MutableEntityFields Fields => new MutableEntityFields(this);

        /// <summary>A user's own record ("My Record") is a User contact.</summary>
        public ContactType ContactType => Manager.Store.Users.Any(u => u.ContactID == ID) ? ContactType.User : ContactType.Contact;
        public bool IsUser => ContactType == ContactType.User;

        public override string ToString() => FullName;

        /// <summary>The id of the company record the contact is linked to, or Guid.Empty.</summary>
        public Guid CompanyID => Manager.Store.Linked(ID, DataStore.Company).FirstOrDefault();

        /// <summary>The company records the contact is linked to.</summary>
        public Companies.CompanyList GetLinkedCompany() => GetCompanies();

        /// <summary>Links the contact to this company (in place of the one it had) and takes the company's name.</summary>
        public void SetCompanyLink(Companies.Company company)
        {
            foreach (Guid other in Manager.Store.Linked(ID, DataStore.Company)) Manager.Store.Unlink(ID, other);
            if (company == null) return;
            LinkTo(company);
            Company = company.Name;
        }
    }
}
