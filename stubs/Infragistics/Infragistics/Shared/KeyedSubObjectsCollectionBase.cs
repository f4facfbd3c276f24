// Stand-in for the Infragistics.Shared keyed collection: a sub-object collection whose items are also found by key.
using System;

namespace Infragistics.Shared
{
    public abstract class KeyedSubObjectsCollectionBase : SubObjectsCollectionBase
    {
        /// <summary>The item with the key, compared without case, or null.</summary>
        protected object GetItem(string key)
        {
            foreach (object item in this.List)
            {
                KeyedSubObjectBase keyed = item as KeyedSubObjectBase;
                if (keyed != null && string.Equals(keyed.Key, key, StringComparison.OrdinalIgnoreCase))
                    return keyed;
            }
            return null;
        }

        public bool Exists(string key) { return this.GetItem(key) != null; }

        /// <summary>Throws when another item already has the key.</summary>
        protected internal void ValidateKeyDoesNotExist(string key) { this.ValidateKeyDoesNotExist(key, null); }

        protected internal void ValidateKeyDoesNotExist(string key, KeyedSubObjectBase except)
        {
            object existing = this.GetItem(key);
            if (existing != null && existing != except)
                throw new ArgumentException("Key already exists: " + key, "key");
        }
    }
}
