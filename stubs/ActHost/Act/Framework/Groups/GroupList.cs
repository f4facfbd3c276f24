// Stand-in for the CRM SDK's list of group records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Groups
{
    public class GroupList : MutableEntityList, IEnumerable<Group>
    {
        internal GroupList(IEnumerable<Group> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Group this[int index] => (Group)Items[index];

        /// <summary>The records, typed, for foreach and LINQ.</summary>
        public new IEnumerator<Group> GetEnumerator() { foreach (var e in Items) yield return (Group)e; }
    }
}
