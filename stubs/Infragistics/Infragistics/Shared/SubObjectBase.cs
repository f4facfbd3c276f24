// Stand-in for the Infragistics.Shared sub-object base: an object that tells its listeners when one of its properties changes.
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Infragistics.Shared
{
    public abstract class SubObjectBase : DisposableObject
    {
        private SubObjectPropChangeEventHandler propChangeHandler;
        /// <summary>The Tag, kept here so derived classes can copy it.</summary>
        protected object tagValue;

        /// <summary>Raised after a property of this object, or of an object it listens to, changed.</summary>
        public event SubObjectPropChangeEventHandler SubObjectPropChanged;

        /// <summary>Raised once, when the object is disposed.</summary>
        public event SubObjectDisposedEventHandler SubObjectDisposed;

        /// <summary>The handler to hook to a child's SubObjectPropChanged: it calls OnSubObjectPropChanged.</summary>
        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (this.propChangeHandler == null)
                    this.propChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                return this.propChangeHandler;
            }
        }

        /// <summary>True while anyone listens to SubObjectPropChanged.</summary>
        protected bool HasListeners { get { return this.SubObjectPropChanged != null; } }

        /// <summary>Any object the application keeps with this one.</summary>
        [Browsable(false), DefaultValue(null)]
        public object Tag
        {
            get { return this.tagValue; }
            set { this.tagValue = value; }
        }

        protected bool ShouldSerializeTag() { return this.tagValue != null; }

        public void ResetTag() { this.tagValue = null; }

        /// <summary>Reads the tag back from a serialization entry; only serializable tags were written.</summary>
        protected void DeserializeTag(SerializationEntry entry) { this.tagValue = entry.Value; }

        /// <summary>Writes the tag when it can be serialized.</summary>
        protected void SerializeTag(SerializationInfo info)
        {
            if (this.tagValue != null && this.tagValue.GetType().IsSerializable)
                info.AddValue("Tag", this.tagValue);
        }

        protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange) { }

        public void NotifyPropChange(Enum propId) { this.NotifyPropChange(propId, null); }

        /// <summary>Passes a change on to this object's listeners as it is.</summary>
        protected void NotifyPropChange(PropChangeInfo propChange)
        {
            SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;
            if (handler != null)
                handler(propChange);
        }

        public virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
        {
            SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;
            if (handler != null)
                handler(new PropChangeInfo(this, propId, trigger));
        }

        /// <summary>Tells the listeners the object is gone, then drops them.</summary>
        internal override void AfterDispose()
        {
            SubObjectDisposedEventHandler handler = this.SubObjectDisposed;
            if (handler != null)
                handler(this);
            this.SubObjectPropChanged = null;
            this.SubObjectDisposed = null;
        }
    }
}
