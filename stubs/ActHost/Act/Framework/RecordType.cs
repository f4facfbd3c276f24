// Stand-in for the CRM SDK's kinds of main record.
namespace Act.Framework
{
    public enum RecordType
    {
        Contact,
        Company,
        Group,
        Opportunity,
        /// <summary>The groups (the same kind as Group, under the name some callers use).</summary>
        Groups = Group,
        Product = 4,
        /// <summary>The records of a custom table.</summary>
        CustomEntity,
        /// <summary>A memo table (the kind of record a custom field may be defined for).</summary>
        Memo
    }
}
