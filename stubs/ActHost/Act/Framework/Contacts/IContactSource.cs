// Stand-in for the CRM SDK's origin of a contact list (a lookup, a group …) that a view shows with the list.
namespace Act.Framework.Contacts
{
    public interface IContactSource
    {
    }
}
