// Stand-in for the CRM SDK's names of the standard fields of a record (the column of a contact's, company's or group's name).
namespace Act.Framework.Entities
{
    public static class ContactEntity
    {
        public static class FieldNames
        {
            public const string Name = "NAME";
        }
    }
}
