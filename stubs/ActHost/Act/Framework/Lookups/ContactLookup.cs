// Stand-in for the CRM SDK's Contact lookup result.
using System;
using System.Collections.Generic;
using Act.Framework.Contacts;
using Act.Shared.Collections;

namespace Act.Framework.Lookups
{
    public class ContactLookup : Lookup
    {
        internal ContactLookup(ActFramework framework, List<Guid> ids) : base(framework, ids) { }

        public ContactList GetContacts(SortCriteria[] sortCriteria = null) => Framework.Contacts.List(Ids, sortCriteria);
    }
}
