// Stand-in for the CRM SDK's kinds of contact record: a user's own record is a User contact.
namespace Act.Framework.Contacts
{
    public enum ContactType
    {
        Contact,
        User,
        Group
    }
}
