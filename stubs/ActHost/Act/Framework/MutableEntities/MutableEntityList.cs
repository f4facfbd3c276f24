// Stand-in for the CRM SDK's list of editable records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.Entities;

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntityList : EntityList
    {
        internal MutableEntityList(IEnumerable<Entity> items, PropertyDescriptor[] fields) : base(items, fields) { }
    }
}
