// Stand-in for the CRM SDK's list of contact records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Contacts
{
    public class ContactList : MutableEntityList, IEnumerable<Contact>
    {
        internal ContactList(IEnumerable<Contact> items, PropertyDescriptor[] fields) : base(items, fields)
        {
            TaggedItems.Owner = this;
        }

        public Contact this[int index] => (Contact)Items[index];

        /// <summary>The records, typed, for foreach and LINQ.</summary>
        public new IEnumerator<Contact> GetEnumerator() { foreach (var e in Items) yield return (Contact)e; }

        /// <summary>The ids of the list's records, in order.</summary>
        public System.Guid[] Keys => Items.ConvertAll(e => e.ID).ToArray();

        /// <summary>The records of the list that are tagged (ContactManager.GetTaggedContacts gives them).</summary>
        public TaggedContactCollection TaggedItems { get; } = new TaggedContactCollection();

        /// <summary>The tagged records' ids: added by id, or by position in the list when the list is known.</summary>
        public class TaggedContactCollection
        {
            internal readonly List<System.Guid> Ids = new List<System.Guid>();
            internal ContactList Owner;

            public void Clear() => Ids.Clear();

            public void AddRangeUnique(System.Guid[] ids)
            {
                foreach (System.Guid id in ids)
                    if (!Ids.Contains(id)) Ids.Add(id);
            }

            public void AddRangeUnique(int[] positions)
            {
                foreach (int position in positions) AddRangeUnique(new[] { Owner[position].ID });
            }
        }
    }
}
