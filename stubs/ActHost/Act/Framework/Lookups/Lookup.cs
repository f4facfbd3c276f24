// Stand-in for the CRM SDK's lookup result: the ids of the records a lookup found.
using System;
using System.Collections.Generic;

namespace Act.Framework.Lookups
{
    public abstract class Lookup
    {
        internal Lookup(ActFramework framework, List<Guid> ids)
        {
            Framework = framework;
            Ids = ids.ToArray();
        }

        internal ActFramework Framework { get; }
        internal Guid[] Ids { get; }

        public int Count => Ids.Length;
    }
}
