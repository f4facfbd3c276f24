// Stand-in for the CRM SDK's accessor: a user or team that may see a limited-access record.
using System;

namespace Act.Framework.MutableEntities
{
    public struct Accessor
    {
        public static readonly Accessor Empty = new Accessor();

        internal Accessor(Guid id, string name, AccessorType type)
        {
            ID = id;
            Name = name;
            AccessorType = type;
        }

        public Guid ID { get; }
        public string Name { get; }
        public AccessorType AccessorType { get; }
    }
}
