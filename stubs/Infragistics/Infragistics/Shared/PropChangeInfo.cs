// Stand-in for the Infragistics.Shared property change record: which object changed which property, and the change that set it off.
using System;

namespace Infragistics.Shared
{
    public class PropChangeInfo
    {
        private readonly object source;
        private readonly Enum propId;
        private readonly PropChangeInfo trigger;

        public PropChangeInfo(object source, Enum propId, PropChangeInfo trigger)
        {
            this.source = source;
            this.propId = propId;
            this.trigger = trigger;
        }

        public object Source { get { return this.source; } }

        public Enum PropId { get { return this.propId; } }

        public PropChangeInfo Trigger { get { return this.trigger; } }

        /// <summary>The first record in the chain, this one included, whose id is the given id.</summary>
        public PropChangeInfo FindPropId(Enum id)
        {
            for (PropChangeInfo info = this; info != null; info = info.trigger)
                if (object.Equals(info.propId, id))
                    return info;
            return null;
        }

        /// <summary>The change at the bottom of the chain that set this one off (from the given object's record on, or from this one when none is given).</summary>
        public PropChangeInfo FindTrigger(object sourceObject)
        {
            PropChangeInfo info = sourceObject == null ? this : this.FindSource(sourceObject);
            while (info != null && info.trigger != null)
                info = info.trigger;
            return info;
        }

        /// <summary>The first object in the chain, this record's source included, that is of the given type.</summary>
        public object FindSource(Type type)
        {
            for (PropChangeInfo info = this; info != null; info = info.trigger)
                if (info.source != null && type.IsInstanceOfType(info.source))
                    return info.source;
            return null;
        }

        /// <summary>The first record in the chain, this one included, that came from the given object.</summary>
        public PropChangeInfo FindSource(object sourceObject)
        {
            for (PropChangeInfo info = this; info != null; info = info.trigger)
                if (info.source == sourceObject)
                    return info;
            return null;
        }
    }
}
