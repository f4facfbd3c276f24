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
