// Stand-in for the Infragistics.Win appearances collection: the named appearances of a control, found by index or key.
using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public class AppearancesCollection : KeyedSubObjectsCollectionBase
    {
        private readonly IImageListProvider imagelistProvider;
        private int lastAppearanceID;

        public AppearancesCollection(IImageListProvider imagelistProvider)
        {
            this.imagelistProvider = imagelistProvider;
        }

        public override bool IsReadOnly { get { return false; } }

        /// <summary>The provider of the image list that appearance image indexes refer to.</summary>
        public IImageListProvider ImagelistProvider { get { return this.imagelistProvider; } }

        public Appearance this[int index] { get { return (Appearance)this.GetItem(index); } }

        public Appearance this[string key] { get { return (Appearance)this.GetItem(key); } }

        /// <summary>An id no appearance of this collection has had.</summary>
        public int GetUniqueAppearanceID() { return ++this.lastAppearanceID; }

        public Appearance Add(string key)
        {
            if (!string.IsNullOrEmpty(key))
                this.ValidateKeyDoesNotExist(key);
            Appearance appearance = new Appearance(key);
            appearance.Collection = this;
            this.InternalAdd(appearance);
            return appearance;
        }
    }
}
