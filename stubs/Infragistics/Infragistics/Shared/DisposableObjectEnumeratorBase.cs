// Stand-in for the Infragistics.Shared enumerator base: walks the items of a collection.
using System;
using System.Collections;

namespace Infragistics.Shared
{
    public abstract class DisposableObjectEnumeratorBase : IEnumerator
    {
        private readonly IEnumerable collection;
        private IEnumerator inner;

        protected DisposableObjectEnumeratorBase(IEnumerable collection)
        {
            this.collection = collection;
            this.inner = collection.GetEnumerator();
        }

        public bool MoveNext() { return this.inner.MoveNext(); }

        public void Reset() { this.inner = this.collection.GetEnumerator(); }

        object IEnumerator.Current { get { return this.inner.Current; } }
    }
}
