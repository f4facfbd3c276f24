// Stand-in for the Infragistics.Shared sub-object collection base: a list of sub-objects that passes on their change notifications.
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Shared
{
    public abstract class SubObjectsCollectionBase : SubObjectBase, ICollection
    {
        private ArrayList list;

        /// <summary>The first size of the list.</summary>
        protected virtual int InitialCapacity { get { return 10; } }

        public abstract bool IsReadOnly { get; }

        /// <summary>The items, created on first use.</summary>
        protected virtual ArrayList List
        {
            get
            {
                if (this.list == null)
                    this.list = new ArrayList(this.InitialCapacity);
                return this.list;
            }
        }

        [Browsable(false)]
        public virtual int Count { get { return this.List.Count; } }

        /// <summary>A copy of the items as an array.</summary>
        [Browsable(false)]
        public virtual object[] All
        {
            get
            {
                object[] array = this.CreateArray();
                if (this.list != null)
                    this.list.CopyTo(0, array, 0, Math.Min(array.Length, this.list.Count));
                return array;
            }
            set
            {
                this.InternalClear();
                if (value != null)
                    foreach (object item in value)
                        this.InternalAdd(item);
            }
        }

        /// <summary>The array the All property fills: one slot per item, of the collection's item type.</summary>
        protected virtual object[] CreateArray() { return new object[this.Count]; }

        public virtual object GetItem(int index) { return this.List[index]; }

        public virtual int IndexOf(object item) { return this.list == null ? -1 : this.list.IndexOf(item); }

        public bool Contains(object item) { return this.IndexOf(item) >= 0; }

        protected int InternalAdd(object item)
        {
            int index = this.List.Add(item);
            this.Hook(item);
            return index;
        }

        protected void InternalInsert(int index, object item)
        {
            this.List.Insert(index, item);
            this.Hook(item);
        }

        protected void InternalRemove(object item)
        {
            int index = this.IndexOf(item);
            if (index >= 0)
                this.InternalRemove(index);
        }

        protected void InternalRemoveAt(int index) { this.InternalRemove(index); }

        protected void InternalRemove(int index)
        {
            object item = this.List[index];
            this.List.RemoveAt(index);
            this.Unhook(item);
        }

        protected void InternalClear()
        {
            if (this.list == null)
                return;
            foreach (object item in this.list)
                this.Unhook(item);
            this.list.Clear();
        }

        private void Hook(object item)
        {
            SubObjectBase sub = item as SubObjectBase;
            if (sub != null)
                sub.SubObjectPropChanged += this.SubObjectPropChangeHandler;
        }

        private void Unhook(object item)
        {
            SubObjectBase sub = item as SubObjectBase;
            if (sub != null)
                sub.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
        }

        public virtual void CopyTo(Array array, int index) { this.List.CopyTo(array, index); }

        public IEnumerator GetEnumerator() { return this.List.GetEnumerator(); }

        bool ICollection.IsSynchronized { get { return false; } }

        object ICollection.SyncRoot { get { return this.List; } }

        protected override void OnDispose()
        {
            this.InternalClear();
        }
    }
}
