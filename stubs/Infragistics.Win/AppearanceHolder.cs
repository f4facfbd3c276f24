// Stand-in for the Infragistics.Win appearance holder: holds an object's appearance, its own or one of a collection's, and passes its changes on.
using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public class AppearanceHolder : SubObjectBase
    {
        private AppearanceBase appearance;
        private AppearancesCollection collection;

        /// <summary>The collection shared appearances come from.</summary>
        public AppearancesCollection Collection
        {
            get { return this.collection; }
            set { this.collection = value; }
        }

        public bool HasAppearance { get { return this.appearance != null; } }

        /// <summary>The appearance; a new one of the holder's own is made on first use.</summary>
        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearance == null)
                    this.Attach(new Appearance());
                return this.appearance;
            }
            set
            {
                if (this.appearance == value)
                    return;
                this.Detach();
                if (value != null)
                    this.Attach(value);
                this.NotifyPropChange(AppearancePropIds.Appearance);
            }
        }

        /// <summary>The appearance object itself, or the root of a linked appearance.</summary>
        public Appearance RootAppearance
        {
            get
            {
                LinkedAppearance linked = this.appearance as LinkedAppearance;
                if (linked != null)
                    return linked.HasRootAppearance ? linked.RootAppearance : null;
                return this.appearance as Appearance;
            }
        }

        private bool IsShared
        {
            get { return this.collection != null && this.appearance != null && this.collection.Contains(this.appearance); }
        }

        /// <summary>True for a shared appearance, or an own one with settings.</summary>
        public bool ShouldSerialize()
        {
            return this.appearance != null && (this.IsShared || this.appearance.ShouldSerialize());
        }

        public void Reset()
        {
            if (this.appearance == null)
                return;
            this.Detach();
            this.NotifyPropChange(AppearancePropIds.Appearance);
        }

        /// <summary>A holder of the same collection: it shares a shared appearance and copies an own one.</summary>
        public AppearanceHolder Clone()
        {
            AppearanceHolder copy = new AppearanceHolder();
            copy.collection = this.collection;
            if (this.appearance != null)
                copy.Attach(this.IsShared ? this.appearance : (AppearanceBase)this.appearance.Clone());
            return copy;
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.NotifyPropChange(AppearancePropIds.Appearance, propChange);
        }

        private void Attach(AppearanceBase value)
        {
            this.appearance = value;
            if (value.Holder == null)
                value.Holder = this;
            value.SubObjectPropChanged += this.SubObjectPropChangeHandler;
        }

        private void Detach()
        {
            if (this.appearance == null)
                return;
            this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            if (this.appearance.Holder == this)
                this.appearance.Holder = null;
            this.appearance = null;
        }

        protected override void OnDispose()
        {
            this.Detach();
        }
    }
}
