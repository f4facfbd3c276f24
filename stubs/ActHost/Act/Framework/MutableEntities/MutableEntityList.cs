// Stand-in for the CRM SDK's list of editable records.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.Entities;

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntityList : EntityList
    {
        internal MutableEntityList(IEnumerable<Entity> items, PropertyDescriptor[] fields) : base(items, fields) { }

        /// <summary>Reads each record's saved values again; records deleted since are dropped from the list.</summary>
        public void RefreshData()
        {
            Items.RemoveAll(e => !((MutableEntity)e).Manager.Table.Rows.ContainsKey(e.ID));
            foreach (MutableEntity e in Items)
                e.Values = new Dictionary<string, object>(e.Manager.Table.Rows[e.ID], StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>The position of the record with this id, or -1.</summary>
        public int IndexOfKey(Guid id) => Items.FindIndex(e => e.ID == id);
    }
}
