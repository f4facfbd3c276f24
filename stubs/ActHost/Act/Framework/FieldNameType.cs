// Stand-in for the CRM SDK's kinds of name a field is looked up by.
namespace Act.Framework
{
    public enum FieldNameType
    {
        Alias, Column, Database, Display, ID,
        /// <summary>Names as the callers of the web pages spell them (the stand-in looks a field up by any of its names).</summary>
        Standard, Raw, Default, Private
    }
}
