// Stand-in for the CRM SDK's kinds of record a custom table hangs under (flags; both spellings callers use).
using System;

namespace Act.Framework.CustomEntities
{
    [Flags]
    public enum ParentEntity
    {
        None = 0,
        Contact = 1,
        Group = 2,
        Company = 4,
        Opportunity = 8,
        Contacts = Contact,
        Groups = Group,
        Companies = Company,
        Opportunities = Opportunity
    }
}
