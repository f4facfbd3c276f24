// Stand-in for the Infragistics.Shared enumerator base: walks the items of a collection by position (a sub-object collection hands out each item through GetItem), and can itself be walked with foreach.
using System;
using System.Collections;

namespace Infragistics.Shared
{
    public class DisposableObjectEnumeratorBase : IEnumerator, IEnumerable, IDisposable
    {
        private readonly IEnumerable collection;
        private readonly SubObjectsCollectionBase subObjects;
        private IEnumerator inner;
        private int index = -1;

        public DisposableObjectEnumeratorBase(IEnumerable collection)
        {
            this.collection = collection;
            this.subObjects = collection as SubObjectsCollectionBase;
            if (this.subObjects == null)
                this.inner = collection.GetEnumerator();
        }

        public bool MoveNext()
        {
            if (this.subObjects == null)
                return this.inner.MoveNext();
            return ++this.index < this.subObjects.Count;
        }

        public void Reset()
        {
            this.index = -1;
            if (this.subObjects == null)
                this.inner = this.collection.GetEnumerator();
        }

        /// <summary>The enumerator itself, so that it can be walked with foreach.</summary>
        public IEnumerator GetEnumerator() { return this; }

        public void Dispose() { }

        public object Current { get { return this.subObjects == null ? this.inner.Current : this.subObjects.GetItem(this.index); } }
    }
}
