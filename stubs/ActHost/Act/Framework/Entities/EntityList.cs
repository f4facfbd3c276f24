// Stand-in for the CRM SDK's record list: a read-only, bindable list of records whose columns are the field descriptors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Act.Framework.Entities
{
    public abstract class EntityList : IList, ITypedList, Act.Shared.Collections.DataList, Act.Shared.Collections.DataList<Act.Shared.Collections.IData>
    {
        internal readonly List<Entity> Items;
        internal readonly PropertyDescriptor[] Fields;

        internal EntityList(IEnumerable<Entity> items, PropertyDescriptor[] fields)
        {
            Items = items.ToList();
            Fields = fields ?? new PropertyDescriptor[0];
        }

        public int Count => Items.Count;

        object IList.this[int index]
        {
            get { return Items[index]; }
            set { throw new NotSupportedException(); }
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();

        /// <summary>A list holds a record when it holds a copy with its id.</summary>
        public bool Contains(object value) => IndexOf(value) >= 0;
        public int IndexOf(object value) => value is Entity ? Items.FindIndex(e => e.ID == ((Entity)value).ID) : -1;
        public bool IsReadOnly => true;
        public bool IsFixedSize => true;
        public bool IsSynchronized => false;
        public object SyncRoot => Items;
        public void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
        int IList.Add(object value) { throw new NotSupportedException(); }
        void IList.Clear() { throw new NotSupportedException(); }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }
        void IList.RemoveAt(int index) { throw new NotSupportedException(); }

        private PropertyDescriptorCollection fieldDescriptors;

        /// <summary>The columns the list shows when bound; a caller may replace them (clear, then add its own).</summary>
        public PropertyDescriptorCollection FieldDescriptors => fieldDescriptors ?? (fieldDescriptors = new PropertyDescriptorCollection(Fields));

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => FieldDescriptors;
        public string GetListName(PropertyDescriptor[] listAccessors) => GetType().Name;
    }
}
