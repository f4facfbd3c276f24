// Stand-in for the CRM SDK's list of custom table records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.CustomEntities
{
    public class CustomEntityList<T> : MutableEntityList, IEnumerable<T> where T : CustomEntity
    {
        internal CustomEntityList(IEnumerable<T> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public T this[int index] => (T)Items[index];

        /// <summary>The records, typed, for foreach and LINQ.</summary>
        public new IEnumerator<T> GetEnumerator() { foreach (var e in Items) yield return (T)e; }
    }
}
