// Stand-in for the Infragistics.Shared keyed sub-object: a sub-object with a string key.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
    public abstract class KeyedSubObjectBase : SubObjectBase, IKeyedSubObject
    {
        private string key;
        private KeyedSubObjectsCollectionBase primaryCollection;

        protected KeyedSubObjectBase() { }

        protected KeyedSubObjectBase(string key) { this.key = key; }

        [DefaultValue(null)]
        public virtual string Key
        {
            get { return this.key; }
            set
            {
                if (this.key == value)
                    return;
                if (this.primaryCollection != null && !string.IsNullOrEmpty(value))
                    this.primaryCollection.ValidateKeyDoesNotExist(value, this);
                this.key = value;
            }
        }

        /// <summary>The collection that owns the object; keys are unique within it.</summary>
        protected KeyedSubObjectsCollectionBase PrimaryCollection
        {
            get { return this.primaryCollection; }
            set { this.primaryCollection = value; }
        }

        public bool ShouldSerializeKey() { return !string.IsNullOrEmpty(this.key); }

        public void ResetKey() { this.key = null; }

        public override string ToString() { return this.key ?? base.ToString(); }
    }
}
