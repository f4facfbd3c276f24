// Stand-in for the CRM SDK's kinds of name a field is looked up by.
namespace Act.Framework
{
    public enum FieldNameType
    {
        Alias, Column, Database, Display, ID
    }
}
